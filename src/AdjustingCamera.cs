using UnityEngine;

public class AdjustingCamera : FirstScript
{
	void Awake()
	{
		Adjust();
	}
	
	/// <summary>
	/// This letterboxes or pillarboxes the camera to a 1.6 aspect. For 1024x768 the ratio is 0.833,
	/// giving height 0.833 and y 0.083. For 1920x1080 the ratio is 1.111, giving width 0.9 and x
	/// 0.05.
	/// </summary>
	private void Adjust()
	{
		float actualResolution = 1.6f;//The horizontal to vertical res you used to create your app.

		float screenResolution = (float)Screen.width / (float)Screen.height;
		float resolutionRatio = screenResolution / actualResolution;
		
		Camera camera = GetComponent<Camera>();
		
		if (resolutionRatio < 1.0f)    // if actual res wider than screen res...
		{
			Rect cameraRect = camera.rect;
			cameraRect.width = 1.0f;
			cameraRect.height = resolutionRatio;
			cameraRect.x = 0;
			cameraRect.y = (1.0f - resolutionRatio) / 2;
		
			camera.rect = cameraRect;
		}else{
			float aDif = 1 / resolutionRatio;
			Rect cameraRect = camera.rect;
			cameraRect.width = aDif;
			cameraRect.height = 1.0f;
			cameraRect.x = (1.0f - aDif) / 2;
			cameraRect.y = 0; 
		
			camera.rect = cameraRect;
		}
		
		// The GUI matrix must be recomputed after the camera rect changes.
		GUIManager.INSTANCE.RecountMatrix();
	}	
}
