/*
 * Runs a sequence of planets subtasks, moves the camera after each one finishes, and saves stats
 * at the end.
 */
using UnityEngine;

public class PlanetsTask : Task {

	public PlanetsTask() : base() { }

	public override void Start() { 
		base.Start();
		this.CreateSubtask();
	}

	public override void OnSubtaskEnd() {
		// The task counts as finished after its last subtask, e.g. with 3 subtasks at index 2,
		// since 2 + 1 >= 3.
		this.mFinished = this.mIndexOfCurrent + 1 >= this.Subtasks.Length;

		if (this.mFinished) this.StopStats();

		float timeToWait = PersistentSingleton<AudioManager>.INSTANCE.SecondsToFinishAllAudio;
		// The camera waits for queued audio to finish, but at least one second.
		if (timeToWait <= 1)
			timeToWait = 1;


		Singleton<PlanetsCameraAnimator>.INSTANCE.Invoke("StartMove", timeToWait);
	}

	public override void End() {
		// Save Stat
		this.PrepareAndSaveStats();
		// Move camera and change current Task
		Singleton<PlanetsGame>.INSTANCE.OnTaskEnd();
	}

	public override void Destroy() {
		GameObject.DestroyImmediate(this.Proxy.gameObject);
	}

}
