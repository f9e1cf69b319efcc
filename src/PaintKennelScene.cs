/*
 * Touching a can sets brushColor, which Brick reads when touched. The bricks' colours are saved as
 * a BrickHouse in the user's folder on moving to the next scene and restored at start. Touch
 * interpolation is enabled and FingerPrint is disabled while the scene lives, and OnDestroy undoes
 * both. After a long enough session, moving on waits for a praise clip to finish.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Paint kennel scene.
/// </summary>
public class PaintKennelScene : Interlude<PaintKennelScene>
{
	public Material brushColor;
	public ColorCan[] Cans;
	public Brick[] Bricks;
	public GameObject pickedColorMarker;

	public const string BRICK_HOUSE_NAME = "brickHouse";

    public const float INTERPOLATION_STEP_CM = 0.125f;
	
	#region UnityMethods
	
	protected override void Start()
	{
		base.Start();
		for (int i=0;i<Cans.Length;i++)
		{
			Cans[i].OnTouchBeganAction += ChangeBrushColor;
			// The can whose material matches the starting brush is marked chosen, so the
			// highlighted can agrees with the marker.
			if (Cans[i].ColorMaterial == brushColor)
				Cans[i].Chosen(true);
		}
		pickedColorMarker.renderer.material = brushColor;

        TouchManager.SetAllowInterpolation(true, INTERPOLATION_STEP_CM);
        Singleton<FingerPrint>.INSTANCE.enabled = false;

		// The introduction about prepared colours plays only when no saved painting was found.
		if (!TryLoadPainting())
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PaintingInterlude_IPreparedColors");
		
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PaintingInterlude_PaintWithYourFinger");
	}
    protected override void RecognizeWhatWasDone()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PaintingInterlude_HouseIsALotPrettier", new List<IAudioObserver>() { this });
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        base.NotifyOnAudioFinish(pAudioBox);
        // Only the praise clip queued by RecognizeWhatWasDone triggers the move, while the base
        // handling still runs for every clip.
        if (pAudioBox.Name == "PaintingInterlude_HouseIsALotPrettier")
            Invoke(GO_TO_NEXT_SCENE_METHOD, 1.5f);
    }

	public void ChangeBrushColor(ColorCan pCan)
	{
		brushColor = pCan.ColorMaterial;
		pickedColorMarker.renderer.material = brushColor;
		pCan.Chosen(true);
	}
	
	/// <summary>
	/// Tries the load painting.
	/// </summary>
	/// <returns>
	/// The load painting.
	/// </returns>
	private bool TryLoadPainting()
	{
		var brickHouse = XmlSerialization.Deserialize<BrickHouse>(UserManager.CurrentUser.UserFolderPath + BRICK_HOUSE_NAME);
		if (brickHouse != null)
		{
			brickHouse.PaintTheseBricks(Bricks, Cans);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Persists the painting.
	/// </summary>
	private void PersistPainting()
	{
		if (Bricks != null)
		{
			string dir = UserManager.CurrentUser.UserFolderPath;
			DataManager.CreateDirectory(dir, true);

			XmlSerialization.Serialize(dir + BRICK_HOUSE_NAME, new BrickHouse(Bricks,Cans));
		}
	}

    public override void GoToNextScene()
    {
        PersistPainting();
        base.GoToNextScene();
    }
	
	private void OnDestroy()
	{
        TouchManager.SetAllowInterpolation(false, float.MaxValue);
        // The null check covers a FingerPrint singleton that no longer exists at teardown.
        if (Singleton<FingerPrint>.INSTANCE != null)
            Singleton<FingerPrint>.INSTANCE.enabled = true;
	}
	
	#endregion
}
