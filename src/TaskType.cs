/// <summary>
/// Task kinds; NO_TASK is zero, so an unassigned field reads NO_TASK. Many names parallel
/// SubtaskType, such as ShadowTask and ShadowSubtask.
/// </summary>
public enum TaskType
{
	NO_TASK,
	VoiceNavigationTask,
    VoiceNavigationTaskHowTo,
	MapWalkNavigationTask,
	FingerMapNavigationTask,
	MazeNavigationTask,
	SelectRowTask,
	RotateRowTask,
	MissingTopsTask,
	ShadowTask,
	MemoryPanoramaTask,
	MapNavigationTask,
	ConstructTask,
	MistakeRowTask,
	PreposHooverTask,
    OrderGalleryTask,
    PairCardsTask,
    OppositeCardsTask,
    OrderPlanetsTask,
    ConceptPlanetsTask,
    DiffShelfTask,
    SameShelfTask
}
