/*
 * Removes itself in Awake unless a task is running whose type is listed; an empty list always
 * removes it.
 */
using UnityEngine;

public class TaskSpecificComponent : FirstScript {

	public TaskType[] JustForTheseTasks;	

	protected void Awake(){
		if (!IsForCurrentTask()) {
			Destroy(this);
		}
	}

	protected bool IsForCurrentTask(){
		if (App.IsSomeTaskOn ()) {
			for (int i = 0; i < JustForTheseTasks.Length; i++) {
				if (JustForTheseTasks [i] == App.CurrentGame.Task.TaskType) {
					return true;
				}
			}
		}

		return false;
	}
}
