/*
 * Moves the camera smoothly to a target position and rotation computed from the avatar.
 * FocusCamera places the target behind the avatar, opposite its facing. FocusCameraMap keeps a
 * fixed north-facing view over 5-by-5 blocks of tiles and shifts only when the avatar reaches a
 * block edge. Update blends toward the target until the adjust time passes. WakeUpCamera must run
 * first, since it caches the avatar that every focus method reads.
 */
using System;
using UnityEngine;

public class NavigationFollowCamera : FirstScript
{

    public const bool TestFlag = false;
    public float CameraAdjustTime = 15.0f;
    private NavigationAvatar mAvatar;
    public float cameraHeight = 3f;
    public float cameraDistance = 3.0f;
    public float cameraAngle = 45.0f;
    public float HorizontalPositionShift;
    private Transform mAvatarTransform;
    private Vector3 mOffset;
    private float mOriginalCameraSetupZ;
    private bool mToRotate;
    private Vector3 mToPosition;
    private Quaternion mToRotation;
    private float mAdjustTimer;
    private bool focusStarted = false;
    RaycastHit hit;
    Vector3 visionBlockOffset;
    bool allowRotation;
    Vector3 lastCameraPosition;
    bool firstSetup=true;

    // Use this for initialization
    void Start()
    {

        mOriginalCameraSetupZ = 0;
        visionBlockOffset = new Vector3(0, 2, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (focusStarted)
        {
            mAdjustTimer += Time.deltaTime;
            // Each frame, Slerp starts from the current transform with a growing fraction, so the
            // motion eases out. With CameraAdjustTime 15 the fraction is 0.5 after 7.5 seconds,
            // and blending stops once it passes 1.
            transform.rotation = Quaternion.Slerp(transform.rotation, mToRotation, mAdjustTimer/CameraAdjustTime);
            transform.position = Vector3.Slerp(transform.position, mToPosition, mAdjustTimer / CameraAdjustTime);
            if (mAdjustTimer / CameraAdjustTime > 1)
            {
                focusStarted = false;
                mAdjustTimer = 0;    
                Console.Log("Finished turning", false);
            }
            

        }
    }

    public void FocusCamera()
    {
        Console.Log("Focus called");
        mAdjustTimer = 0;
        focusStarted = true;
        // The target is cameraDistance tiles behind the avatar, shifted sideways by
        // HorizontalPositionShift. Facing north at (4,6) with distance 3 and no shift gives (4, 0,
        // 3) before the height is added.
        if (mAvatar.Direction == AbsDirection.NORTH)
        {
            mToPosition = new Vector3(mAvatar.Position.x, 0, mAvatar.Position.z) + Vector3.back * cameraDistance + HorizontalPositionShift * Vector3.right;
            mToRotation = Quaternion.Euler(cameraAngle, 0, mOriginalCameraSetupZ); 
        }
        if (mAvatar.Direction == AbsDirection.EAST)
        {
            mToPosition = new Vector3(mAvatar.Position.x, 0, mAvatar.Position.z) + Vector3.left * cameraDistance + HorizontalPositionShift * Vector3.back;
            mToRotation = Quaternion.Euler(cameraAngle, 90, mOriginalCameraSetupZ);
        }
        if (mAvatar.Direction == AbsDirection.WEST)
        {
            mToPosition = new Vector3(mAvatar.Position.x, 0, mAvatar.Position.z) + Vector3.right * cameraDistance + HorizontalPositionShift * Vector3.forward;
            mToRotation = Quaternion.Euler(cameraAngle, 270, mOriginalCameraSetupZ);
        }
        if (mAvatar.Direction == AbsDirection.SOUTH)
        {
            mToPosition = new Vector3(mAvatar.Position.x, 0, mAvatar.Position.z) + Vector3.forward * cameraDistance + HorizontalPositionShift * Vector3.left;
            mToRotation = Quaternion.Euler(cameraAngle, 180, mOriginalCameraSetupZ);
        }
        // Height is added after the direction cases, so every case gets it.
        mToPosition.y += cameraHeight;
        FixAvatarVisibility();
    }

    public void FocusCameraMap()
    {
		// The first map focus centres on the avatar's block: x 12 gives floor(12/5)*5+2 = 12.
		if (firstSetup) {
			firstSetup = false;			
			Vector3 new_camera_position = new Vector3 (Mathf.Floor (mAvatar.Position.x/5)*5+2, 0, Mathf.Floor (mAvatar.Position.z/5)*5+2);
			lastCameraPosition = new_camera_position;
			mToPosition = new_camera_position;
      mToPosition += new Vector3(0, cameraHeight, 0);
        }

        // Runs after the first-time centring, so a start on a block edge can shift the view at
        // once.
        DetermineBlock();

        focusStarted = true ;

        // The map view always faces yaw 0.
        mToRotation = Quaternion.Euler(cameraAngle, 0, mOriginalCameraSetupZ);
    }
    void DetermineBlock()
    {
		Console.Log ("Avatar position"+(mAvatar.Position.z+1)%5);
        // With the remembered centre at x 2, an avatar at x 4 (4+1 divides by 5) moves the target
        // to x 6. Coming back from a centre at x 6, the same tile moves it to x 2.
        if ((mAvatar.Position.x + 1) % 5 == 0)
        {
			if ((mAvatar.Position.x + 1) > lastCameraPosition.x) {
				mToPosition = lastCameraPosition + new Vector3 (4, 0, 0);
				mToPosition += new Vector3 (0, cameraHeight, 0);
			} else {
				mToPosition = lastCameraPosition - new Vector3 (4, 0, 0);
				mToPosition += new Vector3 (0, cameraHeight, 0);
			}
			// The remembered position is kept on the ground, so the height is added once per shift.
			lastCameraPosition = mToPosition - new Vector3 (0, cameraHeight, 0);
        }
        if ((mAvatar.Position.z + 1) % 5 == 0)
        {
            if ((mAvatar.Position.z + 1) > lastCameraPosition.z)
            {
				mToPosition = lastCameraPosition + new Vector3 (0, 0, 4);
								mToPosition += new Vector3 (0, cameraHeight, 0);

            }
			else
			{
				mToPosition = lastCameraPosition - new Vector3 (0, 0, 4);
				mToPosition += new Vector3(0, cameraHeight, 0);
			}
			lastCameraPosition = mToPosition - new Vector3(0, cameraHeight, 0);
        }
        
    }
    void FixAvatarVisibility()
    {
        // Casts from the target toward a point half a unit above the avatar. A hit on anything
        // with a different name raises the target by visionBlockOffset, 2 units, once per call.
        Ray ray = new Ray(mToPosition, (mAvatar.transform.position + new Vector3(0, 0.5f, 0)) - mToPosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (mAvatar != null && hit.transform.gameObject.name != mAvatar.gameObject.name)
            {
                
                Console.Log("Camera there is something in the way " + hit.transform.gameObject.name, true);
                mToPosition += visionBlockOffset;
                focusStarted = true;
            }
        }
    }
    /// <summary>
    /// Caches the avatar, then uses the map-style focus when allowRotation is true and the
    /// follow-behind focus otherwise.
    /// </summary>
    public void WakeUpCamera(bool allowRotation)
    {
        mAvatar = Singleton<NavigationAvatar>.INSTANCE;
        this.allowRotation = allowRotation;
        if (!allowRotation)
        {
            FocusCamera();
        }
        else
        {
            FocusCameraMap();
        }
    }
}
