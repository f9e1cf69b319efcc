using UnityEngine;

/// <summary>
/// From array of objects, you can turn every, animate it etc...
/// </summary>
public class ObjectGallery : PlayScene<ObjectGallery>
{
	// Array of objects to cycles between
	/// <summary>
	/// Your exhibits.
	/// </summary>
	public GameObject[] exhibits;

	#region Not important, just interface stuff... explore the top public

	public GUISkin skin;

	#endregion

	/// <summary>
	/// Index of actually shown exhibit.
	/// </summary>
	private int mCurrentExhibit = 0;

	/// <summary>
	/// Gets or sets visible object
	/// </summary>
	/// <value>The exhibit.</value>
	public GameObject Exhibit
	{
		get
		{
			// Indexes without a bounds check, so an empty exhibits array throws here; Start avoids
			// reading it when the array is empty.
			return exhibits [mCurrentExhibit];
		}
		set
		{
			// Replaces the slot only; the old object keeps its active state and mExhibTrans still
			// points at the old transform until the exhibit changes.
			exhibits [mCurrentExhibit] = value;
		}
	}

	/// <summary>
	/// Speed of the rotation for a distance between first and last touch.
	/// </summary>
	public float rotationSpeed = 1.0f;

	/// <summary>
	/// The first transofmr
	/// </summary>
	private Transform mExhibTrans;
	/// <summary>
	/// Position where the touch begann
	/// </summary>
	private float mLastTouchX;
	/// <summary>
	/// Tells if touch is just starting
	/// </summary>
	private bool mOnTouchBegan = true;
	/// <summary>
	/// Difference between last and old x position
	/// </summary>
	private float diff;

	protected override void Start ()
	{
		base.Start ();
        App.InGame = true;
		// With nothing to show the scene is skipped at once, and mExhibTrans stays null.
		if (exhibits.Length == 0)
		{
            GoToNextScene();
		}
		else
		{
			// first making all of them unvisible
			foreach (var exhibit in exhibits)
			{
				exhibit.SetActive(false);
			}
			// show the first one
			Exhibit.SetActive (true);
			// Cached so Update rotates whichever exhibit is active; every switch must refresh it.
			mExhibTrans = Exhibit.transform;
		}
	}

	private void Update()
	{
		if (TouchManager.IsTouched)
		{
			// if touch began just now, store its position
			if (mOnTouchBegan)
			{
				// Seeding the last position on the first touched frame makes the first delta zero,
				// so the exhibit does not jump by the distance from the previous touch.
				mLastTouchX = TouchManager.TouchPosition.x;
				mOnTouchBegan = false;
			}
			// rotation given by speed and distance
			diff = mLastTouchX - TouchManager.TouchPosition.x; // the distance

			// Dragging left gives a positive diff, e.g. 20 px left at speed 1 turns 20 degrees
			// about Y.
			mExhibTrans.Rotate (0, diff * rotationSpeed, 0); // rotate itself
			// set last touch position
			mLastTouchX = TouchManager.TouchPosition.x;
			return;
		}
		// Any frame without a touch re-arms the seeding, so a new touch starts from its own
		// position.
		mOnTouchBegan = true;
	}

	#region Interface

	void OnGUI ()
	{
		GUI.skin = skin;
		GUI.matrix = GUIManager.INSTANCE.responsiveMatrix;

        if (GUI.Button(GUIManager.SqrByPercent(3, 40, 6), "<"))
		{
			ShowPrevExhibit ();
		}
        if (GUI.Button(GUIManager.SqrByPercent(91, 40, 6), ">"))
		{
			ShowNextExhibit ();
		}
	}

	/// <summary>
	/// Shows the prev exhibit.
	/// </summary>
	private void ShowPrevExhibit ()
	{
		// With zero or one exhibit there is nothing to switch to, and the index stays at 0.
		if (exhibits.Length == 0 || exhibits.Length == 1)
		{
			return;
		}
		Exhibit.SetActive(false);
		mCurrentExhibit--;
		if (mCurrentExhibit < 0)
		{
			// Wraps from the first exhibit to the last.
			mCurrentExhibit = exhibits.Length - 1;
		}
		Exhibit.SetActive(true);
		mExhibTrans = Exhibit.transform;
	}

	/// <summary>
	/// Shows the next exhibit.
	/// </summary>
	private void ShowNextExhibit ()
	{
		if (exhibits.Length == 0 || exhibits.Length == 1)
		{
			return;
		}
		Exhibit.SetActive(false);
		mCurrentExhibit++;
		if (mCurrentExhibit >= exhibits.Length)
		{
			// Wraps from the last exhibit back to the first.
			mCurrentExhibit = 0;
		}
		Exhibit.SetActive(true);
		mExhibTrans = Exhibit.transform;
	}

	#endregion

}
