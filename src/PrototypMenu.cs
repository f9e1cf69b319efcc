using UnityEngine;
using System.Collections.Generic;

public class PrototypMenu : Singleton<PrototypMenu>, IAudioObserver
{
    public GUISkin skin;
    public float top = 5, left = 30, diff = 7;

    /// <summary>
    /// Static, so the count survives scene reloads of the menu.
    /// </summary>
    static int sHelloCnt = 0;

    void Start ()
    {
        if (this != Singleton<PrototypMenu>.instance)
        {
            Destroy(gameObject);
        }

        App.InGame = false;

        // The greeting plays on the first menu visit and then on every fifth visit.
        if(sHelloCnt % 5 == 0)
        {
            List<IAudioObserver> observers = new List<IAudioObserver>();
            observers.Add(Singleton<MouseMouth>.INSTANCE);
            // This menu observes the clip so that this visit counts only when the greeting
            // actually plays.
            observers.Add(this);
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
                App.Language.GetAudioClip("MainScene_Greetings"),
                observers);
        }
        else
        {
            // A visit without the greeting counts here.
            sHelloCnt++;
        }
        // The hint is queued 7 seconds after start whether or not the greeting played.
        Invoke("Hint", 7f);
    }

    public void Hint()
    {
        List<IAudioObserver> observers = new List<IAudioObserver>();
        observers.Add(Singleton<MouseMouth>.INSTANCE);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
            App.Language.GetAudioClip("MainScene_FindGamesWithCogWheels"),
            observers);
    }

    public void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "MainScene_Greetings")
        {
            sHelloCnt++;
        }
    }

    public void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
    }
}
