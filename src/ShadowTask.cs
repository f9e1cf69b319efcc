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
        AudioManager am = PersistentSingleton<AudioManager>.INSTANCE;
        AudioClip clip = App.Language.GetAudioClip("PanoramaGame_ShadowTask_Instruction");
        // The instruction is followed by half a second of silence, then the bell.
        am.AddAudio(clip, 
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
