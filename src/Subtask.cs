/*
 * One step inside a Task. Its pause, resume and finish calls also pause or resume the parent
 * task's stats, so both clocks move together. Content comes from difficulty-specific XML, read
 * first from the data path and then from Resources. On finishing it changes the user's skill,
 * gives feedback and ends or shows the solution. WaitToNotifyTaskOnEnd then schedules the parent's
 * OnSubtaskEnd once audio and solution display are done, and locks touch for that time.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using SmartLocalization;

/// <summary>
/// Class abstracting subtask.
/// </summary>
public class Subtask : MeasuredTask
{
	public const float MINIMAL_WAIT_TIME_ON_END = 2f;

	public const float MINIMAL_WAIT_TIME_TO_SEE_SOLUTION = 3f;

	public const float WAIT_AFTER_SOLUTION = 1f;
	
	/// <summary>
	/// Set by AdjustToSkill from whether any subtasks were loaded. Task.CreateSubtask replaces a
	/// subtask whose flag is false with loaded content.
	/// </summary>
	[XmlAttribute("IsContentSet")]
	public bool IsContentSet = true;

	/// <summary>
	/// Task.AddBasicInfo records this value in the info string under "diffSettingID".
	/// </summary>
	[XmlAttribute("SettingIdentifier")]
	public String SettingIdentifier = "none";
	
	/// <summary>
	/// Type of the subtask.
	/// </summary>
	protected SubtaskType mSubtaskType;

	/// <summary>
	/// Parent task.
	/// </summary>
	protected Task mTask;
	
	public Subtask()
	{

	}
	
	#region Properties
	
	/// <summary>
	/// Sets the type of the subtask.
	/// </summary>
	public SubtaskType SubtaskType {
		get {
			return mSubtaskType;
		} 
		set {
			mSubtaskType = value;
		}
	}
	
	/// <summary>
	/// Sets the parent task.
	/// </summary>
	/// <value>The parent task.</value>
	[XmlIgnore]
	public virtual Task Task {
		get {
			return mTask;
		} 
		set {
			mTask = value;
			// The parent must not be null. Copying its timestamp ties the subtask's stats to the
			// task's run.
			mCreationTimestamp = mTask.CreationTimestamp;
		}
	}
	
	#endregion
	
	#region Methods
	
	/// <summary>
	/// Builds the default setting of the subtask.
	/// </summary>
	public virtual void DefaultSetting()
	{

	}
	
	public virtual float WaitToNotifyTaskOnEnd(float pInvoke = MINIMAL_WAIT_TIME_ON_END, float pSeeSolution = MINIMAL_WAIT_TIME_TO_SEE_SOLUTION, float pAfterSolution = WAIT_AFTER_SOLUTION)
	{
		// The wait is at least as long as the audio still playing.
		float finishAllAudioTime = PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishAllAudio;

		if (pInvoke < finishAllAudioTime) {
			pInvoke = finishAllAudioTime;
		}
		
		// This runs only when solutions are shown and at least one attempt failed. Example: with 1
		// s of audio and the defaults, the wait goes 2 → 3, HideSolution fires at 3, and
		// OnSubtaskEnd fires at 4 with touch locked for 4 s.
		if (Preferences.INSTANCE.showSolution && mSuccessful < mPlayed) {
			if (pInvoke < pSeeSolution) {
				pInvoke = pSeeSolution;
			}
			
			Invoke("HideSolution", pInvoke);
			pInvoke += pAfterSolution;
		}
		
		TouchManager.LockFor(pInvoke);
		// Task.Invoke pauses the task's stats for this delay, and Task.InvokeMethod resumes them
		// when the call arrives.
		mTask.Invoke("OnSubtaskEnd", pInvoke);
		return pInvoke;
	}
	
	public override void Pause () 
	{
		PauseStats();
	}
	
	public override void Resume () 
	{
		ResumeStats();
	}

	public override void End()
	{ 
		// This resumes the task stats that Finished paused.
		Task.ResumeStats();
	}
				
	public override void RepeatInstruction()
	{
		Task.RepeatInstruction();
	}

	public virtual void SaveStats()
	{
		float ratio = (float)mSuccessful / (float)mPlayed;
		Stats stats = new Stats(mCreationTimestamp, mStopDateTime, AlreadyPlayedTime, ratio, mInfo);
		// The stats are keyed by user, game type, task type and subtask type.
		stats.SaveStats(UserManager.CurrentUser.Name, App.CurrentGame.GameType.ToString(), Task.TaskType.ToString(), SubtaskType.ToString());
		RestartStats();
	}
	
	public override void Reset ()
	{		
		RestartStats ();
		// The returned subtask is discarded here; only IsContentSet changes.
		AdjustToSkill();
	}
	
	#region Stats
	
	public override void PauseStats()
	{
		base.PauseStats();
		// The parent's pause guard keeps repeated calls from counting time twice.
		Task.PauseStats();
	}
	
	public override void ResumeStats()
	{
		base.ResumeStats();
		Task.ResumeStats();
	}

	public virtual Subtask AdjustToSkill()
	{			
		ArrayOfSubtasks subtasks = GetArrayOfSubtasksForCurrentSkill();
		IsContentSet = subtasks.Subtasks.Length >= 1;
		return subtasks.Subtask;
	}
	
	public virtual ArrayOfSubtasks GetArrayOfSubtasksForCurrentSkill(string pSubType = "")
	{
		// The path has the form GameType/TaskType/SubtaskType_level. pSubType changes only the key
		// used for the difficulty lookup, not the file name prefix.
		string levelDif = App.CurrentGame.GameType + "/" + App.CurrentGame.Task.TaskType + "/" + SubtaskType + "_" + UserManager.CurrentUser.GetDifficultyLevelString(SubtaskType.ToString() + pSubType);
		
		string path = DataManager.GetPathFor("spatialOrientation/gameSetting/") + levelDif + SETTING_EXTENTION;
		
		ArrayOfSubtasks subtasks = ArrayOfSubtasks.DeserializeThroughText(path);
		// A null result from the data path falls back to the asset "gameSetting/" plus the same
		// name in Resources.
		if (subtasks == null) { 
			TextAsset xmlSettingAsFile = Resources.Load("gameSetting/" + levelDif) as TextAsset;
			subtasks = ArrayOfSubtasks.DeserializeFromText(xmlSettingAsFile.text);
		}
		return subtasks;
	}
	
	/// <summary>
	/// Increments player's skill level in appointed gemu arena by 1.
	/// </summary>
	/// <param name="pSubType">Name of the game arena.</param> 
	public virtual void IncreaseSkill(string pSubType = "")
	{
		UserManager.CurrentUser.ChangeSkillBy(mSubtaskType.ToString() + pSubType, 1);
	}
	
	/// <summary>
	/// Decrements player's skill level in appointed gemu arena by 2.
	/// </summary>
	/// <param name="pSubType">Name of the game arena.</param> 
	public virtual void DecreaseSkill(string pSubType = "")
	{
		// A failure costs 2 while a success gains 1, so one failure undoes two successes.
		UserManager.CurrentUser.ChangeSkillBy(mSubtaskType.ToString() + pSubType, -2);
	}
	
	public virtual void FinishedCorrectly()
	{
		// Finished stops the timer before feedback, so feedback time is not counted.
		Finished();
		IncreaseSkill();
		Singleton<FeedbackManager>.INSTANCE.PositiveFeedback();
		End();
	}
	
	public virtual void FinishedIncorrectly()
	{
		Finished();
		DecreaseSkill();
		Singleton<FeedbackManager>.INSTANCE.NegativeFeedback();
		// With solutions on, PrepareShowSolution is used, which by default just calls End.
		if (Preferences.INSTANCE.showSolution)
			PrepareShowSolution();
		else
			End();
	}

	public virtual void Finished()
	{
		StopStats();
		// The task stays paused until End resumes it.
		Task.PauseStats();
	}
	
	public virtual void PrepareShowSolution()
	{
		End();
	}
	
	public virtual void ShowSolution(int pChosenSolution = 0)
	{

	}

	public virtual void HideSolution(int pChosenSolution = 0) {

	}
	
	public override void InvokeMethod(string pMethodName)
	{
		// These names are extra targets for name-based invoking; others go to the base switch,
		// which logs a warning for unknown names.
		switch(pMethodName) {
		case "ShowSolution": ShowSolution(0);
			break;
		case "HideSolution": HideSolution(0);
			break;
		default: base.InvokeMethod(pMethodName);
			break;
		}
	}	
	
	#endregion	
	
	#endregion
}
