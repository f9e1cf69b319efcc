/*
 * Sets its task type and a default context path, which must be in place before the base Start
 * loads the context.
 */
using UnityEngine;
using System.Xml.Serialization;

using TT = TaskType;

public class PreposHooverTask : HooverTask {
	public PreposHooverTask()
	{
		mTaskType = TT.PreposHooverTask;
	}

	public override void Start()
	{
        if (mContextResPath == string.Empty)
        {
            TO.DO++;
            mContextResPath = "hoover/context/gondola_0/";
        }

		base.Start();
	}
}
