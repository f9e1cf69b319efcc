/*
 * Places an editor camera facing the playfield and then lets it be flown with mouse and keyboard.
 * PositionCamera stores the playfield center and sets the start pose. EnableMovement must be
 * called before the b key can toggle free movement. While movement is on, f turns the camera back
 * to the stored center; on other frames the mouse turns it and the movement axes slide it.
 */
using UnityEngine;

public class EditorCameraControl : FirstScript
{
	public float lookSpeed;
	public float moveSpeed;
	Transform mTransform;

	public Transform Trans
	{
		get
		{
			return mTransform;
		}
	}

	void Awake()
	{
		mTransform = transform;
	}


	float rotationUpDown = 0;
	float rotationRightLeft = 0;

	bool moveCameraEnabled = false;
	bool cameraEnabled = false;
	bool doOnce = true;

	void Update()
	{
		// flag yourself
		if (Input.GetKeyDown("b") && cameraEnabled)
		{
			CameraMovement(!moveCameraEnabled);
		}

		
		// Not rotating right now
		if (Input.GetKeyDown("f") && moveCameraEnabled)
		{
			transform.LookAt(centerOfPlayfield);
		}
		// Rotating!
		else if (moveCameraEnabled)
		{
			AdjustRotation();
			AdjustPosition();
		}
	}

	public void PositionCamera(Transform middlePosition, int fieldSize)
	{
		centerOfPlayfield = middlePosition.position;
		// Height and distance grow with the field size: with fieldSize 10 the camera sits at y 11
		// and z -12. Only x follows the center, so y and z are not offsets from it.
		transform.position = new Vector3(centerOfPlayfield.x, 6 + 0.5f * fieldSize, fieldSize * -1.2f);
		transform.LookAt(centerOfPlayfield);
	}

	/// <summary>
	/// Enables the movement. (You can enter by pressing 'b')
	/// </summary>
	public void EnableMovement()
	{
		cameraEnabled = true;
	}

	/// <summary>
	/// Cameras the movement.
	/// </summary>
	/// <param name="pStartIt">If set to <c>true</c> p start it.</param>
	public void CameraMovement(bool pStartIt)
	{
		moveCameraEnabled = pStartIt;
	}

	Vector3 centerOfPlayfield = Vector3.zero;

	public void AdjustRotation()
	{
		rotationUpDown = -Input.GetAxis("Mouse Y") * lookSpeed;
		rotationRightLeft = Input.GetAxis("Mouse X") * lookSpeed;

		Vector3 tempRotation = transform.localRotation.eulerAngles;
		transform.localRotation = Quaternion.Euler(tempRotation.x + rotationUpDown,
					  tempRotation.y + rotationRightLeft,
					 tempRotation.z);
	}

	public void AdjustPosition()
	{
		transform.position += transform.forward * moveSpeed * Input.GetAxis("Vertical");
		transform.position += transform.right * moveSpeed * Input.GetAxis("Horizontal");
		transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, 0, 50), transform.position.z);
	}
}
