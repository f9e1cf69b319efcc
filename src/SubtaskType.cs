/*
 * Subtask kinds, whose names follow the games in GameType; NO_SUBTASK is zero, the default.
 */
using UnityEngine;

public enum SubtaskType
{
	NO_SUBTASK,
	PhoneSubtask,
	VoiceNavigationSubtask,
    VoiceNavigationSubtaskHowTo,
	MazeNavigationSubtask,
	SelectRowSubtask,
	MissingTopsSubtask,
	ShadowSubtask,
	MemoryPanoramaSubtask,
	RotateSubtask,
	MapNavigationSubtask,
	ConstructSubtask,
	MistakeSubtask,
	PreposHooverSubtask,
    OrderGallerySubtask,
    PairCardsSubtask,
    OppositeCardsSubtask,
    /// <summary>
    /// Eight planet subtasks follow: four ordering kinds, then four concept kinds.
    /// </summary>
    SizeOrderPlanetsSubtask,
    AmountOrderPlanetsSubtask,
    NumberOrderPlanetsSubtask,
    AmountAndNumbersOrderPlanetsSubtask,
    EqualConceptPlanetsSubtask,
    NothingConceptPlanetsSubtask,
    ExtremeConceptPlanetsSubtask,
    MoreLessConceptPlanetsSubtask,
    DiffShelfSubtask,
    SameShelfSubtask
}
