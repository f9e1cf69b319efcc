using System;
using UnityEngine;

public class UserDialVoice : UserDial
{
    public UserDialVoice() : base()
    { }

    void Start()
    { }

    // Update is called once per frame
    void Update()
    { }

    
    /// <summary>
    /// Arms the keypad and sets the digits to check against. Each digit pressed is compared with
    /// the character at the same position.
    /// </summary>
    public void SetNumber(string userNumber)
    {
        enableInput = true;
        expectedNumber = userNumber;
    }

    public void InputNumber(char num)
    {
        Console.Log("Button pressed",true);
        if (enableInput)
        {
            Console.Log("Entered: " + num,true);
            // A wrong digit only sets done. Input stays on until the count check below closes it.
            if (num == expectedNumber[numberDigitsEntered])
            {
                //Correct number
                TO.DO++;
                giveNextVoiceInstruction();
            }
            else
            {
                //Wrong number
                done = true;
            }
            numberDigitsEntered++;
        }
        // This runs on every press, even when input is off. For "1234", input closes after four
        // digits.
        if (numberDigitsEntered == expectedNumber.Length)
        {
            enableInput = false;
            done = true;
        }
    }

    private void giveNextVoiceInstruction()
    {
        // Runs before the position moves on, so the next digit is one further on.
        if (numberDigitsEntered + 1 < expectedNumber.Length)
            Console.Log("Press " + expectedNumber[numberDigitsEntered + 1],true);
    }
}
