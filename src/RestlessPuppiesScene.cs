using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Puppies are moving towards Mouse, they are very restless,
/// Mouse speaks.
/// </summary>
public class RestlessPuppiesScene : PlayScene<RestlessPuppiesScene>
{
    /// <summary>
    /// Epic ending music
    /// </summary>
    public AudioClip EpicMusic;
    /// <summary>
    /// Mastif's script
    /// </summary>
    public Puppy Mastiff;
    /// <summary>
    /// Dachshund's script
    /// </summary>
    public Puppy Dachshund;
    /// <summary>
    /// Poodle's script
    /// </summary>
    public Puppy Poodle;
    /// <summary>
    /// Wolfdog's script
    /// </summary>
    public Puppy Wolfdog;
    /// <summary>
    /// Helen's script
    /// </summary>
    public Puppy Helen;
    /// <summary>
    /// Pug's script
    /// </summary>
    public Puppy Pug;
    /// <summary>
    /// The set of empty objects used to provide movement path for the set of dogs, moving towards Mouse
    /// </summary>
    public GameObject InitialMover;
    /// <summary>
    /// The set of empty objects used to provide movement path for the set of dogs, moving towards landing place
    /// </summary>
    public GameObject ComeHereMover;
    public LocationTransition GateZone;

    /// <summary>
    /// Coroutine Start: the staged intro runs over time while the rest of the scene starts.
    /// </summary>
    private IEnumerator Start()
    {
        // Set before base.Start so the base setup sees storyline mode.
        SceneManager.IsStorylineRun = true;
        base.Start();
        if (EpicMusic != null)
        {
            PersistentSingleton<AudioManager>.INSTANCE.PlayEffect(EpicMusic, false, 1);
        }
        // Helen stays louder than the others, which are turned down in steps as narration begins.
        Helen.ASource.volume = 0.7f;
        Mastiff.PlayAnim(Puppy.WALKING_ANIM, 0.02f);
        Mastiff.SetAnimatorSpeed(1.9f);
        Wolfdog.PlayAnim(Puppy.WALKING_ANIM, 0.02f);
        Wolfdog.SetAnimatorSpeed(2f);
        Poodle.PlayAnim(Puppy.SIT_ANIM, 0.02f);
        // The puppies play for eleven seconds before the narrator reacts.
        yield return new WaitForSeconds(11f);
        float v;
        // Chained assignment: v holds the volume for the following puppies.
        Poodle.ASource.volume = v = 0.4f;
        Mastiff.ASource.volume = Wolfdog.ASource.volume = v;
        Singleton<Mouse3D>.INSTANCE.PlayAnim(Mouse3D.JUMP_ANIM, 0.02f);
        yield return new WaitForSeconds(1f);
        // Dachshund and Pug join the quieter level set here; Helen is left at 0.7.
        Dachshund.ASource.volume = v = 0.2f;
        Mastiff.ASource.volume = Wolfdog.ASource.volume = Poodle.ASource.volume = Pug.ASource.volume = v;
        Singleton<Mouse3D>.INSTANCE.Speak("Storyline_RestlessPuppies_GladToSeeYou");
        Singleton<Mouse3D>.INSTANCE.Speak("Storyline_RestlessPuppies_SoMuchNoise", null, Mouse3D.TAILWAVE_ANIM, 3f);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
        Singleton<Mouse3D>.INSTANCE.Speak("Storyline_RestlessPuppies_HavingPetIsJoyBut");
        Singleton<Mouse3D>.INSTANCE.Speak("Storyline_RestlessPuppies_NivaAskedMeForFavor", new List<IAudioObserver>() { this });
    }

    private void Update()
    {
        
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "Storyline_RestlessPuppies_NivaAskedMeForFavor")
        {
            // Puppies lower again and switch to the path toward the landing place; Helen goes to
            // full volume.
            Pug.ASource.volume = Mastiff.ASource.volume = Wolfdog.ASource.volume = Poodle.ASource.volume = 0.15f;
            InitialMover.SetActive(false);
            ComeHereMover.SetActive(true);
            Helen.ASource.volume = 1f;
            Invoke("Ask", 6.5f);
        }
        if (pAudioBox.Name == "Storyline_RestlessPuppies_HelenWhatWillWeDo")
        {
            // Opens the gate transition only after the question has been asked.
            GateZone.Transition.Probability = 1;
        }
        if (pAudioBox.Name == "Storyline_RestlessPuppies_LetsFlyInOurAirship")
        {
            // Ends the scene two seconds after the airship line.
            Invoke(GO_TO_NEXT_SCENE_METHOD, 2f);
        }
    }

    public void Ask()
    {
        Mastiff.ASource.volume = Wolfdog.ASource.volume = Poodle.ASource.volume = 0.1f;
        Singleton<Mouse3D>.INSTANCE.Speak("Storyline_RestlessPuppies_HelenWhatWillWeDo", new List<IAudioObserver>() { this });
        Invoke("LetsGo", 6f);
    }

    public void LetsGo()
    {
        Singleton<Mouse3D>.INSTANCE.Speak("General_Good", null, Mouse3D.JUMP_ANIM);
        Singleton<Mouse3D>.INSTANCE.Speak("Storyline_RestlessPuppies_LetsFlyInOurAirship", new List<IAudioObserver>() { this });
    }
}
