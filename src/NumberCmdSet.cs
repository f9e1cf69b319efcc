/*
 * Builds the first, second and third street turn commands. Each command lists named tile blocks: a
 * milestone in the turn direction, a straight run toward it, and turn-direction blocks named for
 * earlier turns and for tiles that are not free. Some bounds are tied by name to another block.
 * Each further street adds one turn block and one not-free block.
 */
using UnityEngine;  

public class NumberCmdSet
{
	/// <summary>
	/// Caller keys replace the defaults. Otherwise LEFT picks the left key, and every other
	/// direction, STRAIGHT and BACKWARD included, picks the right key. The milestone range runs
	/// from 2 up to pMaxDistanceOfMilestone, so 2 to 5 by default.
	/// </summary>
	public static Command FirstStreet(RelDirection pTurnDir, string[] pRepresentationKeys = null, int pMaxDistanceOfMilestone = 5)
	{
		Command aCommand = new Command();
		if(pRepresentationKeys != null)
			aCommand.RepresentationKeys = pRepresentationKeys;
		else
		{
			if(pTurnDir == RelDirection.LEFT)
				aCommand.RepresentationKeys = new string[] {"NavigationGame_Command_FirstStreetLeft"};
			else
				aCommand.RepresentationKeys =  new string[] {"NavigationGame_Command_FirstStreetRight"};
		}
		string aMilestone = "milestone";
		aCommand.Restrictions = new BlockOfTiles[3];
		// The later blocks' upper bounds refer to this block by name, so the names must match;
		// sharing aMilestone keeps them in step.
		aCommand.Restrictions[0] = new BlockOfTiles(aMilestone, new Interval(new IntVar(2, false), new IntVar(pMaxDistanceOfMilestone, false)), 
		                                            pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		// The only block checked straight ahead rather than in the turn direction. Its upper bound
		// is an IntVar built from -1 and a reference to the milestone block.
		aCommand.Restrictions[1] = new BlockOfTiles("straight",
			                                            new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", aMilestone)), 
			                                            RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            true, true, true);
		aCommand.Restrictions[2] = new BlockOfTiles("notFreeBefore",
			                                            new Interval(new IntVar(1), new IntVar(-1, true, "notFreeBeforeUpper", aMilestone)), 
			                                            pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            false, true, false);
		return aCommand;
	}
	
	public static Command SecondStreet(RelDirection pTurnDir)
	{
		Command aCommand = new Command();
		// Any direction other than LEFT picks the right key.
		if(pTurnDir == RelDirection.LEFT)
			aCommand.RepresentationKeys = new string[] {"NavigationGame_Command_SecondStreetLeft"};
		else
			aCommand.RepresentationKeys =  new string[] {"NavigationGame_Command_SecondStreetRight"};
		string aMilestone = "milestone";
		aCommand.Restrictions = new BlockOfTiles[5];
		// Fixed range of 4 to 5, against 2 to 5 for the first street.
		aCommand.Restrictions[0] = new BlockOfTiles(aMilestone, new Interval(new IntVar(4, false), new IntVar(5, false)), pTurnDir, 
		                                          NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		aCommand.Restrictions[1] = new BlockOfTiles("straight",
			                                            new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", aMilestone)), 
			                                            RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            true, true, true);
		string aNotFreeOneBefore = "notFreeOneBefore";
		// Both bounds refer to the milestone, and this block's name anchors the upper bound of
		// firstTurn, which in turn anchors notFreeBeforeFirstTurn. In this chain, each reference
		// names a block created earlier in the array.
		aCommand.Restrictions[2] = new BlockOfTiles(aNotFreeOneBefore,
			                                            new Interval(new IntVar(-1, true, "notFreeOneBeforeLower", aMilestone), 
			            						new IntVar(-1, true, "notFreeOneBeforeUpper", aMilestone)), 
			                                            pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            false, true, false);
		string aFirstTurn = "firstTurn";
		aCommand.Restrictions[3] = new BlockOfTiles(aFirstTurn,
			                                            new Interval(new IntVar(2, false), new IntVar(-1, true, "firstTurnUpper", aNotFreeOneBefore)), 
			                                            pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            true, false, false);
		aCommand.Restrictions[4] = new BlockOfTiles("notFreeBeforeFirstTurn", 
			                                                new Interval(new IntVar(1), new IntVar(-1, true, "notFreeBeforeFirstTurnUpper", aFirstTurn)), 
			                                                pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                                false, true, false);
		return aCommand;
	}
	
	public static Command ThirdStreet(RelDirection pTurnDir)
	{
		Command aCommand = new Command();
		if(pTurnDir == RelDirection.LEFT)
			aCommand.RepresentationKeys =  new string[] {"NavigationGame_Command_ThirdStreetLeft"};
		else
			aCommand.RepresentationKeys =  new string[] {"NavigationGame_Command_ThirdStreetRight"};
		string aMilestone = "milestone";
		aCommand.Restrictions = new BlockOfTiles[7];
		// Every block here except the straight run uses a single fixed IntVar instead of an
		// interval. The milestone sits at 6, and the blocks from 5 down to 1 alternate between
		// not-free and turn blocks, so only the straight run refers to another block.
		aCommand.Restrictions[0] = new BlockOfTiles(aMilestone, new IntVar(6, false), pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, true, true, true);
		aCommand.Restrictions[1] = new BlockOfTiles("straight",
			                                            new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", aMilestone)), 
			                                            RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            true, true, true);
		aCommand.Restrictions[2] = new BlockOfTiles("notFreeOneBefore", new IntVar(5, false), pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, false, true, false);
		aCommand.Restrictions[3] = new BlockOfTiles("secondTurn", new IntVar(4, false), pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, true, false, false);
		aCommand.Restrictions[4] = new BlockOfTiles("notFreeBeforeSecondTurn", new IntVar(3, false), pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, false, true, false);
		aCommand.Restrictions[5] = new BlockOfTiles("firstTurn", new IntVar(2, false), pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, true, false, false);
		aCommand.Restrictions[6] = new BlockOfTiles("notFreeBeforeFirstTurn", new IntVar(1, false), pTurnDir, NavCmdConsts.FREE_SPACE_NOTATION, false, true, false);
		return aCommand;
	}
}
