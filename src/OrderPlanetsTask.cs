/*
 * Task class that only sets its type to the ordering task.
 */
using UnityEngine;

public class OrderPlanetsTask : PlanetsTask {

	public OrderPlanetsTask() {
		mTaskType = TaskType.OrderPlanetsTask;
	}
}
