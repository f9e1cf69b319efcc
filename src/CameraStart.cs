/*
 * Places the scene object named by CameraName at this object's position and rotation once at
 * Start, and does nothing when no such object exists.
 */
using UnityEngine;

/// <summary>
/// Привязка камеры к точке.
/// </summary>
[AddComponentMenu("Scripts/Games/Camera Start")]
public class CameraStart : FirstScript
{
	private GameObject mCamera;

	public string CameraName = "CameraAndHooverTube";

	public void Start()
	{
		if (mCamera == null)
		{
			mCamera = GameObject.Find(CameraName);
		}

		if (mCamera != null)
		{
			mCamera.transform.position = transform.position;
			mCamera.transform.rotation = transform.rotation;
		}
	}
}
