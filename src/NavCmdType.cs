/*
 * Navigation commands: plain moves, turns counted by street, turns before or after a landmark such
 * as a bridge, fountain or church, and Then-prefixed follow-ups. NONE is zero, so an unset command
 * reads NONE.
 */
using UnityEngine;

public enum NavCmdType
{
	NONE,
	GoStraight,
	TurnLeft,
	TurnRight,
	TurnAroundAndGo,
	GoAcrossBridge,
	GoStraightAroundFountain,
	GoStraightAroundSmokestack,
	GoStraightAroundChurch,
	FirstStreetLeft,
	FirstStreetRight,
	SecondStreetLeft,
	SecondStreetRight,
	ThirdStreetLeft,
	ThirdStreetRight,
	AfterBridgeGoLeft,
	AfterBridgeGoRight,
    AfterPassingBusStopGoLeft,
    AfterPassingBusStopGoRight,
	AfterFountainGoLeft,
	AfterFountainGoRight,
	AfterSmokestackGoLeft,
	AfterSmokestackGoRight,
	AfterChurchGoLeft,
	AfterChurchGoRight,
	/// <summary>
	/// Members from here on carry the Then prefix, and many mirror earlier moves, such as ThenLeft
	/// beside TurnLeft.
	/// </summary>
	ThenGoStraight,
	ThenLeft,
	ThenRight,
	ThenGoOverTheBridge,
	ThenBeforeBridgeLeft,
	ThenBeforeBridgeRight,
	ThenGoToFountainAndGoLeft,
	ThenGoToFountainAndGoRight,
	ThenGoToChimneyAndGoLeft,
	ThenGoToChimneyAndGoRight,
	ThenGoToChurchAndTurnLeft,
    ThenGoToChurchAndTurnRight,
    ThenGoToTheStreetOppositeTheBusStop_L,
    ThenGoToTheStreetOppositeTheBusStop_R,
    ThenTakeFirstStreetLeft,
    ThenTakeFirstStreetRight
}
