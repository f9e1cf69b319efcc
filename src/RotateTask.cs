/*
 * The row task for rotation. Its instruction queues the rotate instruction and the "you can
 * rotate" clip, both driving the mouse mouth, then rings the bell. A repeat replays only the first
 * clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotateTask : RowTask
{
    public RotateTask()
    {
        mTaskType = TaskType.RotateRowTask;
    }

    public override void Instruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_RotateTask_Instruction"), new List<IAudioObserver> { Singleton<MouseMouth>.INSTANCE });

        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_RotateTask_YouCanRotate"), new List<IAudioObserver> { Singleton<MouseMouth>.INSTANCE });

        Singleton<Bell>.INSTANCE.RingBellInstruction();
    }

    public override void RepeatInstruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_RotateTask_Instruction"), new List<IAudioObserver> { Singleton<MouseMouth>.INSTANCE });
    }
}
