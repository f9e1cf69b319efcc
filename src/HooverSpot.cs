using UnityEngine;

[AddComponentMenu("Scripts/Games/Hoover/Hoover Spot")]
public class HooverSpot : FirstScript {

	public string mNameOfLocation;

	// Use this for initialization
	void Start ()
	{		

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
