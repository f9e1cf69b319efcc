/*
 * Runs an ordered array of subtasks. Start resets the index and stats and links each subtask back
 * to this task. CreateSubtask builds a child GameObject with a FirstScriptProxy for the current
 * subtask, loading skill-based content when needed. A subtask ends through Invoke("OnSubtaskEnd"),
 * which pauses task stats during the delay; InvokeMethod resumes them and either advances or ends
 * the task. End folds the subtask results into task stats, saves everything, then schedules the
 * game's OnTaskEnd after audio.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Class abstracting task without multiple subtasks.
/// </summary>
[XmlInclude(typeof(MissingTopsTask))]
public class Task : MeasuredTask
{
	/// <summary>
	/// Type of the task.
	/// </summary>
	protected TaskType mTaskType;
	
	/// <summary>
	/// Array of the subtasks.
	/// </summary>
	protected Subtask[] mSubtasks;
	
	/// <summary>
	/// The index of the current subtask.
	/// </summary>
	protected int mIndexOfCurrent;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Task"/> class.
	/// </summary>
	public Task()
	{
		// This timestamp is refreshed again in Start.
		mCreationTimestamp = Clock.TimestampNow();
	}
	
	#region Properties
	
	/// <summary>
	/// Type of the task.
	/// </summary>
	public TaskType TaskType {
		get {
			return mTaskType;
		} 
	}

	/// <summary>
	/// Sets the array of the subtasks.
	/// </summary>
	[XmlArray("Subtasks")]
	[XmlArrayItem("Subtask")]
	[XmlArrayItem("RotateSubtask", typeof(RotateSubtask))]
	[XmlArrayItem("MissingTopsSubtask", typeof(MissingTopsSubtask))]
	[XmlArrayItem("SelectRowSubtask", typeof(SelectRowSubtask))]
	[XmlArrayItem("MistakeRowSubtask", typeof(MistakeRowSubtask))]
	[XmlArrayItem("ExtremeConceptPlanetsSubtask", typeof(ExtremeConceptPlanetsSubtask))]
	[XmlArrayItem("NothingConceptPlanetsSubtask", typeof(NothingConceptPlanetsSubtask))]
	[XmlArrayItem("EqualConceptPlanetsSubtask", typeof(EqualConceptPlanetsSubtask))]
	[XmlArrayItem("MoreLessConceptPlanetsSubtask", typeof(MoreLessConceptPlanetsSubtask))]
	[XmlArrayItem("SizeOrderPlanetsSubtask", typeof(SizeOrderPlanetsSubtask))]
	[XmlArrayItem("AmountOrderPlanetsSubtask", typeof(AmountOrderPlanetsSubtask))]
	[XmlArrayItem("AmountAndNumbersOrderPlanetsSubtask", typeof(AmountAndNumbersOrderPlanetsSubtask))]
	[XmlArrayItem("NumberOrderPlanetsSubtask", typeof(NumberOrderPlanetsSubtask))]
	[XmlArrayItem("OppositeCardsSubtask", typeof(OppositeCardsSubtask))]
	[XmlArrayItem("PairCardsSubtask", typeof(PairCardsSubtask))]
	[XmlArrayItem("SameShelfSubtask", typeof(SameShelfSubtask))]
	[XmlArrayItem("DiffShelfSubtask", typeof(DiffShelfSubtask))]
	[XmlArrayItem("MapNavigationSubtask", typeof(MapNavigationSubtask))]
	[XmlArrayItem("OrderGallerySubtask", typeof(OrderGallerySubtask))]
	[XmlArrayItem("ConstructSubtask", typeof(ConstructSubtask))]
	[XmlArrayItem("PreposHooverSubtask", typeof(PreposHooverSubtask))]
	[XmlArrayItem("ShadowSubtask", typeof(ShadowSubtask))]
	[XmlArrayItem("VoiceNavigationSubtask", typeof(VoiceNavigationSubtask))]
	[XmlArrayItem("VoiceNavigationSubtaskHowTo", typeof(VoiceNavigationSubtaskHowTo))]
	[XmlArrayItem("MazeNavigationSubtask", typeof(MazeNavigationSubtask))]
	[XmlArrayItem("MemoryPanoramaSubtask", typeof(MemoryPanoramaSubtask))]
	public Subtask[] Subtasks {
		get {
			return mSubtasks;
		}
		set {
			mSubtasks = value;
		}
	}
	
	/// <summary>
	/// Gets or sets the subtask at the current index; null when the index is past the end.
	/// </summary>
	public virtual Subtask CurrentSubtask {
		get {
			// An index past the end reads as null.
			if (mSubtasks.Length <= mIndexOfCurrent)
				return null;
			
			return mSubtasks[mIndexOfCurrent];
		}
		set { 
			// A write at an out-of-range index is ignored.
			if (mSubtasks.Length <= mIndexOfCurrent) 
				return;
			
			mSubtasks[mIndexOfCurrent]= value;
		}
	}
	
	#endregion
	
	#region Methods
	
	public virtual void SaveStats()
	{
		float ratio = (float)mSuccessful / (float)mPlayed;
		Stats stats = new Stats(mCreationTimestamp, mStopDateTime, AlreadyPlayedTime, ratio, mInfo);
		stats.SaveStats(UserManager.CurrentUser.Name, App.CurrentGame.GameType.ToString(), TaskType.ToString());
		RestartStats();
	}
	
	public virtual void OnSubtaskEnd()
	{
		// With 4 subtasks at index 3, the check is 3 + 1 >= 4, so the task is finished.
		mFinished = mIndexOfCurrent + 1 >= Subtasks.Length;
		if (mFinished) {
			// StopStats runs before End so the final interval is included in the saved time.
			StopStats();
			End();
		} 
		else { 
			NextSubtask(); 
		}
	}
	
	public override void Start()
	{
		// Touch is locked for half a second while the task starts.
		TouchManager.LockFor(0.5f);
		mCreationTimestamp = Clock.TimestampNow();
		mIndexOfCurrent = 0;
		RestartStats();
		// This loop runs after the timestamp refresh, so each subtask copies the new timestamp
		// through its Task setter.
		foreach(Subtask subtask in Subtasks) {
			subtask.Task = this;
		}
	}
	
	public override void End()
	{		
		PrepareAndSaveStats();
		// The delay is the longer of the remaining audio and 2 s. For example, 3.5 s of audio
		// gives 3.5, and 1 s gives 2.
		float time = PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishAllAudio;
		float minTime = Subtask.MINIMAL_WAIT_TIME_ON_END;
		if (time > minTime) {
			minTime = time;
		}
		App.CurrentGame.This.Invoke("OnTaskEnd", minTime);
	}
	
	/// <summary>
	/// Creates the stats and saves it on device.
	/// </summary>
	public virtual void PrepareAndSaveStats()
	{		
		foreach (Subtask subtask in mSubtasks) {
			IncreasePlayed();
			// A subtask counts as successful only if every attempt succeeded: 2/2 passes, 1/2 does
			// not. A 0/0 gives NaN, which fails the comparison.
			if (((float)(subtask.Successful) / (float)(subtask.Played)) >= 1.0f) {
				IncreaseSuccessful();
			}
		}
		
		// Task stats are saved before each subtask's, and every SaveStats restarts that object's
		// counters.
		SaveStats();
		
		foreach (Subtask subtask in mSubtasks) {
			subtask.SaveStats();
		}		
	}
	
	public override void Invoke(string pMethodName, float pTime)
	{
		// Pausing here keeps the wait before the next subtask out of the task's time. The pause is
		// undone when OnSubtaskEnd arrives.
		if (pMethodName == "OnSubtaskEnd")
			PauseStats();
		
		base.Invoke(pMethodName, pTime);
	}

	public override void InvokeMethod(string pMethodName)
	{
		switch(pMethodName) {
		case "OnSubtaskEnd": ResumeStats();
			OnSubtaskEnd();
			break;
		default: base.InvokeMethod(pMethodName);
			break;
		}
	}
	
	public override void Evaluate()
	{		
		CurrentSubtask.Evaluate();
	}
	
	public virtual void CreateSubtask()
	{
		if (CurrentSubtask != null) {
			if (!CurrentSubtask.IsContentSet) {
				// The loaded subtask is a new object, so it is stored at the current index and
				// needs its Task set again.
				CurrentSubtask = CurrentSubtask.AdjustToSkill();
				CurrentSubtask.Task = this;
			}
			AddBasicInfo(CurrentSubtask);
			ResumeStats();
			GameObject subtask = new GameObject("Subtask" + CurrentSubtask.SubtaskType.ToString());
			FirstScriptProxy proxy = subtask.AddComponent<FirstScriptProxy>();
			// The proxy drives the subtask, and the subtask's Proxy points back to it, so Destroy
			// and Invoke act on this object.
			proxy.Executive = CurrentSubtask;
			proxy.transform.parent = Proxy.transform;
			CurrentSubtask.Proxy = proxy;
		}		
	}

	public virtual void AddBasicInfo(Subtask pSubtask) {
		pSubtask.AddInfo("skill", UserManager.CurrentUser.GetSkill(pSubtask.SubtaskType).ToString());
		pSubtask.AddInfo("diffSettingID", pSubtask.SettingIdentifier);
	}

	public virtual void NextSubtask()
	{
		// The subtask is destroyed before the index moves, because CurrentSubtask reads the index.
		CurrentSubtask.Destroy();
		
		Resources.UnloadUnusedAssets();
		
		mIndexOfCurrent++;
		
		CreateSubtask();
	}
	
	#endregion
}
