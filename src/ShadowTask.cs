using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Task nalaženja senke gde su objekti malo razbacani,
/// i najpre se mora prebaciti preko njih
/// da se videti senka.
/// </summary>
public class ShadowTask : PanoramaTask
{
    public ShadowTask() {mTaskType = TaskType.ShadowTask;}
    /// <summary>
    /// Instrukcija.
    /// </summary>
    public override void Instruction()
    {
        // The instruction is followed by half a second of silence, then the bell.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("PanoramaGame_ShadowTask_Instruction"), 
            new List<IAudioObserver>(new IAudioObserver[]{Singleton<MouseMouth>.INSTANCE}));
        PersistentSingleton<AudioManager>.INSTANCE.
            AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
        Singleton<Bell>.INSTANCE.RingBellInstruction();
    }

    /// <summary>
    /// Ponovna instrukcija.
    /// </summary>
    public override void RepeatInstruction()
    {
        Instruction();
    }

}
