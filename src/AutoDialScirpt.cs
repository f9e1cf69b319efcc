/*
 * Plays a phone number back digit by digit: each second one digit is spoken through
 * PhoneLogicScript, its keypad button is tinted, and the digit is appended to the display text.
 * When the last digit is done, the scene restart is started. setupAutodial must run first, because
 * it fills the button array and the display reference that the dial coroutine and the highlight
 * methods use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoDialScirpt : MonoBehaviour, IAudioObserver {
	public GameObject mNumberDisplay;
	public Color mAutoDialColor;

	private Button[] mButtons;
	private Color mBaseColor;
	private Text mNumberDisplayText;
	private  PhoneLogicScript phoneLogic;
	public Button endGame;
	public Button fakeButton;

	public void NotifyOnAudioPlay (AudioBox pAudioBox) {}

	public void NotifyOnAudioFinish (AudioBox pAudioBox) {}
	// Use this for initialization
	void Start () {

	}

	public void setupAutodial(){
		mNumberDisplayText = mNumberDisplay.GetComponent<Text>();
		
		Console.Log("called tis",true);
		phoneLogic = this.GetComponent<PhoneLogicScript>();
		mButtons = phoneLogic.MButtons;
		// Makes each of the first 12 buttons look the same when disabled as when enabled, so that
		// during dialing only the tinted digit looks different. mBaseColor ends as button 11's
		// normal color.
		for (int i=0; i<12; i++) {
			mBaseColor = mButtons[i].colors.normalColor;
			ColorBlock cb = mButtons[i].colors;
			cb.disabledColor = mBaseColor;
			mButtons[i].colors = cb;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowNumber (string pNumber) {
		mNumberDisplay.GetComponent<Text>().text = string.Empty;
		StartCoroutine(DialNumber(pNumber));
		Console.Log ("Showing number"+pNumber,true);
	}

	private IEnumerator DialNumber(string pNumber) {
		phoneLogic.DisableButtons();

		for (int i = 0; i < pNumber.Length; i++) {
			phoneLogic.NumberToAudio<AutoDialScirpt>(this,pNumber[i]);

			// The digit character is also the button index, so '7' tints mButtons[7]. A non-digit
			// makes int.Parse throw.
			ColorBlock cb = mButtons[int.Parse(pNumber[i]+"")].colors;
			// Built from r, g and b only, so the tint is always fully opaque.
			cb.disabledColor = new Color(mAutoDialColor.r,mAutoDialColor.g,mAutoDialColor.b);
			mButtons[int.Parse(pNumber[i]+"")].colors = cb;
			mNumberDisplayText.text = mNumberDisplayText.text + pNumber[i];
			yield return new WaitForSeconds(1);

			cb.disabledColor = mBaseColor;
			mButtons[int.Parse(pNumber[i]+"")].colors = cb;
		}
		phoneLogic.EnableButtons();
		StartCoroutine(phoneLogic.RestartGame());
	}

	public void HighlightNumber(int num){
		Console.Log("Setom "+num,true);
		ColorBlock cb = mButtons[num].colors;
		cb.normalColor = new Color(mAutoDialColor.r,mAutoDialColor.g,mAutoDialColor.b);
		mButtons[num].colors = cb;
	}
	
	
	
	public void UnHighLightNumber(int num){
		ColorBlock cb = mButtons[num].colors;
		cb.normalColor = mBaseColor;
		mButtons[num].colors = cb;
		Console.Log("Unhilighting button"+num,true);
	}
	
}
