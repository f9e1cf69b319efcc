/*
 * Plays the intro music with the general GUI hidden, swaps the logo for the app image partway
 * through, and opens the user selection scene when the music ends, or at once if there is no
 * music.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartScene : PlayScene<StartScene> {
    public AudioClip IntroMusic;
    public GameObject TSlogoGraphics, AppImgGraphics;

    protected override void Start()
    {
        base.Start();
        GeneralGUI.INSTANCE.enabled = false;

        if (IntroMusic != null)
        {
            // Half the clip length less one second: a 10 s clip swaps the graphics after 4 s.
            Invoke("SwitchGraphics", IntroMusic.length / 2f - 1f);

            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(IntroMusic, new List<IAudioObserver>() { this });
        }
        else
        {
	        GoToNextScene ();
        }
    }
    
    public override void GoToNextScene()
    {
        App.LoadScene("switchUser", true);
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        // The finished clip is matched by name, so other audio ending does not advance the scene.
        if (IntroMusic != null &&  pAudioBox.Name == IntroMusic.name)
        {
            GoToNextScene();
        }
    }

    void OnDestroy() 
    {
        GeneralGUI.INSTANCE.enabled = true;
    }

    public void SwitchGraphics()
    {
        if (TSlogoGraphics != null && AppImgGraphics != null)
        {
            TSlogoGraphics.SetActive(false);
            AppImgGraphics.SetActive(true);
        }
    }
}
