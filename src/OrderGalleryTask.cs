/*
 * Order-gallery task that plays the spoken instruction and then the bell. When the instruction
 * finishes, it restarts both the subtask's and the task's statistics, so time spent listening is
 * not counted. RepeatInstruction replays only the instruction, with the mouth animation as
 * observer.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrderGalleryTask : GalleryTask
{
    public OrderGalleryTask() : base()
    {
        mTaskType = TaskType.OrderGalleryTask;
    }

    public override void Instruction()
    {
        // TouchManager observes the instruction so touch follows its playback, and the task
        // observes it to learn when it ends.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio
        (
            "GalleryGame_OrderTask_Instruction",
            new List<IAudioObserver>()
            { 
                Singleton<MouseMouth>.INSTANCE,
                PersistentSingleton<TouchManager>.INSTANCE,
                this
            }
        );
			
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio
        (
            "Game_RingBell",
            new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE }
        );
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "GalleryGame_OrderTask_Instruction")
        {
            CurrentSubtask.RestartStats();
            RestartStats();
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
            "GalleryGame_OrderTask_Instruction",
            new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE },
            true
        );
    }
}
