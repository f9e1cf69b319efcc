/*
 * Holds the scene's solution chariot for the memory subtask and plays the long instruction: Start
 * looks up the object named "SolutionChariot", and Instruction queues the spoken clip followed by
 * a half-second silence.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class MemoryPanoramaTask : PanoramaTask
{
    /// <summary>
    /// Kept out of XML serialization because it is a scene reference.
    /// </summary>
    [XmlIgnore]
    public SolutionChariot SolutionChariot;

    public MemoryPanoramaTask()
    {
        mTaskType = TaskType.MemoryPanoramaTask;
    }

    public override void Start()
    {
        base.Start();

        GameObject go = GameObject.Find("SolutionChariot");
        if (go != null)
            SolutionChariot = go.GetComponent<SolutionChariot>();
    }

    public override void Instruction()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("PanoramaGame_MemoryTask_LongInstruction"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, PersistentSingleton<TouchManager>.INSTANCE });
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
    }
}
