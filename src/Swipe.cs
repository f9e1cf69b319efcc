using UnityEngine;

/// <summary>
/// Base for swipe components; PerformAction does nothing unless overridden.
/// </summary>
public class Swipe : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public virtual void PerformAction() {}
}
