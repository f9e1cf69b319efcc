/*
 * Runs the player-input dialing modes. SetNumber stores the expected number and starts a USER,
 * VOICE or HIGHLIGHT round, and each keypad press goes through InputNumber, which checks it
 * against the next expected digit. numberDigitsEntered is the position of that digit. Each correct
 * press advances it and gives the mode's cue for the next one: a spoken digit in voice mode or a
 * highlighted button in highlight mode. Audio notifications turn input off while a clip plays, and
 * the round ends once every digit has matched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserDial : MonoBehaviour, IAudioObserver
{
    protected string expectedNumber;
    protected bool done;
    protected int numberDigitsEntered;
    protected bool enableInput;
    /// <summary>
    /// Mode flags set by SetNumber; nothing here clears them.
    /// </summary>
    bool highlighting, voice = false;
    private AutoDialScirpt autoDial;
    public Button endButton;
    private PhoneLogicScript phoneLogic;
    public GameObject one;

    public void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        Debug.Log("Audio playing");
        enableInput = false;
        phoneLogic.DisableButtons();     
    }
    public void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        enableInput = true;
        // Once the round is done, the keypad stays locked even though input is flagged on again.
        if(!done)
        {
            phoneLogic.EnableButtons();
        }
        Console.Log(pAudioBox.Name,true);
        // When the voice instruction finishes, the check matches the tag InstructionVoice queues
        // under, and it starts or repeats speaking the current expected digit.
        if(pAudioBox.Name == "Telephone_Instruction_Phase3CalledNumbers")
        {
            VoiceNext();
            Console.Log("Ready for instructions",true);
        }

    }

    public bool EnableInput
    {
        get
        {
            return enableInput;
        }
        set
        {
            enableInput = value;
        }
    }

    void Start()
    {
        EnableInput = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    public void SetNumber(string userNumber,DialType gameType)
    {
        enableInput = true;
        expectedNumber = userNumber;
        numberDigitsEntered = 0;
        Debug.Log("Number setup ready for input" + expectedNumber);
        // phoneLogic is looked up here, so the audio callbacks and InputNumber need SetNumber to
        // have run first.
        phoneLogic = GetComponent<PhoneLogicScript>();
        if (gameType == DialType.USER)
        {
            InstructionUserDial();
        }
        if(gameType == DialType.VOICE)
        {
            voice = true;
            InstructionVoice();
        }
        if (gameType == DialType.HIGHLIGHT)
        {
            highlighting = true;
            InstructionHighlight();
        }
        autoDial = GetComponent<AutoDialScirpt>();
        // Lights the first digit at once in highlight mode; the other modes ignore the call.
        HighlightNext();
    }

    private void HighlightNext()
    {
        if (highlighting)
        {
            if(numberDigitsEntered < expectedNumber.Length)
            {
                // For example, expected "52" with one digit entered un-highlights button 5 and
                // highlights button 2. After the last digit nothing changes, so that button stays
                // lit.
                int num = (int)char.GetNumericValue(expectedNumber[numberDigitsEntered]);
                Console.Log(" "+num, true);
                if (numberDigitsEntered != 0)
                {
                    phoneLogic.UnHighlightNumberThroughImage((int)char.GetNumericValue(expectedNumber[numberDigitsEntered - 1]));
                }
                phoneLogic.HighlightNumberThroughImage(num);
            }
            
        }

    }

    private void VoiceNext()
    {
        if (voice)
        {
            if (numberDigitsEntered < expectedNumber.Length)
            {
                // Speaks only the current expected digit; it is called again after each correct
                // press.
                phoneLogic.NumberToAudio<UserDial>(this, expectedNumber[numberDigitsEntered]);
            }
        }
    }

    public bool InputNumber(char num)
    {
        Console.Log("Button pressed",true);
        bool ret = false;
        if (enableInput)
        {
            if (!voice)
            {
                phoneLogic.NumberToAudio<UserDial>(this, num);
            }

            Console.Log("Entered: " + num,true);
            // For example, expected "123" with one digit entered accepts only '2', which moves the
            // position to 2.
            if (num == expectedNumber[numberDigitsEntered])
            {
                TO.DO++;
                ret = true;
                numberDigitsEntered++;
                VoiceNext();
                HighlightNext();
            }
            else
            {
                phoneLogic.VoiceFeedBack<UserDial>(this, false);
                ret = false;
                if(voice)
                {
                    // In voice mode a wrong press replays the instruction, and when it finishes
                    // the current digit is spoken again through VoiceNext.
                    InstructionVoice();
                }
            }
        }

        // Checked on every call, even when input is off. Once all digits match, the round ends
        // with positive feedback, input turned off, the end button enabled and the green-button
        // instruction queued.
        if (numberDigitsEntered == expectedNumber.Length)
        {
            phoneLogic.VoiceFeedBack<UserDial>(this, true);
            
            Debug.Log("success");
            enableInput = false;
            done = true;
            endButton.interactable = true;
            phoneLogic.InstructionGreenButton<UserDial>(this);
        }
        return ret;
    }

    string ExpectedNumber
    {
        get { return expectedNumber; }
        set { expectedNumber = value; }
    }
    bool Done
    {
        get { return done; }
        set { done = value; }
    }
    int NumberDigitsEntered
    {
        get { return numberDigitsEntered; }
        set { numberDigitsEntered = value; }
    }

    public void InstructionUserDial()
    {
        AudioBox a = null;
        string pTag = "Telephone_Instruction_Phase4Remember";
        AudioClip clip = App.Language.GetAudioClip(pTag);
        List<IAudioObserver> observer = new List<IAudioObserver>();
        observer.Add(this);
        a = new AudioBox(clip, observer);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(a);
    }

    public void InstructionHighlight()
    {
        AudioBox a = null;
        string pTag = "Telephone_Instruction_Phase2LightedButtons";
        AudioClip clip = App.Language.GetAudioClip(pTag);
        List<IAudioObserver> observer = new List<IAudioObserver>();
        observer.Add(this);
        a = new AudioBox(clip, observer);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(a);
    }

    public void InstructionVoice()
    {
        AudioBox a = null;
        string pTag = "Telephone_Instruction_Phase3CalledNumbers";
        AudioClip clip = App.Language.GetAudioClip(pTag);
        List<IAudioObserver> observer = new List<IAudioObserver>();
        observer.Add(this);
        a = new AudioBox(clip, observer);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(a);
    }

}
