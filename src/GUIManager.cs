using UnityEngine;

/// <summary>
/// Gui manager.
/// </summary>
public class GUIManager
{
	/// <summary>
	/// The default width of the screen.
	/// </summary>
	public const float DEFAULT_SCREEN_WIDTH = 1280f;
	
	/// <summary>
	/// The default height of the screen.
	/// </summary>
	public const float DEFAULT_SCREEN_HEIGHT = 800f;
	
	/// <summary>
	/// The default size of the font.
	/// </summary>
	public const int DEFAULT_FONT_SIZE = 40;
	
	/// <summary>
	/// Per-axis ratio of the camera's pixel size to the 1280x800 design size; z stays 1. Example: a
	/// 1920x1200 camera gives (1.5, 1.5, 1).
	/// </summary>
	protected static Vector3 sScale; // width, height, 1 point scale
	/// <summary>
	/// Pixel offset of the main camera's viewport from the screen corner, taken from
	/// Camera.main.rect times the screen size.
	/// </summary>
	protected static Vector2 sCameraOrigin; // X and Y offset for some reason
	
	protected static GUIManager instance = null;
	
	/// <summary>
	/// Gets or sets the s scale.
	/// </summary>
	/// <value>
	/// The s scale.
	/// </value>
	public static Vector3 SScale
	{
		get
		{
			return sScale;
		}
		set
		{
			sScale = value;	
		}
	}
	
	/// <summary>
	/// Gets or sets the camera origin.
	/// </summary>
	/// <value>
	/// The camera origin.
	/// </value>
	public static Vector2 CameraOrigin
	{
		get
		{
			return sCameraOrigin;
		}
		
		set
		{
			sCameraOrigin = value;	
		}
	}
	
	/// <summary>
	/// Gets the current camera origin.
	/// </summary>
	/// <value>
	/// The current camera origin.
	/// </value>
	public static Vector2 CurrentCameraOrigin
	{
		get
		{
			return new Vector2(Camera.main.rect.x*Screen.width,Camera.main.rect.y*Screen.height);
		}	
	}
	
	/// <summary>
	/// Scale-only matrix built from sScale, for drawing GUI laid out in 1280x800 design units at
	/// the real camera size.
	/// </summary>
	public Matrix4x4 responsiveMatrix;
	
	/// <summary>
	/// Gets the INSTANCE.
	/// </summary>
	/// <value>
	/// The INSTANCE.
	/// </value>
	public static GUIManager INSTANCE 
	{
		get
		{
			// Created lazily on first access; the constructor reads Camera.main, so it needs a
			// main camera in the scene.
			if (instance == null)
			{
				instance = new GUIManager();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public static void Init()
	{
		if (instance == null)
		{
			instance = new GUIManager();
		}
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="GUIManager"/> class.
	/// </summary>
	public GUIManager()
	{
		// Scale and origin are static and stay zero until a GUIManager is constructed, so the
		// percent helpers that divide by sScale need an instance first.
		RecountMatrix();//<-important line is run in constructor.
	}
    
	/// <summary>
	/// Recounts the matrix.
	/// </summary>
	public void RecountMatrix()
	{
		CameraOrigin = new Vector2(Camera.main.rect.x*Screen.width, Camera.main.rect.y*Screen.height);
		// Uses the camera's pixel size, not the screen size, so letterboxed viewports scale to the
		// visible area.
		sScale.x = Camera.main.pixelWidth/DEFAULT_SCREEN_WIDTH;
		sScale.y = Camera.main.pixelHeight/DEFAULT_SCREEN_HEIGHT;
		sScale.z = 1f;
	    responsiveMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, sScale);
	}
	
	/// <summary>
	/// Widthes the by percent.
	/// </summary>
	/// <returns>
	/// The by percent.
	/// </returns>
	/// <param name='pPercentWidth'>
	/// P percent width.
	/// </param>
	public static float WidthByPercent(float pPercentWidth)
	{
		// Percent to design units. Example: 50 gives 640 on the 1280-wide design.
		return pPercentWidth/100*DEFAULT_SCREEN_WIDTH;
	}
	
	/// <summary>
	/// Percents the width of the by.
	/// </summary>
	/// <returns>
	/// The by width.
	/// </returns>
	/// <param name='pWidth'>
	/// P width.
	/// </param>
	public static float PercentByWidth(float pWidth)
	{
		return pWidth/DEFAULT_SCREEN_WIDTH*100;
	}
	
	/// <summary>
	/// Heights the by percent.
	/// </summary>
	/// <returns>
	/// The by percent.
	/// </returns>
	/// <param name='pPercentHeight'>
	/// P percent height.
	/// </param>
	public static float HeightByPercent(float pPercentHeight)
	{
		return pPercentHeight/100*DEFAULT_SCREEN_HEIGHT;		
	}
	
	/// <summary>
	/// Percents the height of the by.
	/// </summary>
	/// <returns>
	/// The by height.
	/// </returns>
	/// <param name='pHeight'>
	/// P height.
	/// </param>
	public static float PercentByHeight(float pHeight)
	{
		return pHeight/DEFAULT_SCREEN_HEIGHT*100;		
	}
	
	/// <summary>
	/// Widths the scale.
	/// </summary>
	/// <returns>
	/// The scale.
	/// </returns>
	public static float WidthScale(){
		// Uses the full screen width, unlike sScale, which follows the camera's pixel width.
		return Screen.width/DEFAULT_SCREEN_WIDTH;
	}
	
	/// <summary>
	/// Heihts the scale.
	/// </summary>
	/// <returns>
	/// The scale.
	/// </returns>
	public static float HeihtScale(){
		return Screen.height / DEFAULT_SCREEN_HEIGHT;
	}
	
	/// <summary>
	/// Rects the by percent.
	/// </summary>
	/// <returns>
	/// The by percent.
	/// </returns>
	/// <param name='pPercentLeft'>
	/// P percent left.
	/// </param>
	/// <param name='pPercentTop'>
	/// P percent top.
	/// </param>
	/// <param name='pPercentWidth'>
	/// P percent width.
	/// </param>
	/// <param name='pPercentHeight'>
	/// P percent height.
	/// </param>
	public static Rect RectByPercent(float pPercentLeft, float pPercentTop, float pPercentWidth, float pPercentHeight)
	{
		// The camera origin is divided by the scale so the offset is in design units; the result
		// is meant to be drawn under responsiveMatrix.
		return new Rect(pPercentLeft/100*DEFAULT_SCREEN_WIDTH + CameraOrigin.x/sScale.x, 
						pPercentTop/100*DEFAULT_SCREEN_HEIGHT + CameraOrigin.y/sScale.y, 
						pPercentWidth/100*DEFAULT_SCREEN_WIDTH, 
						pPercentHeight/100*DEFAULT_SCREEN_HEIGHT);
	}
	
	/// <summary>
	/// Rects the by percent.
	/// </summary>
	/// <returns>
	/// The by percent.
	/// </returns>
	/// <param name='pPercentLeft'>
	/// P percent left.
	/// </param>
	/// <param name='pPercentTop'>
	/// P percent top.
	/// </param>
	/// <param name='pPercentWidth'>
	/// P percent width.
	/// </param>
		public static Rect SqrByPercent(float pPercentLeft, float pPercentTop, float pPercentWidth)
	{
		// Square whose side is a percent of the design width, used for both width and height, so
		// it stays square on any aspect.
		return new Rect(pPercentLeft/100*DEFAULT_SCREEN_WIDTH + CameraOrigin.x/sScale.x, 
						pPercentTop/100*DEFAULT_SCREEN_HEIGHT + CameraOrigin.y/sScale.y, 
						pPercentWidth/100*DEFAULT_SCREEN_WIDTH, 
						pPercentWidth/100*DEFAULT_SCREEN_WIDTH);
	}
	
	/// <summary>
	/// Rects the by percent.
	/// </summary>
	/// <returns>
	/// The by percent.
	/// </returns>
	/// <param name='pPercentLeft'>
	/// P percent left.
	/// </param>
	/// <param name='pPercentTop'>
	/// P percent top.
	/// </param>
	/// <param name='pPercentWidth'>
	/// P percent width.
	/// </param>
	/// <param name='pPercentHeight'>
	/// P percent height.
	/// </param>
	/// <param name='pIsNested'>
	/// If set to <c>true</c> p is nested.
	/// </param>
	public static Rect RectByPercent(float pPercentLeft, float pPercentTop, float pPercentWidth, float pPercentHeight, bool pIsNested)
	{
		// Nested rects are relative to a parent group, so no camera origin offset is added.
		if (pIsNested)
			return new Rect(pPercentLeft/100*DEFAULT_SCREEN_WIDTH, 
							pPercentTop/100*DEFAULT_SCREEN_HEIGHT, 
							pPercentWidth/100*DEFAULT_SCREEN_WIDTH, 
							pPercentHeight/100*DEFAULT_SCREEN_HEIGHT);
		else
			return RectByPercent(pPercentLeft, pPercentTop, pPercentWidth, pPercentHeight);
	}
}
