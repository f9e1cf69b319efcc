/*
 * Plays the missing-tops instruction: the spoken clip, a half-second silence and a bell ring;
 * RepeatInstruction replays all three with no check of state.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissingTopsTask : PanoramaTask
{
    public MissingTopsTask()
    {
        mTaskType = TaskType.MissingTopsTask;
    }

    #region PanoramaTask

    public override void Instruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("PanoramaGame_MissingTopsTask_Instruction"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
        Singleton<Bell>.INSTANCE.RingBellInstruction();
    }

    public override void RepeatInstruction()
    {
        this.Instruction();
    }

    #endregion
}
