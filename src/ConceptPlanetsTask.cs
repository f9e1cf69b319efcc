/*
 * Planets task that differs only by setting its task type to ConceptPlanetsTask.
 */
using UnityEngine;


public class ConceptPlanetsTask : PlanetsTask {
	public ConceptPlanetsTask() : base() {
		this.mTaskType = TaskType.ConceptPlanetsTask;
	}
}
