using UnityEngine;
using System.Collections;

/// <summary>
/// Used to automatize taking pictures of prefabs as icons into return to GUI.
/// </summary>
public class Photobooth : FirstScript
{
    /// <summary>
    /// Marks test use; not read in this class.
    /// </summary>
    public const bool TestFlag = false;
    public string PathToSavePics = "spatialOrientation/modelIcons/";
	public string Extention = ".png";
	public Camera Camera;
    public float FractionOfScreen = 0.3f;
    public int EdgeSize = 256;
	public Transform FocusSpot;

    public float ActualSize;

	public Texture2D LastPicTaken;
	private float lastScreenWidth;
	private Rect captureRect;
	private GameObject modelInstance;

	private void Awake()
	{
        // Computes the capture area before the first capture.
        RecountCameraRect();
	}

	private void Update()
	{
		// Recomputed when the width changes so the capture rect keeps up with screen resizes.
		if(Screen.width != lastScreenWidth)
		{
            RecountCameraRect();
            Console.Log("Screen.width " + Screen.width, false);
		}

        // Saves the picture as soon as a capture finishes, then removes the staged model. The
        // picture stays for TakeLastPic; the removed model keeps it from being saved again.
        if(LastPicTaken != null && modelInstance != null)
        {
            DataManager.CreateDirectory(PathToSavePics, true);
            string path = PathToSavePics + modelInstance.name + Extention;
            DataManager.SaveTextureToFile(path, LastPicTaken);
            Destroy(modelInstance);
        }
	}

    void RecountCameraRect()
    {
        lastScreenWidth = Screen.width;
        // ActuallSize of camera display
        ActualSize = EdgeSize;
        float widthFraction = FractionOfScreen;
        // camera covers more than desired fraction of screen
        if (EdgeSize > Screen.width)
        {
            // On screens narrower than EdgeSize, the view shrinks to a fraction of the width.
            ActualSize = Screen.width * FractionOfScreen;
        }
        else
        {
            // when it is sufficient, then get the fraction (
            widthFraction = ActualSize / Screen.width;
        }
        // Viewport square in the top-right corner, in normalized coordinates.
        Rect camRect = new Rect(1 - widthFraction, 1 - ActualSize / Screen.height, widthFraction, ActualSize / Screen.height);
        Camera.rect = camRect;
        // The same square in pixels, so ReadPixels grabs exactly what the camera shows.
        captureRect = new Rect(Screen.width - ActualSize, Screen.height - ActualSize, ActualSize, ActualSize);
    }

    /// <summary>
    /// Captures what is in the field of the camera.
    /// </summary>
    /// <returns>The capture.</returns>
    /// <param name="destX">Destination x.</param>
    /// <param name="destY">Destination y.</param>
    public IEnumerator Capture(int destX = 0, int destY = 0)
    {
        Texture2D tex = new Texture2D(Mathf.RoundToInt(captureRect.width) + destX,
                                      Mathf.RoundToInt(captureRect.height) + destY,
                                      TextureFormat.RGB24, false);
        // ReadPixels must run after rendering, or the frame is incomplete.
        yield return new WaitForEndOfFrame();
        tex.ReadPixels(captureRect, destX, destY, false);
        tex.Apply();
        LastPicTaken = tex;
    }

	public void PicOfPrefab (GameObject pPrefab)
	{
		// The copy keeps the prefab's name because the saved file is named after it. A picture
		// not taken yet is dropped, so it is not saved under this model's name.
		LastPicTaken = null;
		modelInstance = Instantiate (pPrefab) as GameObject;
		modelInstance.name = pPrefab.name;
		modelInstance.transform.position = FocusSpot.position;

		StartCoroutine (Capture ());
	}

	/// <summary>
    /// Asks for last pic taken by this guy
	/// </summary>
	/// <returns>The last pic taken.</returns>
	public Texture2D TakeLastPic ()
    {
        Texture2D lastTex = LastPicTaken;
        // Clearing it hands the picture over once; it also stops Update from saving it again.
        LastPicTaken = null;
        return lastTex;
    }
}
