/*
 * Runs several hoover subtasks one after another. Start hides the hoover, shuffles the subtasks,
 * loads the shared context, gives each subtask a proxy GameObject and plays the instructions.
 * Subtasks share the task's pools of used and unused object paths and its list of HooverObjects.
 * OnSubtaskEnd either advances or ends the task, and statistics skip ruined subtasks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class HooverTask : MultiTask {
    public static bool sRepeatInstruction = true;

    protected List<HooverObject> mHooverObjects;
    [XmlIgnore]
    public List<HooverObject> HooverObjects {
        get { return mHooverObjects; }
        set { mHooverObjects = value; }
    }

    [XmlIgnore]
    public List<string> UnusedObjPaths;
    [XmlIgnore]
    public List<string> UsedObjPahts;

    public HooverTask()
    {
        if(Subtasks == null)
            Subtasks = new Subtask[0];
    }

    public override void Start()
    {
        base.Start();

        mHooverObjects = new List<HooverObject>();
        UnusedObjPaths = new List<string>();
        UsedObjPahts = new List<string>();

		// Calling StopHooverMove here hides the hoover left over from any earlier task.
		HooverAnimationStateMachine.INSTANCE.StopHooverMove ();

		// The result is assigned back because ShuffleArray empties the array it gets. For example,
		// [A, null, B] gives two slots, and a pick landing on the null probes on to B.
		Subtasks = ShuffleArray (Subtasks);

		CreateContext();
        CreateSubtask();

		Instruction();
		CurrentSubtask.Instruction();
    }
	
	// First instruction is, what you shoul see in the beginning
	public override void Instruction()
	{
	    // The intro plays only while the static flag is true and then clears it, so later tasks
	    // skip it until something sets it again.
	    if(sRepeatInstruction)
		{
			AudioManager.INSTANCE.AddAudio("HooverGame_Task_Instruction", new List<IAudioObserver>() { MouseMouth.INSTANCE, this });
			sRepeatInstruction = false;
        }
	}

	// What player sees every time he presses speaking mouth
	public override void RepeatInstruction()
	{
		AudioManager.INSTANCE.AddAudio ("HooverGame_Task_Instruction", new List<IAudioObserver>() { MouseMouth.INSTANCE }, true);
	}

	
	public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "HooverGame_Task_Instruction")
        {
            RestartStats();
        }
    }

    protected override void CreateContext()
    {
        GameObject context = (GameObject)Resources.Load(mContextResPath + "context_0");
        AddInfo("contextPath", mContextResPath + "context_0");
		
		MContext = (GameObject)Instantiate(context);
        MContext.transform.parent = Proxy.transform;
    }

    public override void CreateSubtask()
    {
        foreach (Subtask subtask in Subtasks)
        {
            // Each subtask gets its own child GameObject with a proxy pointing back at it;
            // SuckingObject later compares these proxies' instance ids.
            GameObject go = new GameObject("Subtask");
            FirstScriptProxy proxy = go.AddComponent<FirstScriptProxy>();
            proxy.Executive = subtask;

            proxy.transform.parent = Proxy.transform;

            subtask.Proxy = proxy;
        }
    }

    public override void NextSubtask()
    {
        mIndexOfCurrent++;

		ResumeStats();
		CurrentSubtask.Instruction();
    }

    /// <summary>
    /// Empties pArray, replacing picked items with default, and returns a new array of its non-null
    /// items; the probe from a random index wraps over the whole of pArray.
    /// </summary>
    public T[] ShuffleArray<T>(T[] pArray)
    {
        System.Random rand = new System.Random();
        int arrLength = pArray.Length;

        for (int i = 0; i < pArray.Length; i++)
        {
            if (pArray[i] == null)
            {
                arrLength--;
            }
        }
        T[] rArray = new T[arrLength];

        for (int i = 0; i < arrLength; i++)
        {
            int randomNum = rand.Next(arrLength);

            while (pArray[randomNum] == null)
            {
                randomNum++;
                randomNum %= pArray.Length;
            }

            rArray[i] = pArray[randomNum];

            pArray[randomNum] = default(T);
        }
        return rArray;
    }

    public override void OnSubtaskEnd()
    {
        // With 3 subtasks, index 2 ends the task; otherwise the next subtask starts.
        mFinished = mIndexOfCurrent + 1 >= Subtasks.Length;

        if (mFinished) {
            End();
        }

        if (!mFinished)
        {
            NextSubtask();
        }
    }

    public override void End()
    {
        base.End();

        foreach (HooverObject hooverObject in HooverObjects)
        {
            // Destroy on a component removes only the HooverObject script, not its GameObject.
            if(hooverObject != null)
                Destroy(hooverObject);
        }
    }

    public override void PrepareAndSaveStats()
    {
        StopStats();

        foreach (HooverSubtask subtask in mSubtasks)
        {
            if (!subtask.Ruined)
            {
                IncreasePlayed();
                
                // A subtask counts as successful once it has at least one success.
                if (subtask.Successful >= 1)
                {
                    IncreaseSuccessful();
                }
            }
        }

        // With 3 subtasks, one ruined and the other two successful, 2 equals 2 and the skill
        // rises.
        if (Played == Successful){
            CurrentSubtask.IncreaseSkill(string.Empty);
        }else{
            CurrentSubtask.DecreaseSkill(string.Empty);
        }

        foreach (HooverSubtask subtask in mSubtasks)
        {
            if (!subtask.Ruined)
            {
                subtask.SaveStats();
            }
        }
    }
}
