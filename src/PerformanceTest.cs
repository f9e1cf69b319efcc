/*
 * Offers Less and More buttons that change how many entries of the objects array are active. The
 * show field counts how many of the first objects are shown.
 */
using UnityEngine;


public class PerformanceTest : FirstScript
{
	public GameObject[] objects;

	public int show;

	public GUISkin skin;

	// Use this for initialization
	void Start ()
	{
	
	}

	void OnGUI ()
	{
		GUI.skin = skin;
		GUI.matrix = GUIManager.INSTANCE.responsiveMatrix;

		if (show > 0 && GUI.Button (GUIManager.RectByPercent (10, 90, 20, 8), "Less"))
		{
			ShowHide(--show);
		}
		if (show < objects.Length && GUI.Button (GUIManager.RectByPercent (70, 90, 20, 8), "More"))
		{
            ShowHide(show += 1);
		}
	}

	/// <summary>
	/// Shows objects from first to pShow - 1
	/// </summary>
	/// <param name="pShow">P show.</param>
	private void ShowHide (int pShow)
	{
		// With pShow 2, indices 0 and 1 are activated and index 2 onward is deactivated. With
		// pShow 0, nothing is activated and every object is hidden.
		int newShow = pShow - 1; // represented
		int count = objects.Length;

		if (newShow >= 0 && newShow < count)
		{
			for (int i = 0; i <= newShow; i++)
			{
				objects[i].SetActive(true);
			}
		}
		if (pShow >= 0)
		{
			for (int i = pShow; i < count; i++)
			{
				objects[i].SetActive (false);
			}
		}
	}
}
