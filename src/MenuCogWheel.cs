/*
 * Turns a transform while touched and broadcasts each frame's rotation through the static
 * OnRotationChangedBy event. Touch callbacks only raise a flag that Update consumes once, so
 * turning stops on the first frame without a callback. The arrow keeps its active material until
 * TouchManager reports any touch end.
 */
using UnityEngine;


public class MenuCogWheel : FirstScript, ITouchable
{
	public const bool TestFlag = true;


	public delegate	void	RotationAction(Vector3 pDelta);
	/// <summary>
	/// This is static, so subscribers must remove themselves when they are destroyed.
	/// </summary>
	public static RotationAction OnRotationChangedBy;
	
	public Vector3	RotationDelta;

	public Transform TransformToRotate;
	
	public Renderer ArrowRenderer;
	public Material ArrowNormalMat;
	public Material ArrowActiveMat;
	
	private bool mShouldTurn;
	private bool mIsActivated;
	
	private Vector3 mDeltaRotationTo30FPS;
	
	private void Awake()
	{
		if(TransformToRotate == null)
		{
			TransformToRotate = transform;
		}
	}
	
	private void Start()
	{
		TouchManager.OnTouchEnded += OnTouchEnded;
	}

	public void AllowToTouch()
	{

	}

	// Update is called once per frame
	private void Update () 
	{
		if(mShouldTurn)
		{
			if(!mIsActivated)
			{
				mIsActivated = true;
				ArrowRenderer.material = ArrowActiveMat;
			}
			
			TransformToRotate.Rotate(RotationDelta * Time.deltaTime);
			
			if(OnRotationChangedBy != null)
			{
				// Listeners receive the same frame-scaled delta that was applied to the transform.
				OnRotationChangedBy(RotationDelta * Time.deltaTime);
			}
			mShouldTurn = false;
		}
	}
	
	public void OnTouchBegan()
	{
		mShouldTurn = true;
	}

	public void OnTouchMoved()
	{
		mShouldTurn = true;
	}
	
	public void OnTouchStaying()
	{
		mShouldTurn = true;
	}

	public void OnTouchEnded()
	{
		mIsActivated = false;
		ArrowRenderer.material = ArrowNormalMat;
	}
	
	private void OnDestroy()
	{
		TouchManager.OnTouchEnded -= OnTouchEnded;
	}
}
