/*
 * Maps each NavCmdType to a newly built Command. Simple one-step moves come from SimpleCmd, while
 * numbered-street, bridge and orientation-point commands are delegated to other command sets with
 * a fixed direction, model type, representation keys and maximum distance. GetCmd stamps the
 * requested type on the result, and any type without a case falls back to GoStraight while still
 * carrying the requested CmdType.
 */
using UnityEngine;

public class NavCmdSetManager {
	#region public fields
	public const bool ShouldExportCmd = false;
	#endregion

	/// <summary>
	/// Every branch, including default, assigns c before CmdType is set after the switch, so even
	/// the fallback reports the type that was asked for.
	/// </summary>
	public static Command GetCmd(NavCmdType pNavCmdType) {
		Command c = null;
		switch (pNavCmdType) {
		case NavCmdType.GoStraight:
			c = GoStraight();
			break;
		case NavCmdType.TurnAroundAndGo:
			c = TurnAroundAndGo();
			break;
		case NavCmdType.TurnLeft:
			c = TurnLeft();
			break;
		case NavCmdType.TurnRight:
			c = TurnRight();
			break;
		case NavCmdType.FirstStreetRight:
			c = NumberCmdSet.FirstStreet(RelDirection.RIGHT);
			break;
		case NavCmdType.SecondStreetRight:
			c = NumberCmdSet.SecondStreet(RelDirection.RIGHT);
			break;
		case NavCmdType.ThirdStreetRight:
			c = NumberCmdSet.ThirdStreet(RelDirection.RIGHT);
			break;
		case NavCmdType.FirstStreetLeft:
			c = NumberCmdSet.FirstStreet(RelDirection.LEFT);
			break;
		case NavCmdType.SecondStreetLeft:
			c = NumberCmdSet.SecondStreet(RelDirection.LEFT);
			break;
		case NavCmdType.ThirdStreetLeft:
			c = NumberCmdSet.ThirdStreet(RelDirection.LEFT);
			break;
		case NavCmdType.GoAcrossBridge:
			c = WalkableCmdSet.GoAcrossBridge();
			break;
		case NavCmdType.AfterBridgeGoLeft:
			c = WalkableCmdSet.AfterBridgeTurn(RelDirection.LEFT, new string[]{ "NavigationGame_Command_AfterBridgeGoLeft" });
			break;
		case NavCmdType.AfterBridgeGoRight:
			c = WalkableCmdSet.AfterBridgeTurn(RelDirection.RIGHT, new string[]{ "NavigationGame_Command_AfterBridgeGoRight" });
			break;
		case NavCmdType.AfterChurchGoLeft:
			c = CommonOrientationPointCmdSet.AfterOPointGoLeftOrRight(RelDirection.LEFT, ModelType.CHURCH, "NavigationGame_Command_AfterChurchGoLeft");
			break;
		case NavCmdType.AfterChurchGoRight:
			c = CommonOrientationPointCmdSet.AfterOPointGoLeftOrRight(RelDirection.RIGHT, ModelType.CHURCH, "NavigationGame_Command_AfterChurchGoRight");
			break;
		case NavCmdType.AfterFountainGoLeft:
			c = CommonOrientationPointCmdSet.AfterOPointGoLeftOrRight(RelDirection.LEFT, ModelType.FOUNTAIN, "NavigationGame_Command_AfterFountainGoLeft");
			break;
		case NavCmdType.AfterFountainGoRight:
			c = CommonOrientationPointCmdSet.AfterOPointGoLeftOrRight(RelDirection.RIGHT, ModelType.FOUNTAIN, "NavigationGame_Command_AfterFountainGoRight");
			break;
		case NavCmdType.AfterSmokestackGoLeft:
			// The smokestack variants lower the maximum distance from the default 5 to 4, giving a
			// milestone range of 2..4.
			c = CommonOrientationPointCmdSet.AfterOPointGoLeftOrRight(RelDirection.LEFT, ModelType.SMOKESTACK, "NavigationGame_Command_AfterSmokestackGoLeft", 4);
			break;
		case NavCmdType.AfterSmokestackGoRight:
			c = CommonOrientationPointCmdSet.AfterOPointGoLeftOrRight(RelDirection.RIGHT, ModelType.SMOKESTACK, "NavigationGame_Command_AfterSmokestackGoRight", 4);
			break;
		case NavCmdType.AfterPassingBusStopGoLeft:
			// Passing 4 into AfterPassingOPointGoLeftOrRight, whose minimum is 3, leaves a
			// milestone range of 3..4.
			c = CommonOrientationPointCmdSet.AfterPassingOPointGoLeftOrRight(RelDirection.LEFT, ModelType.BUS_STOP, "NavigationGame_Command_AfterPassingBusStopGoLeft", 4);
			break;
		case NavCmdType.AfterPassingBusStopGoRight:
			c = CommonOrientationPointCmdSet.AfterPassingOPointGoLeftOrRight(RelDirection.RIGHT, ModelType.BUS_STOP, "NavigationGame_Command_AfterPassingBusStopGoRight", 4);
			break;
		case NavCmdType.GoStraightAroundChurch:
			// These rely on the default maximum of 5, so the straight milestone lies 2..5 tiles
			// ahead.
			c = CommonOrientationPointCmdSet.GoStraightAroundOPoint(ModelType.CHURCH, "NavigationGame_Command_GoStraightAroundChurch");
			break;
		case NavCmdType.GoStraightAroundFountain:
			c = CommonOrientationPointCmdSet.GoStraightAroundOPoint(ModelType.FOUNTAIN, "NavigationGame_Command_GoStraightAroundFountain");
			break;
		case NavCmdType.GoStraightAroundSmokestack:
			c = CommonOrientationPointCmdSet.GoStraightAroundOPoint(ModelType.SMOKESTACK, "NavigationGame_Command_GoStraightAroundSmokestack");
			break;

		case NavCmdType.ThenGoStraight:
			c = ThenGoStraight();
			break;
		case NavCmdType.ThenLeft:
			c = ThenLeft();
			break;
		case NavCmdType.ThenRight:
			c = ThenRight();
			break;
		case NavCmdType.ThenGoOverTheBridge:
			c = WalkableCmdSet.GoAcrossBridge(new string[]{ "NavigationGame_Command_ThenGoOverTheBridge" });
			break;
		case NavCmdType.ThenBeforeBridgeLeft:
			c = WalkableCmdSet.ThenBeforeBridgeTurn(RelDirection.LEFT, new string[]{ "NavigationGame_Command_ThenBeforeBridgeLeft" });
			break;
		case NavCmdType.ThenBeforeBridgeRight:
			c = WalkableCmdSet.ThenBeforeBridgeTurn(RelDirection.RIGHT, new string[]{ "NavigationGame_Command_ThenBeforeBridgeRight" });
			break;		
		case NavCmdType.ThenGoToFountainAndGoLeft:
			// The explicit 4 equals the default of StraightToOPointThenTurn, so the milestone
			// range stays 2..4.
			c = CommonOrientationPointCmdSet.StraightToOPointThenTurn(RelDirection.LEFT, ModelType.FOUNTAIN, "NavigationGame_Command_ThenGoToFountainAndGoLeft", 4);
			break;
		case NavCmdType.ThenGoToFountainAndGoRight:
			c = CommonOrientationPointCmdSet.StraightToOPointThenTurn(RelDirection.RIGHT, ModelType.FOUNTAIN, "NavigationGame_Command_ThenGoToFountainAndGoRight", 4);
			break;
		case NavCmdType.ThenGoToChimneyAndGoLeft:
			c = CommonOrientationPointCmdSet.StraightToOPointThenTurn(RelDirection.LEFT, ModelType.SMOKESTACK, "NavigationGame_Command_ThenGoToChimneyAndGoLeft", 4);
			break;
		case NavCmdType.ThenGoToChimneyAndGoRight:
			c = CommonOrientationPointCmdSet.StraightToOPointThenTurn(RelDirection.RIGHT, ModelType.SMOKESTACK, "NavigationGame_Command_ThenGoToChimneyAndGoRight",4 );
			break;
		case NavCmdType.ThenGoToChurchAndTurnLeft:
			c = CommonOrientationPointCmdSet.StraightToOPointThenTurn(RelDirection.LEFT, ModelType.CHURCH, "NavigationGame_Command_ThenGoToChurchAndTurnLeft",4);
			break;
		case NavCmdType.ThenGoToChurchAndTurnRight:
			c = CommonOrientationPointCmdSet.StraightToOPointThenTurn(RelDirection.RIGHT, ModelType.CHURCH, "NavigationGame_Command_ThenGoToChurchAndTurnRight",4);
			break;
		case NavCmdType.ThenGoToTheStreetOppositeTheBusStop_L:
			// The left and right variants share one representation key; only the side where the
			// bus stop is expected differs, and the milestone turns the other way.
			c = CommonOrientationPointCmdSet.ThenGoToTheStreetOppositeOPoint(RelDirection.LEFT, ModelType.BUS_STOP, "NavigationGame_Command_ThenGoToTheStreetOppositeTheBusStop", 4);
			break;
		case NavCmdType.ThenGoToTheStreetOppositeTheBusStop_R:
			c = CommonOrientationPointCmdSet.ThenGoToTheStreetOppositeOPoint(RelDirection.RIGHT, ModelType.BUS_STOP, "NavigationGame_Command_ThenGoToTheStreetOppositeTheBusStop", 4);
			break;
		
		case NavCmdType.ThenTakeFirstStreetLeft:
			// These pass an explicit key array and 4 as the last argument to
			// NumberCmdSet.FirstStreet, unlike the earlier FirstStreet cases, which pass only a
			// direction.
			c = NumberCmdSet.FirstStreet(RelDirection.LEFT, new string[]{ "NavigationGame_Command_ThenTakeFirstStreetLeft" }, 4);
			break;
		case NavCmdType.ThenTakeFirstStreetRight:
			c = NumberCmdSet.FirstStreet(RelDirection.RIGHT, new string[]{ "NavigationGame_Command_ThenTakeFirstStreetRight" }, 4);
			break;
		
		default:
			// Unlisted types produce a plain GoStraight command.
			c = GoStraight();
			break;
		}
		c.CmdType = pNavCmdType;

		return c;
	}

	public static Command ThenGoStraight() {
		Command c = SimpleCmd(RelDirection.STRAIGHT, new string[]{ "NavigationGame_Command_AndThenGoStraight", "NavigationGame_Command_AndContinueForward" });
		// ThenGoStraight is the only builder in this class that fills PrevCmdCannot, listing
		// GoStraight and TurnAroundAndGo.
		c.PrevCmdCannot = new NavCmdType[]{ NavCmdType.GoStraight, NavCmdType.TurnAroundAndGo };
		return c;
	}

	public static Command ThenLeft() {
		return SimpleCmd(RelDirection.LEFT, new string[]{ "NavigationGame_Command_AndThenLeft", "NavigationGame_Command_ThenContinueLeft", "NavigationGame_Command_ThenTurnLeft" });
	}

	public static Command ThenRight() {
		return SimpleCmd(RelDirection.RIGHT, new string[]{ "NavigationGame_Command_AndThenRight", "NavigationGame_Command_ThenContinueRight", "NavigationGame_Command_ThenTurnRight" });
	}

	public static Command GoStraight() {
		return SimpleCmd(RelDirection.STRAIGHT, new string[]{ "NavigationGame_Command_GoStraight", "NavigationGame_Command_NowForward" });
	}

	public static Command TurnAroundAndGo() {
		// Uses BACKWARD with a single key; otherwise it is built like the other one-step moves.
		return SimpleCmd(RelDirection.BACKWARD, new string[]{ "NavigationGame_Command_TurnAroundAndGo" });
	}

	public static Command TurnLeft() {
		return SimpleCmd(RelDirection.LEFT, new string[]{ "NavigationGame_Command_TurnLeft", "NavigationGame_Command_NowLeft" });
	}

	public static Command TurnRight() {
		return SimpleCmd(RelDirection.RIGHT, new string[]{ "NavigationGame_Command_TurnRight", "NavigationGame_Command_NowRight" });
	}

	// Basic Commands - go in relDirection
	public static Command SimpleCmd(RelDirection pRelDirection, string[] pRepresentationKeys) {
		// Builds a single restriction: a milestone block of exactly one tile (interval 1..1) in
		// pRelDirection over the free-space notation. It uses the same flags as the milestone
		// blocks of the orientation-point commands, and every caller supplies its own key array.
		Command cmd1 = new Command();
		cmd1.RepresentationKeys = pRepresentationKeys;

		string milestone = "milestone";
		// Length test
		cmd1.Restrictions = new BlockOfTiles[]{ new BlockOfTiles(milestone, new Interval(new IntVar(1), new IntVar(1)), pRelDirection, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true) };

		return cmd1;
	}
}
