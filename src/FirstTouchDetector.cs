using UnityEngine;

/// <summary>
/// Prvi touch detector.
/// </summary>
[AddComponentMenu("Scripts/Games/Planets/First Touch Detector")]
public class FirstTouchDetector : FirstScript {

    /// <summary>
    /// Objekat koji prima poruku o prvom dodiru.
    /// </summary>
    public GameObject mDecidor;

	// Use this for initialization
	private void Start ()
	{
	}
	
	// Update is called once per frame
	private void Update () 
    {
        if (TouchManager.AllowedToTouch && TouchManager.IsTouched)
        {   
            // This fires on every frame while the screen is touched, not only once; the receiver
            // is optional.
            mDecidor.transform.SendMessage("OnFirstTouch", SendMessageOptions.DontRequireReceiver);
        }
    }
}
