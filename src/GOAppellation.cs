/*
 * Loads, at Start, the accusative-form audio clip for TypeOfObject from the app's language
 * resources.
 */
using UnityEngine;

public class GOAppellation : FirstScript
{
	public string TypeOfObject;
    [HideInInspector]
	public AudioClip Accusative;

	void Start()
	{
		Accusative = App.Language.GetAudioClip("GameObj_" + TypeOfObject + "_Accusative");
	}
}
