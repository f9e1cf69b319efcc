/*
 * Runs the telephone dialing game: it chooses the number to dial, starts one of four modes, and
 * owns the keypad buttons that other scripts lock, unlock and highlight. Each *Dial entry point
 * settles the number, records the mode and hands off to AutoDialScirpt for playback or to UserDial
 * for the three player-input modes. It also turns digits and instructions into queued audio clips,
 * relays feedback to FeedbackManager, and reloads the scene a few seconds after a round ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PhoneLogicScript : FirstScript ,IAudioObserver {
    public GameObject[] mButtonObject;
    public string defaultNumber;
    public Button acceptButton;
    /// <summary>
    /// Static, so the chosen number survives the scene reload in RestartGame and the next round
    /// reuses it.
    /// </summary>
    static string number = string.Empty;
    private UserDial userDialScript;
    private AutoDialScirpt autoDialScript;
    private NumberInput numberInputScript;
    private Button[] mButtons;
    private int errorPosition;
    private DialType dialType;
    public Color highlightColor;

    //Observer
    public void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        // The keypad is locked while an observed clip plays and unlocked when it finishes.
        Console.Log("Disabling buttonss", true);
        DisableButtons();
    }
    public void NotifyOnAudioFinish(AudioBox pAudioBox) 
    {
        EnableButtons();
    }
    // Use this for initialization
    void Start () 
    {
        
        
        TO.DO++; 
        userDialScript = gameObject.GetComponent<UserDial>();
        // GetButtons must run before setupAutodial, which reads the button array through MButtons.
        GetButtons();
        autoDialScript = GetComponent<AutoDialScirpt>();
        mButtons = MButtons;
        
        autoDialScript.setupAutodial();
        numberInputScript = GameObject.Find("NumberDisplay").GetComponent<NumberInput>();
        // The keypad starts locked; EnableButtons unlocks it again, for example when an observed
        // clip finishes.
        DisableButtons();
        Console.Log("Size " + mButtons.Length,true);
        App.Language.ChangeLanguage("cs-CZ");  
    }

    public void DisableButtons()
    {
        // This loop and the others below over mButtons stop before the last element, so the final
        // entry is never toggled.
        for (int i = 0; i < mButtons.Length-1; i++)
        {
            mButtons[i].interactable = false;
        }
    }

    public void DisableButtonsExcept(int n)
    {
        for (int i = 0; i < mButtons.Length - 1; i++)
        {
            if(i == n)
            {
                continue;
            }
            mButtons[i].interactable = false;
        }
    }

    public void EnableButtons()
    {
        for (int i = 0; i < mButtons.Length-1; i++)
        {
            mButtons[i].interactable = true;
        }
    }

    void GetButtons()
    {
        mButtons = new Button[mButtonObject.Length];
        // Only the first Length-1 slots are filled, so the last slot stays null, like the last
        // entry the loops above never touch.
        for (int i = 0; i < mButtonObject.Length-1; i++)
        {
            mButtons[i] = mButtonObject[i].GetComponent<Button>();
        }        
    }

    public Button[] MButtons
    {
        get { return mButtons; }
        set { mButtons = value; }
    }
    // Update is called once per frame
    void Update () 
    {
        
    }
    public void AutoDial(Text number)
    {
        // With no stored number, the typed text is used, or defaultNumber if the field is empty.
        // With a stored number, typed text replaces it and an empty field keeps it. For example,
        // stored "" with field "" gives defaultNumber, and stored "123" with field "" keeps "123".
        // The other three dial methods follow the same rule.
        if (PhoneLogicScript.number == string.Empty)
        {
            if (number.text == string.Empty)
            {
                setDefaultNumber();
            }
            else
            {
                PhoneLogicScript.number = number.text;
            }
        }

        else if (number.text != string.Empty)
        {
            PhoneLogicScript.number = number.text;
        }
        dialType = DialType.AUTO;
        StartCurrentGame();
    }

    public void UserDial(Text number)
    {
        if (PhoneLogicScript.number == string.Empty)
        {
            if (number.text == string.Empty)
            {
                setDefaultNumber();
            }
            else
            {
                PhoneLogicScript.number = number.text;
            }
        }

        else if (number.text != string.Empty)
        {
            PhoneLogicScript.number = number.text;
        }
            dialType = DialType.USER;
        StartCurrentGame();
    }

    public void HighlightDial(Text number)
    {
        if (PhoneLogicScript.number == string.Empty)
        {
            if (number.text == string.Empty)
            {
                setDefaultNumber();
            }
            else
            {
                PhoneLogicScript.number = number.text;
            }
        }

        else if (number.text != string.Empty)
        {
            PhoneLogicScript.number = number.text;
        }
        dialType = DialType.HIGHLIGHT;
        StartCurrentGame();
    }

    public void VoiceDial(Text number)
    {
        if (PhoneLogicScript.number == string.Empty)
        {
            if (number.text == string.Empty)
            {
                setDefaultNumber();
            }
            else
            {
                PhoneLogicScript.number = number.text;
            }
        }

        else if (number.text != string.Empty)
        {
            PhoneLogicScript.number = number.text;
        }
        dialType = DialType.VOICE;
        StartCurrentGame();
    }
    public void StartCurrentGame()
    {
        // Only one branch matches dialType: AUTO plays the number back, and the other three modes
        // pass it to UserDial so the player can enter it.
        if (dialType == DialType.AUTO)
        {
            autoDialScript.ShowNumber(number);
        }

        if (dialType == DialType.VOICE)
        {
            userDialScript.SetNumber(number, DialType.VOICE);
        }
        if (dialType == DialType.HIGHLIGHT)
        {
            userDialScript.SetNumber(number, DialType.HIGHLIGHT);
        }
        if(dialType == DialType.USER)
        {
            userDialScript.SetNumber(number,DialType.USER);
        }
       
    }

    void SetUserNumber(Text number)
    {
        // Saves the typed text as the current user's phone number, makes it the active number and
        // persists the user.
        UserManager.CurrentUser.PhoneNumber = number.text;
        PhoneLogicScript.number = UserManager.CurrentUser.PhoneNumber;
        Console.Log("Set number" + PhoneLogicScript.number, true);
        UserManager.CurrentUser.SaveUser();
    }
    void setDefaultNumber()
    {
        // Writes the static field, so the default also carries over to later rounds.
        number = defaultNumber;


    }

    public void TurnOffButtons()
    {
        for(int i = 0; i < mButtons.Length-1; i++)
        {
            // Unlike DisableButtons, this turns off the Button component itself rather than its
            // interactable flag.
            mButtons[i].enabled = false;
        }
    }

    public void HighlightNumberThroughImage(int n)
    {
        // The digit value indexes mButtonObject directly. The image turns blue here and returns to
        // white on un-highlight.
        mButtonObject[n].GetComponent<Image>().color = Color.blue;
    }

    public void UnHighlightNumberThroughImage(int n)
    {
        mButtonObject[n].GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// Queues the spoken green-button instruction in the current language, with instance as its
    /// only observer.
    /// </summary>
    public void InstructionGreenButton<T>(T instance) where T : IAudioObserver
    {
        AudioBox a = null;
        string pTag = "Telephone_Instruction_PressGreenButton";
        AudioClip clip = App.Language.GetAudioClip(pTag);
        List<IAudioObserver> observer = new List<IAudioObserver>();
        observer.Add(instance);
        a = new AudioBox(clip, observer);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(a);
    }

    public void NumberToAudio<T>(T instance,char num) where T : IAudioObserver 
    {
            AudioBox a = null;
            string pTag = string.Empty;
            // Maps a digit character to its clip tag. Any other character only logs, and the clip
            // is still fetched and queued with the tag left empty.
            switch (num)
            {
                case '0':
                    pTag = "Telephone_Number_0";
                    break;
                case '1':
                    pTag = "Telephone_Number_1";
                    break;
                case '2':
                    pTag = "Telephone_Number_2";
                    break;
                case '3':
                    pTag = "Telephone_Number_3";
                    break;
                case '4':
                    pTag = "Telephone_Number_4";
                    break;
                case '5':
                    pTag = "Telephone_Number_5";
                    break;
                case '6':
                    pTag = "Telephone_Number_6";
                    break;
                case '7':
                    pTag = "Telephone_Number_7";
                    break;
                case '8':
                    pTag = "Telephone_Number_8";
                    break;
                case '9':
                    pTag = "Telephone_Number_9";
                    break;
                default:
                    Debug.Log("Number not found");
                    break;
            }
            AudioClip clip = App.Language.GetAudioClip(pTag);
            List<IAudioObserver> observer = new List<IAudioObserver>();
            // The caller is the only observer passed with the clip.
            observer.Add(instance);
            a = new AudioBox(clip, observer);
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(a);
    }

    public void VoiceFeedBack<T>(T instance,bool positive) where T : IAudioObserver
    {
        if (positive)
        {
            PositiveFeedBack();
        }
        else
        {
            Singleton<FeedbackManager>.INSTANCE.NegativeFeedback(false);
        }   
    }

    public void PositiveFeedBack()
    {
       
        Singleton<FeedbackManager>.INSTANCE.PositiveFeedback(false);
    }

    public IEnumerator RestartGame()
    {
        Console.Log("Quitting",true);
        // Waits three seconds, then reloads the current scene, which resets every scene object but
        // keeps the static number.
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel);
    }


    public void InputNumber(string value) // This is used when button pressed through UI
    {
        // A UI press is forwarded only while UserDial accepts input, and only the first character
        // of value is used. The display shows the digit only if UserDial accepted it as the next
        // expected digit.
        if (userDialScript.EnableInput)
        {
            if (userDialScript.InputNumber(value[0]))
            {
                numberInputScript.AddNumber(value[0]);
            }
        }
    }

    public void HighlightButton(int n)
    {
      
    }

    public void EndGame()
    {
        StartCoroutine(RestartGame());
    }
}
