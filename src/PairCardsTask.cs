/*
 * Pair-cards task on the 3x3 card context. It queues its instruction, half a second of silence and
 * the bell, and resets task and subtask statistics when the instruction finishes. Other audio
 * endings go to the CardsTask handling, and RepeatInstruction replays only the instruction.
 */
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine;

public class PairCardsTask : CardsTask
{
    public PairCardsTask()
    {
        mTaskType = TaskType.PairCardsTask;
        mContextResPath = "cards/context/3x3";
    }
    
    public override void Instruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio
        (
            "CardsGame_PairTask_Instruction",
            new List<IAudioObserver>()
            {
                Singleton<MouseMouth>.INSTANCE, PersistentSingleton<TouchManager>.INSTANCE, this
            }
        );
			
		// The half-second silence separates the instruction from the bell.
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
			
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio
        (
            "Game_RingBell",
            new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE }
        );
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "CardsGame_PairTask_Instruction")
        {
            RestartStats();
            CurrentSubtask.RestartStats();
        }
        else
        {
            base.NotifyOnAudioFinish(pAudioBox);
        }
    }

    public override void RepeatInstruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio
        (
            "CardsGame_PairTask_Instruction",
            new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE },
            true
        );
    }
}
