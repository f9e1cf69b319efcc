/*
 * Appends each digit to a running string and shows it in this object's Text; Start must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberInput : MonoBehaviour 
{
    Text thisText;
    UserDial userDial;
    string number = string.Empty;

    void Start()
    {
        thisText = GetComponent<Text>();
    }
    
    public void AddNumber(char num)
    {
       
        number += num;
        thisText.text = number;
    }
}
