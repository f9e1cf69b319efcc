/*
 * Runs the fetch interlude through the shared interlude flow and queues a spoken prompt at start
 * that the MouseMouth singleton observes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fetch scene.
/// </summary>
public class FetchScene : Interlude<FetchScene>
{
    protected override void Start()
    {
        base.Start();
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("FetchInterlude_ThrowStickAsFarAsYouCan", new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
    }
}
