/*
 * Runs one round of the planets game: Start picks and loads a layout, replaces its proxies with
 * objects, and queues the instruction. Objects are built through InstantiateObject, with one
 * cached prefab chosen at random, and each gets its script via AttachScript. A wrong answer can
 * replay the solution through audio callbacks; both outcomes end in a delayed notice to the task.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanetsSubtask : ReplacingSubtask {
	/// <summary>
	/// Static, so the bell line plays at most once until another subtask is constructed and sets it
	/// back to true.
	/// </summary>
	public static bool sRepeatBellInstrucion = true;
	public string[] ObjPaths;
	protected int mObjOnPlanetsCnt;
	protected GameObject mObjPrefab;
	protected GameObject[] mSpaceObjects;
	protected int mLoadedObjCnt;

	public PlanetsSubtask() : base() { sRepeatBellInstrucion = true; }

	public virtual bool MRepeatInstrucion { get { return true; } }

	public override void Start() {
		Singleton<PlanetsGame>.INSTANCE.FirstTouchDetector.enabled = true;
		TouchManager.AllowedToTouch = true;
		this.RestartStats();
		// The order matters: PickLayout sets layoutResPath, CreateLayout loads it, and
		// ReplaceProxies searches the new layout for its reference objects.
		this.PickLayout();
		this.CreateLayout();
		this.ReplaceProxies();
		this.Instruction();
	}

	protected virtual void PickLayout() { }

	protected override void CreateLayout() {
		this.AddInfo("layoutPath", this.layoutResPath);
		GameObject layoutPrefab = (GameObject)Resources.Load(this.layoutResPath);
		layoutPrefab = (GameObject)GameObject.Instantiate(layoutPrefab);
		layoutPrefab.transform.parent = this.Proxy.transform;
		this.Layout = layoutPrefab.AddComponent<Layout>();
	}

	public override void Instruction() {
		if (PlanetsSubtask.sRepeatBellInstrucion) {
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Game_RingBell", new List<IAudioObserver>() { MouseMouth.INSTANCE });
			PlanetsSubtask.sRepeatBellInstrucion = false;
		}
	}

	public virtual void AttachScript(GameObject pGO) { }

	public GameObject InstantiateObject() {
		this.mLoadedObjCnt++;
		// The prefab is chosen once and cached, so every object in one subtask uses the same
		// model.
		if (this.mObjPrefab == null) {
			string objPath = this.ObjPaths[Rand.Int(0, this.ObjPaths.Length)];
			this.mObjPrefab = (GameObject)Resources.Load(objPath);
		}
		GameObject result = (GameObject)GameObject.Instantiate(this.mObjPrefab);
		this.AttachScript(result);
		return result;
	}
	public bool IsEnded(int pPlacedOnPlanetsCnt) { return pPlacedOnPlanetsCnt >= this.mLoadedObjCnt; }

	protected virtual void FirstTouch() { Singleton<PlanetsGame>.INSTANCE.FirstTouchDetector.enabled = false; }

	public void IncreaseObjOnPlanetsCnt() { this.mObjOnPlanetsCnt++; }
	public void DecreaseObjOnPlanetsCnt() { this.mObjOnPlanetsCnt--; }
	public bool AreObjectPlaced() {
		int pPlacedOnPlanetsCnt = 0;
		// True only when every object reports IsPlaced; with no objects it returns true, since 0
		// equals the length.
		foreach (GameObject go in this.mSpaceObjects) if (go.GetComponent<PlanetsObject>().IsPlaced) pPlacedOnPlanetsCnt++;
		if (pPlacedOnPlanetsCnt == mSpaceObjects.Length) return true;
		return false;
	}

	public override void InvokeMethod(string pMethodName) {
		base.InvokeMethod(pMethodName);

		switch (pMethodName) {
			case "FirstTouch":
				this.FirstTouch();
				break;
		}
	}

	public override void FinishedCorrectly() {
		this.Finished();

		Singleton<FeedbackManager>.INSTANCE.PositiveFeedback(false);

		this.End();
	}
	public override void FinishedIncorrectly() {
		this.Finished();

		TouchManager.AllowedToTouch = false;
		this.DecreaseSkill();

		Singleton<FeedbackManager>.INSTANCE.NegativeFeedback(false);

		// With solutions shown, End is not called here: this subtask observes the solution clip,
		// ShowSolution runs when it starts, and NotifyOnAudioFinish waits to notify the task when
		// it ends.
		if (Preferences.INSTANCE.showSolution) {
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
			// VO for it should be like this...
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Games_Solution_ItShouldBeLikeThis", new List<IAudioObserver>() {
			MouseMouth.INSTANCE, this
		});

		}
		else
			this.End();


	}

	public override void IncreaseSuccessful() {
		this.mSuccessful++;
		// Skill rises only once successes reach the number of loaded objects.
		if (this.mSuccessful == this.mLoadedObjCnt)
			this.IncreaseSkill();
	}
	public override void IncreaseSkill(string pSubType = "") {
		base.IncreaseSkill();
		// Besides the base skill change, the skill stored under the task type's name also goes up
		// by one.
		UserManager.CurrentUser.ChangeSkillBy(this.Task.TaskType.ToString(), 1);
	}

	public override void NotifyOnAudioPlay(AudioBox pAudioBox) {
		if (pAudioBox.Name == "Games_Solution_ItShouldBeLikeThis") {
			this.ShowSolution(0);
		}
	}

	public override void NotifyOnAudioFinish(AudioBox pAudioBox) {
		if (pAudioBox.Name == "Games_Solution_ItShouldBeLikeThis")
			this.WaitToNotifyTaskOnEnd(2f, 3f, 1f);
	}

	public override void End() {
		base.End();

		TouchManager.AllowedToTouch = false;
		this.WaitToNotifyTaskOnEnd(2f, 3f, 1f);
	}

	public override void Reset() {
		base.Reset();
	}

}
