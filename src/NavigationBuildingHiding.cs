using UnityEngine;

public class NavigationBuildingHiding : MonoBehaviour {
	
	void StartCall () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
