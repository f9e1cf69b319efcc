/*
 * Plays the construct round's localized instruction with MouseMouth as observer and rings the
 * bell. A repeated instruction plays only the audio.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstructTask : RowTask {
    public ConstructTask()
        : base() {
        mTaskType = TaskType.ConstructTask;
    }

    public override void Instruction() {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_ConstructTask_Instruction"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
        Singleton<Bell>.INSTANCE.RingBellInstruction();
    }

    public override void RepeatInstruction() {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_ConstructTask_Instruction"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
    }
}
