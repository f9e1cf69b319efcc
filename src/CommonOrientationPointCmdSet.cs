/*
 * Builds navigation Commands that describe a route relative to an orientation point, each pairing
 * representation keys with an ordered array of BlockOfTiles restrictions. Every builder starts
 * with a block named milestone, whose length interval runs from a fixed minimum up to
 * pMaxOPointDistance, followed by a straight block and one or more orientation-point or free-space
 * blocks. Those later blocks bound their position with unknown IntVars that carry a small offset
 * and name milestone as DerivedFrom. When a Solution assigns milestone a value N, IntVar.SetValue
 * adds N to that offset, which pins each block to a tile such as N-1, N or N+1. The ModelType
 * overloads wrap a single type name and key into one-element arrays and delegate to the array
 * forms.
 */
using UnityEngine;

public class CommonOrientationPointCmdSet {
	#region constructors
	public CommonOrientationPointCmdSet() {}
	#endregion

	/// <summary>
	/// Single-type form: pOPointType.ToString() becomes the only seeked orientation point name and
	/// pRepresentationKey the only key, with a default maximum distance of 5.
	/// </summary>
	public static Command AfterOPointGoLeftOrRight(RelDirection pWhereToTurn, ModelType pOPointType, string pRepresentationKey, int pMaxOPointDistance = 5) {
		return AfterOPointGoLeftOrRight(pWhereToTurn, new string[]{ pOPointType.ToString() }, new string[]{ pRepresentationKey }, pMaxOPointDistance);
	}

	public static Command AfterOPointGoLeftOrRight(RelDirection pWhereToTurn, string[] pSeekedOrientationPoints, string[] pRepresentationKeys, int pMaxOPointDistance = 5) {
		Command after = new Command();
		after.RepresentationKeys = pRepresentationKeys;
		
		string milestone = "milestone";
		after.Restrictions = new BlockOfTiles[3];
		// The milestone block holds the only known bounds; with the default 5 its length lies in
		// 2..5. Every derived bound below refers to it by the string milestone, so this name must
		// match their DerivedFrom argument.
		after.Restrictions[0] = new BlockOfTiles(milestone, new Interval(new IntVar(2), new IntVar(pMaxOPointDistance)), pWhereToTurn, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		
		// The upper bound starts at -1 and is unknown; once milestone resolves to N, SetValue adds
		// N, so the straight stretch spans 1..N-1, e.g. 1..3 for N = 4.
		after.Restrictions[1] = new BlockOfTiles("straight", new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", milestone)), RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, true, true, true);
		
		// Both bounds carry offset -1, so the orientation point is pinned to tile N-1, one before
		// the milestone distance, and is sought in the turning direction.
		after.Restrictions[2] = new BlockOfTiles("oPoint", new Interval(new IntVar(-1, true, "oPointLower", milestone), new IntVar(-1, true, "oPointUpper", milestone)), pWhereToTurn, pSeekedOrientationPoints);
		return after;
	}

	public static Command StraightToOPointThenTurn(RelDirection pWhereToTurn, ModelType pOPointType, string pRepresentationKey, int pMaxOPointDistance = 4) {
		return StraightToOPointThenTurn(pWhereToTurn, new string[]{ pOPointType.ToString() }, new string[]{ pRepresentationKey }, pMaxOPointDistance);
	}

	public static Command StraightToOPointThenTurn(RelDirection pWhereToTurn, string[] pSeekedOrientationPoints, string[] pRepresentationKeys, int pMaxOPointDistance = 4) {
		Command after = new Command();
		after.RepresentationKeys = pRepresentationKeys;
		
		string milestone = "milestone";
		after.Restrictions = new BlockOfTiles[3];
		// Same milestone and straight blocks as AfterOPointGoLeftOrRight, but the default maximum
		// here is 4, giving a milestone range of 2..4.
		after.Restrictions[0] = new BlockOfTiles(milestone, new Interval(new IntVar(2), new IntVar(pMaxOPointDistance)), pWhereToTurn, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		
		after.Restrictions[1] = new BlockOfTiles("straight", new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", milestone)), RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, true, true, true);
		
		// Offset 0 places the orientation point exactly at the milestone distance N, and it is
		// sought straight ahead instead of in the turning direction.
		after.Restrictions[2] = new BlockOfTiles("oPoint", new Interval(new IntVar(0, true, "oPointLower", milestone), new IntVar(0, true, "oPointUpper", milestone)), RelDirection.STRAIGHT, pSeekedOrientationPoints);
		return after;
	}

	public static Command AfterPassingOPointGoLeftOrRight(RelDirection pWhereToTurn, ModelType pOPointType, string pRepresentationKey, int pMaxOPointDistance = 5) {
		return AfterPassingOPointGoLeftOrRight(pWhereToTurn, new string[]{ pOPointType.ToString() }, new string[]{ pRepresentationKey }, pMaxOPointDistance);
	}

	public static Command AfterPassingOPointGoLeftOrRight(RelDirection pWhereToTurn, string[] pSeekedOrientationPoints, string[] pRepresentationKeys, int pMaxOPointDistance = 5) {
		Command after = new Command();
		after.RepresentationKeys = pRepresentationKeys;

		string milestone = "milestone";
		after.Restrictions = new BlockOfTiles[3];
		// The lower bound is 3 rather than 2; the bus stop commands pass 4, giving a milestone
		// range of 3..4.
		after.Restrictions[0] = new BlockOfTiles(milestone, new Interval(new IntVar(3), new IntVar(pMaxOPointDistance)), pWhereToTurn, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		
		after.Restrictions[1] = new BlockOfTiles("straight", new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", milestone)), RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, true, true, true);

		string orientationPoint = "oPoint";
		// One Interval instance is shared by the block and its alternative, so both read the same
		// derived bounds at offset -1, tile N-1.
		Interval oPointInterval = new Interval(new IntVar(-1, true, orientationPoint + "Lower", milestone), new IntVar(-1, true, orientationPoint + "Upper", milestone));
		after.Restrictions[2] = new BlockOfTiles(orientationPoint, oPointInterval, RelDirection.LEFT, pSeekedOrientationPoints);
		// The alternative repeats the search on the right, so the point may lie on either side;
		// pWhereToTurn affects only the milestone block here.
		after.Restrictions[2].SetAlternativeBlock(new BlockOfTiles(orientationPoint, oPointInterval, RelDirection.RIGHT, pSeekedOrientationPoints));
		
		return after;
	}

	public static Command GoStraightAroundOPoint(ModelType pOPointType, string pRepresentationKey, int pMaxOPointDistance = 5) {
		return GoStraightAroundOPoint(new string[]{ pOPointType.ToString() }, new string[]{ pRepresentationKey }, pMaxOPointDistance);
	}

	public static Command GoStraightAroundOPoint(string[] pSeekedOrientationPoints, string[] pRepresentationKeys, int pMaxOPointDistance = 5) {
		Command after = new Command();
		after.RepresentationKeys = pRepresentationKeys;
		
		string milestone = "milestone";
		after.Restrictions = new BlockOfTiles[5];
		// The milestone runs straight ahead, so this command has no turn, and its length lies in
		// 2..pMaxOPointDistance.
		after.Restrictions[0] = new BlockOfTiles(milestone, new Interval(new IntVar(2), new IntVar(pMaxOPointDistance)), RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		
		after.Restrictions[1] = new BlockOfTiles("straight", new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", milestone)), RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, true, true, true);
		
		string noOPointsLeft = "noOPointNeighbourLeft";
		// Offset +1 places this check on tile N+1, just past the orientation point, on the left.
		// It uses the seeked types with three false flags, unlike the free-space blocks.
		after.Restrictions[2] = new BlockOfTiles(noOPointsLeft, new Interval(new IntVar(1, true, noOPointsLeft + "Lower", milestone), new IntVar(1, true, noOPointsLeft + "Upper", milestone)), RelDirection.LEFT, pSeekedOrientationPoints, false, false, false);
		
		string noOPointsRight = "noOPointNeighbourRight";
		after.Restrictions[3] = new BlockOfTiles(noOPointsRight, new Interval(new IntVar(1, true, noOPointsRight + "Lower", milestone), new IntVar(1, true, noOPointsRight + "Upper", milestone)), RelDirection.RIGHT, pSeekedOrientationPoints, false, false, false);
		
		string orientationPoint = "oPoint";
		Interval oPointInterval = new Interval(new IntVar(0, true, orientationPoint + "Lower", milestone), new IntVar(0, true, orientationPoint + "Upper", milestone));
		// The orientation point itself sits at offset 0, tile N, on the left, with a right-side
		// alternative that shares the same Interval.
		after.Restrictions[4] = new BlockOfTiles(orientationPoint, oPointInterval, RelDirection.LEFT, pSeekedOrientationPoints);
		after.Restrictions[4].SetAlternativeBlock(new BlockOfTiles(orientationPoint, oPointInterval, RelDirection.RIGHT, pSeekedOrientationPoints));
		return after;
	}

	public static Command ThenGoToTheStreetOppositeOPoint(RelDirection pRelDirectionTheOPointIs, ModelType pOPointType, string pRepresentationKey, int pMaxOPointDistance = 4) {
		return ThenGoToTheStreetOppositeOPoint(pRelDirectionTheOPointIs, new string[]{ pOPointType.ToString() }, new string[]{ pRepresentationKey }, pMaxOPointDistance);
	}

	public static Command ThenGoToTheStreetOppositeOPoint(RelDirection pRelDirectionTheOPointIs, string[] pSeekedOrientationPoints, string[] pRepresentationKeys, int pMaxOPointDistance = 4) {
		Command cmd = new Command();
		cmd.RepresentationKeys = pRepresentationKeys;
		
		string milestone = "milestone";
		cmd.Restrictions = new BlockOfTiles[6];
		// The milestone turns to the side opposite the orientation point, as computed by
		// Directions.OppositeRelDirection.
		cmd.Restrictions[0] = new BlockOfTiles(milestone, new Interval(new IntVar(2), new IntVar(pMaxOPointDistance)), Directions.OppositeRelDirection(pRelDirectionTheOPointIs), NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		
		cmd.Restrictions[1] = new BlockOfTiles("straight", new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", milestone)), RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, true, true, true);
		
		string noFreeBefore = "noFreeBeforeMilestone";
		// Offset -1 checks tile N-1 on the turning side against the free-space notation, with all
		// three flags false.
		cmd.Restrictions[2] = new BlockOfTiles(noFreeBefore, new Interval(new IntVar(-1, true, noFreeBefore + "Lower", milestone), new IntVar(-1, true, noFreeBefore + "Upper", milestone)), Directions.OppositeRelDirection(pRelDirectionTheOPointIs), NavCmdConsts.FREE_SPACE_NOTATION, false, false, false);

		string orientationPoint = "oPoint";
		Interval oPointInterval = new Interval(new IntVar(0, true, orientationPoint + "Lower", milestone), new IntVar(0, true, orientationPoint + "Upper", milestone));
		// The point itself is at tile N, on its own side pRelDirectionTheOPointIs.
		cmd.Restrictions[3] = new BlockOfTiles(orientationPoint, oPointInterval, pRelDirectionTheOPointIs, pSeekedOrientationPoints);

		string noFreeBeforeO = "noFreeBeforeOPoint";
		// Offset -1 checks tile N-1 on the point's side against the free-space notation.
		cmd.Restrictions[4] = new BlockOfTiles(noFreeBeforeO, new Interval(new IntVar(-1, true, noFreeBeforeO + "Lower", milestone), new IntVar(-1, true, noFreeBeforeO + "Upper", milestone)), pRelDirectionTheOPointIs, NavCmdConsts.FREE_SPACE_NOTATION, false, false, false);

		string noFreeAfterO = "noFreeAfterOPoint";
		// Offset +1 puts this block on tile N+1, just past the point; its bound variables take the
		// noFreeAfterOPoint prefix.
		cmd.Restrictions[5] = new BlockOfTiles(noFreeBeforeO, new Interval(new IntVar(1, true, noFreeAfterO + "Lower", milestone), new IntVar(1, true, noFreeAfterO + "Upper", milestone)), pRelDirectionTheOPointIs, NavCmdConsts.FREE_SPACE_NOTATION, false, false, false);

		return cmd;
	}
}
