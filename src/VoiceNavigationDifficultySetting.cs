/// <summary>
/// Produces VoiceNavigationSubtask through the base loop, one per playfield prefab, and copies the
/// chain length limit, the continue probability and two command pools into each. By default the
/// limit is 1 and the probability is 1. The default pools list twenty-four standalone and sixteen
/// continue command types from NavCmdType. Both pools are passed by reference, so every subtask
/// from one setting shares the same array instances. Changing an element of a pool after generation
/// therefore changes it for all of those subtasks.
/// </summary>
public class VoiceNavigationDifficultySetting : NavigationDifficultySetting //Игра "Команда голосового навигатора"
{
	public int MaxLengthCmdChain = 1;
	public float ContinueCmdProbabilty = 1f;
	public NavCmdType[] StandaloneCmdTypeSet = new NavCmdType[]
	{
		NavCmdType.GoStraight,
		NavCmdType.TurnLeft,
		NavCmdType.TurnRight,
		NavCmdType.TurnAroundAndGo,
		NavCmdType.GoAcrossBridge,
		NavCmdType.GoStraightAroundFountain,
		NavCmdType.GoStraightAroundSmokestack,
		NavCmdType.GoStraightAroundChurch,
		NavCmdType.FirstStreetLeft,
		NavCmdType.FirstStreetRight,
		NavCmdType.SecondStreetLeft,
		NavCmdType.SecondStreetRight,
		NavCmdType.ThirdStreetLeft,
		NavCmdType.ThirdStreetRight,
		NavCmdType.AfterBridgeGoLeft,
		NavCmdType.AfterBridgeGoRight,
		NavCmdType.AfterPassingBusStopGoLeft,
		NavCmdType.AfterPassingBusStopGoRight,
		NavCmdType.AfterFountainGoLeft,
		NavCmdType.AfterFountainGoRight,
		NavCmdType.AfterSmokestackGoLeft,
		NavCmdType.AfterSmokestackGoRight,
		NavCmdType.AfterChurchGoLeft,
		NavCmdType.AfterChurchGoRight
	};
	public NavCmdType[] ContinueCmdTypeSet = new NavCmdType[]
	{
		NavCmdType.ThenGoStraight,
		NavCmdType.ThenLeft,
		NavCmdType.ThenRight,
		NavCmdType.ThenGoOverTheBridge,
		NavCmdType.ThenBeforeBridgeLeft,
		NavCmdType.ThenBeforeBridgeRight,
		NavCmdType.ThenGoToFountainAndGoLeft,
		NavCmdType.ThenGoToFountainAndGoRight,
		NavCmdType.ThenGoToChimneyAndGoLeft,
		NavCmdType.ThenGoToChimneyAndGoRight,
		NavCmdType.ThenGoToChurchAndTurnLeft,
		NavCmdType.ThenGoToChurchAndTurnRight,
		NavCmdType.ThenGoToTheStreetOppositeTheBusStop_L,
		NavCmdType.ThenGoToTheStreetOppositeTheBusStop_R,
		NavCmdType.ThenTakeFirstStreetLeft,
		NavCmdType.ThenTakeFirstStreetRight
	};
	protected override NavigationSubtask GetInitiatedSubtask()
	{
		VoiceNavigationSubtask subtask = new VoiceNavigationSubtask();
		subtask.MaxLengthCmdChain = MaxLengthCmdChain;
		subtask.ContinueCmdProbabilty = ContinueCmdProbabilty;
		subtask.StandaloneCmdTypeSet = StandaloneCmdTypeSet;
		subtask.ContinueCmdTypeSet = ContinueCmdTypeSet;

		return subtask;
	}
}
