/*
 * Runs the opposites task, optionally opening with a one-time demonstration driven by audio
 * callbacks. When the first how-to clip plays, an exemplar subtask is created and CurrentSubtask
 * returns it; when the second clip plays, its pair is linked on screen; when that clip finishes,
 * the exemplar is destroyed and the real subtask is created. Without the demonstration, the
 * subtask is created in Start.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class OppositeCardsTask : CardsTask 
{
	private OppositeCardsSubtask mExemplarSubtask = null;
	
	public override Subtask CurrentSubtask {
		// While an exemplar exists, it takes precedence over the indexed subtask.
		get { return mExemplarSubtask != null?mExemplarSubtask:mSubtasks[mIndexOfCurrent]; }
	}
	
	/// <summary>
	/// Static, so all instances share it; each constructor reloads it from Preferences, and
	/// Instruction clears it once the demonstration is queued.
	/// </summary>
	protected static bool sShowHowTo = true;
	
	public OppositeCardsTask ()
	{
		mTaskType = TaskType.OppositeCardsTask;
		mContextResPath = "cards/context/1x3";
		sShowHowTo = Preferences.INSTANCE.showHowTo;
	}
	
	public override void Start ()
	{
		mCreationTimestamp = Clock.TimestampNow();
		mIndexOfCurrent = 0;
		RestartStats();
		foreach(Subtask subtask in Subtasks)
		{
			subtask.Task = this;
		}
		CreateContext();
		// With the how-to pending, CreateSubtask is deferred to NotifyOnAudioFinish.
		if(!sShowHowTo)
		{
			CreateSubtask();
		}
		Instruction();
	}
	
	public override void Instruction ()
	{
		if(sShowHowTo)
		{
			AudioManager.INSTANCE.AddAudio("CardsGame_OppositeTask_Solution_Instruction", new List<IAudioObserver>{MouseMouth.INSTANCE, TouchManager.INSTANCE, this});
			AudioManager.INSTANCE.AddAudio("CardsGame_OppositeTask_Solution_ColdHotOpposite", new List<IAudioObserver>{MouseMouth.INSTANCE, TouchManager.INSTANCE, this});
			AudioManager.INSTANCE.AddAudio("Games_WillYouTryIt", new List<IAudioObserver>{MouseMouth.INSTANCE});
			sShowHowTo = false;
		}
		else
		{
			AudioManager.INSTANCE.AddAudio("CardsGame_OppositeTask_Instruction", new List<IAudioObserver>{MouseMouth.INSTANCE, TouchManager.INSTANCE, this});
		}
		AudioManager.INSTANCE.AddAudio(AudioManager.INSTANCE.silanceHalfSec);
		AudioManager.INSTANCE.AddAudio("Game_RingBell", new List<IAudioObserver>{MouseMouth.INSTANCE});
	}
	
	public override void NotifyOnAudioPlay (AudioBox pAudioBox)
	{
		if(pAudioBox.Name == "CardsGame_OppositeTask_Solution_Instruction")
		{
			mExemplarSubtask = new OppositeCardsSubtask(true);
			GameObject go = new GameObject(("Exemplar Subtask " + mExemplarSubtask.SubtaskType.ToString()));
			FirstScriptProxy proxy = go.AddComponent<FirstScriptProxy>();
			proxy.Executive = mExemplarSubtask;
			proxy.transform.parent = Proxy.transform;
			mExemplarSubtask.Proxy = proxy;
		}
		else if(pAudioBox.Name == "CardsGame_OppositeTask_Solution_ColdHotOpposite")
		{
			// Pairs the exemplar's left card with its matching right card, drawing the frames and
			// a line.
			CardsObject chosenScript = mExemplarSubtask.CardOnLeft.GetComponent<CardsObject>();
			chosenScript.RegisterPair(chosenScript, mExemplarSubtask.MCardOnRight.GetComponent<CardsObject>());
		}
		else
		{
			base.NotifyOnAudioPlay(pAudioBox);
		}
	}
	
	public override void NotifyOnAudioFinish (AudioBox pAudioBox)
	{
		if(pAudioBox.Name == "CardsGame_OppositeTask_Instruction")
		{
			RestartStats();
			CurrentSubtask.RestartStats();
		}
		else if(pAudioBox.Name != "CardsGame_OppositeTask_Solution_Instruction")
		{
			if(pAudioBox.Name == "CardsGame_OppositeTask_Solution_ColdHotOpposite")
			{
				mExemplarSubtask.Destroy();
				mExemplarSubtask = null;
				CreateSubtask();	
			}
			else
			{
				base.NotifyOnAudioFinish (pAudioBox);
			}
		}
	}
	
	public override void RepeatInstruction ()
	{
		AudioManager.INSTANCE.AddAudio("CardsGame_OppositeTask_Instruction", new List<IAudioObserver>{MouseMouth.INSTANCE}, true);
	}
}
