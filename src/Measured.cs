/*
 * Collects the played and successful counts and the accumulated play time, measured with
 * Time.time. Pause and resume split that time into intervals, and only the running intervals are
 * added up. SaveStats packs the counts, time, timestamp and info string into a Stats record and
 * then restarts the counters.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Base class collecting time and success statistics.
/// </summary>
public abstract class Measured
{
	protected int mPlayed;

	protected int mSuccessful;

	/// <summary>
	/// Holds the start of the current running interval in Time.time seconds. StopStats and
	/// PauseStats add the elapsed interval to mAlreadyPlayedTime.
	/// </summary>
	protected float mStartTime;

	protected bool mIsPaused;

	protected float mAlreadyPlayedTime;

	protected DateTime mStopDateTime;

	protected int mCreationTimestamp;

	protected string mInfo;

	protected Measured()
	{
	}

	#region Properties

	[XmlIgnore]
	public int Played {
		get {
			return mPlayed;
		}
		set {
			mPlayed = value;
		}
	}

	[XmlIgnore]
	public int Successful {
		get {
			return mSuccessful;
		}
		set {
			mSuccessful = value;
		}
	}

	[XmlIgnore]
	public float StartTime {
		get {
			return mStartTime;
		}
		set {
			mStartTime = value;
		}
	}

	[XmlIgnore]
	public float AlreadyPlayedTime {
		get {
			return mAlreadyPlayedTime;
		}
		set {
			mAlreadyPlayedTime = value;
		}
	}

	public int CreationTimestamp {
		get {
			return mCreationTimestamp;
		}
	}

	public string Info {
		get {
			return mInfo;
		}
	}

	#endregion

	#region Methods

	// The task classes are plain C#, so these forward to UnityEngine.Object as in a MonoBehaviour.
	protected static UnityEngine.Object Instantiate(UnityEngine.Object pOriginal) { return UnityEngine.Object.Instantiate(pOriginal); }
	protected static void Destroy(UnityEngine.Object pObj) { UnityEngine.Object.Destroy(pObj); }
	protected static void DestroyImmediate(UnityEngine.Object pObj) { UnityEngine.Object.DestroyImmediate(pObj); }

	public virtual void RestartStats()
	{
		mPlayed = 0;
		mSuccessful = 0;
		mAlreadyPlayedTime = 0f;
		mStartTime = Time.time;
	}

	public virtual void StopStats()
	{
		// The start time is reset, so a later stop adds only the time since this one. This method
		// does not change mIsPaused.
		mAlreadyPlayedTime += Time.time - mStartTime;
		mStartTime = Time.time;
		mStopDateTime = DateTime.UtcNow;
	}

	public virtual void PauseStats()
	{
		// The guard stops a second pause from adding the same interval twice.
		if (!mIsPaused) {
			mIsPaused = true;
			mAlreadyPlayedTime += Time.time - mStartTime;
			mStartTime = Time.time;
		}
	}

	public virtual void ResumeStats()
	{
		if (mIsPaused) {
			mIsPaused = false;
			// Only the start time moves, so paused time is never counted. Example: start at 0,
			// pause at 5 (5 s counted), resume at 8, stop at 10, for a total of 7 s.
			mStartTime = Time.time;
		}
	}

	public virtual void Reset()
	{
		RestartStats();
	}

	public virtual void SaveStats(string pDirPath, string pFilename)
	{
		// For example, 3 successes in 4 plays give 0.75. With zero plays, the float division gives
		// NaN or infinity.
		float ratio = (float)mSuccessful / (float)mPlayed;
		Stats stats = new Stats(mCreationTimestamp, mStopDateTime, AlreadyPlayedTime, ratio, mInfo);
		stats.SaveStatsToDevice(pDirPath, pFilename);
		// The counters restart after saving, so the next save covers only new play.
		RestartStats();
	}

	public virtual void IncreasePlayed()
	{
		mPlayed++;
	}

	public virtual void IncreaseSuccessful()
	{
		mSuccessful++;
	}

	public virtual void IncreaseSkill()
	{
	}

	/// <summary>
	/// Appends a name:value pair to the info string, separated by commas.
	/// </summary>
	public virtual void AddInfo(string pInfoName, string pInfoValue)
	{
		// An empty value adds nothing. A comma is added only when mInfo already has text. For
		// example, ("a","1") then ("b","2") gives "a:1,b:2".
		if (pInfoValue != string.Empty) {
			if (mInfo != null && mInfo != string.Empty) {
				mInfo += ",";
			}
			mInfo = mInfo + pInfoName + ":" + pInfoValue;
		}
	}

	#endregion
}
