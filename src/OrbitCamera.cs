/*
 * Orbits the camera around a target with mouse movement and zooms with the scroll wheel. It keeps
 * the pitch within limits and pulls the camera in front of any geometry between it and the target.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
public class OrbitCamera : FirstScript {

	public Transform target;
	private Rigidbody rigidbody;
	private float x = 0.0f;
    private float y = 0.0f;
	public float distance = 5.0f;
	public float xSpeed = 120.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public float distanceMin = .5f;
	public float distanceMax = 15f;
	public float zoomSpeed = 5f;
	
	void Start () {
	    Vector3 angles = transform.eulerAngles;
	    x = angles.y;
		y = angles.x;
        rigidbody = GetComponent<Rigidbody>();
	
		// Make the rigid body not change rotation
		if (rigidbody != null) {
			rigidbody.freezeRotation = true;
		}
	}

	void LateUpdate () {
		if (target)
        {
			// Horizontal input is also scaled by the distance, so the same mouse motion turns the
			// camera faster when it is farther out.
			x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
     
			y = ClampAngle(y, yMinLimit, yMaxLimit);
	 
			Quaternion rotation = Quaternion.Euler(y, x, 0);		
			distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel")*zoomSpeed, distanceMin, distanceMax);
			
			RaycastHit hit;
			// If geometry lies between target and camera, the distance becomes the hit distance so
			// the camera is pulled in front of the blocker.
			if (Physics.Linecast (target.position, transform.position, out hit))
            {
				distance =  hit.distance;
			}
			
			Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
			// The camera sits distance units behind the target along the rotated view. With no
			// rotation, distance 5 and the target at the origin, it lands at (0,0,-5).
			Vector3 position = rotation * negDistance + target.position;
	 
			transform.rotation = rotation;
			transform.position = position;
        }
	}
	
	/// <summary>
	/// Wraps the angle once by 360 before clamping: -370 becomes -10, which stays inside a range of
	/// -20 to 80.
	/// </summary>
	public static float ClampAngle(float angle,float min,float max) {
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
