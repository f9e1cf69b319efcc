/*
 * NavigationMinimap follows the navigation avatar horizontally while keeping its own height plus a
 * fixed offset. It also places the minimap camera's viewport as a sub-rectangle of the main
 * camera's viewport.
 */
using UnityEngine;

public class NavigationMinimap : Singleton<NavigationMinimap>{
	#region Components
	public Camera MainCamera;
	public Camera MinimapCamera;
	#endregion Components
	#region SubComponents
	public Rect SubViewport;
	public MinimapArrow Arrow;
	#endregion SubComponents
	#region Constants
	public const int MMAP_LAYER_MASK = -11;
	#endregion Constants
	#region Attributes
	public Vector3 CenteringAvatar;
	#endregion Attributes
	#region MonoBheavior Methods
	
	private void Start(){
		RecountViewport();
	}
	
	private void Update(){
		if(NavigationAvatar.INSTANCE != null){
			Vector3 pos = NavigationAvatar.INSTANCE.Trans.position;
			// Only x and z follow the avatar; the height stays the minimap's own.
			pos.y = transform.position.y;
			transform.position = pos + CenteringAvatar;
		}
	}
	#endregion MonoBheavior Methods
	#region Methods
	/// <summary>
	/// SubViewport is relative to the main camera's rect. Example: a main x of 0.1 and width of 0.8
	/// with a sub x of 0.5 and width of 0.25 give x 0.5 and width 0.2. Call it again whenever the
	/// main camera's rect changes.
	/// </summary>
	public void RecountViewport()
	{
		Rect cameraRect = MainCamera.rect;
		Rect subVPort;
		subVPort = new Rect();
		subVPort.width = cameraRect.width * SubViewport.width;
		subVPort.height = cameraRect.height * SubViewport.height;
		subVPort.x = cameraRect.x + SubViewport.x * cameraRect.width;
		subVPort.y = cameraRect.y + SubViewport.y * cameraRect.height;
		
		MinimapCamera.rect = subVPort;
	}
	#endregion Methods
}
