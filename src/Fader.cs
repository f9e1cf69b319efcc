/*
 * Fader draws a full-screen black box with a varying alpha. At the start of a scene it fades from
 * black to clear and then disables itself. When App.LoadScene enables it in end mode, it fades to
 * black, fading the audio with it. It then calls App.LoadScene() and switches back to start mode
 * to fade the new scene in.
 */
using UnityEngine;

[AddComponentMenu("Scripts/GUI/Fader")]
public class Fader : PersistentSingleton<Fader> 
{
	public static bool sShouldFade = true;
    
	float fadeSpeed = 2;
	public bool mIsStartOfScene = true;
	private Rect mScreenRect;
	private Color myColor;
	
	private float mAlpha;
	public GUISkin mSkin;
	
	/////////////////////////////////////// MONOBEHAVIOR FUNCTIONS ////////////////////////////////////////
    protected override void Awake()
    {
        SetInstance(this);

        // The flag set by the last App.LoadScene decides whether this scene fades in at all.
        enabled = sShouldFade;
    }
    
    void OnEnable (){
		if (mIsStartOfScene){
			mAlpha = 1;
		}else{
			mAlpha = 0;
		}
	}
	
	void Start(){
		// Oversized and offset so the black box covers the screen edges under the responsive
		// matrix.
		mScreenRect = GUIManager.RectByPercent(-05, -05, 150, 150);
	}
	
	void OnGUI(){
		GUI.depth = -2;
		GUI.skin = mSkin;
		GUI.matrix = GUIManager.INSTANCE.responsiveMatrix;
		
		myColor = GUI.color;
		myColor.a = mAlpha;
		GUI.color = myColor;
		GUI.Box(mScreenRect, "", "black");
		myColor.a = 1;
		GUI.color = myColor;
	}
	
	void Update(){
		if( mIsStartOfScene ){
			StartScene();
		}else{
			EndScene();
		}
	}
	
	/////////////////////////////////////// MY FUNCTIONS //////////////////////////////////////////////////
	void FadeToClear(){
		if( mAlpha <= 0.05f ){
			mAlpha = 0.05f;
		}
		// Dividing by alpha speeds the fade as it clears, and the 0.05 floor bounds the divisor.
		// Example: speed 2, delta 0.016 and alpha 0.5 give a step of 0.064.
		mAlpha = Mathf.Lerp(mAlpha, 0, fadeSpeed * Clock.RealDelta / mAlpha);
	}
	
	void FadeToBlack(){
		if( mAlpha <= 0.05f ){
			mAlpha = 0.05f;
		}
		
		// The same step is applied to every audio source, so the sound fades together with the
		// picture.
		float delta = fadeSpeed * Clock.RealDelta / (1-mAlpha);
		
		PersistentSingleton<AudioManager>.INSTANCE.FadeOutVolume( delta );
		
		mAlpha = Mathf.Lerp(mAlpha, 1, delta);
	}

    void StartScene()
    {
        FadeToClear();
        if (mAlpha <= 0.05)
        {
            mAlpha = 0;
            enabled = false;
            mIsStartOfScene = false;
        }
    }

    public void EndScene()
    {
        FadeToBlack();
        if (mAlpha >= 0.98)
        {
            App.LoadScene();
            // The component stays enabled, so the following frames run StartScene from the
            // near-black alpha and the new scene fades in.
            mIsStartOfScene = true;
        }
    }
}
