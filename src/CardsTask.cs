/*
 * Runs base setup, then builds the context, first subtask and spoken instruction.
 */
using System.Xml.Serialization;
using UnityEngine;

public class CardsTask : MultiTask 
{
	public override void Start ()
	{
		base.Start();
		CreateContext();
		CreateSubtask();
		Instruction();
	}
	
	public override void Destroy ()
	{
		DestroyImmediate((Proxy as FirstScriptProxy).gameObject);
	}
}
