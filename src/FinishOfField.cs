/*
 * Keeps a static registry of every finish marker. When one is chosen, it shows its sign, hides its
 * normal object, removes its GameModel and hides every other finish's sign.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinishOfField: FirstScript
{
	public GameObject FinishSign;
	public GameObject NormalGO;
	
	protected static List<FinishOfField> sAllFinishes;
	public static List<FinishOfField> AllFinishes
	{
		get
		{
			return sAllFinishes;
		}
		set
		{
			sAllFinishes = value;
		}
	}
	
	void Awake() 
	{
		if(sAllFinishes == null)
		{
			sAllFinishes = new List<FinishOfField>();
		}
		sAllFinishes.Add(this);
	}
	
	public void ThisFinishWasChosen()
	{
		if(FinishSign != null)
			FinishSign.SetActive(true);
		if(NormalGO != null)
			NormalGO.SetActive(false);
		Destroy(GetComponent<GameModel>());
		for(int i = 0; i < AllFinishes.Count; i++)
		{
			if(AllFinishes[i] != this && AllFinishes[i].FinishSign != null)
				AllFinishes[i].FinishSign.SetActive(false);	
		}
	}
	
	void OnDestroy() 
	{
		// Destroying any single finish clears the whole registry.
		if(sAllFinishes != null)
		{
			sAllFinishes.Clear();
			sAllFinishes = null;
		}
	}
}
