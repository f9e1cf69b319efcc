/*
 * Turns scene fog on while this object exists and moves the global fog density toward a target
 * over a set time, easing in and out each frame in Update; the fog colour switches between two
 * inspector values.
 */
using UnityEngine;

public class FogMachine : FirstScript
{
	public Color DayColor, DarkColor;

    bool mChangingDensity;
	float mTimer, mTotalTime, mTargetDensity, mStartDensity;

	void Awake()
	{
		RenderSettings.fog = true;
        Reset();
	}

	// Update is called once per frame
	void Update()
	{
		if (mChangingDensity)
		{
			mTimer += Time.deltaTime;
			// At the end the exact target is set. A zero duration reaches it on the next frame.
			if (mTimer > mTotalTime)
			{
				SetDensity(mTargetDensity);
                Reset();
			}
			else
			{
				// Example: start 0.01, target 0.05 over 2 s; after 1 s the fraction is 0.5 and
				// SmoothStep gives 0.03.
				SetDensity(Mathf.SmoothStep(mStartDensity, mTargetDensity, mTimer / mTotalTime));
			}
		}
	}

    public void Reset()
    {
        mChangingDensity = false;
        mTimer = 0;
        mTotalTime = 0;
    }

    public void ChangeDensityOverTime(float pTargetDensity, float pInTime)
    {
        mStartDensity = RenderSettings.fogDensity;
        mTargetDensity = pTargetDensity;
        mTotalTime = pInTime;
        mChangingDensity = true;
    }

	public void SetDensity(float pDensity)
	{
		RenderSettings.fogDensity = pDensity;
	}

	public void Lighten()
	{
		RenderSettings.fogColor = DayColor;
	}

	public void Darken()
	{
		RenderSettings.fogColor = DarkColor;
	}

    void OnDestroy()
    {
        // RenderSettings are global, so this turns fog off for the whole scene.
        RenderSettings.fog = false;
    }
}
