/*
 * Builds bridge-related walking commands as named tile blocks: a milestone, a bridge block whose
 * tile notation is the BRIDGE model type name, and a straight or approach block. Upper bounds are
 * tied by name to another block. The two turn variants differ only in the milestone range and in
 * the number given to the bridge block's upper bound.
 */
using UnityEngine;  

public class WalkableCmdSet
{
	/// <summary>
	/// All three blocks lie straight ahead, and caller keys replace the single default key.
	/// </summary>
	public static Command GoAcrossBridge(string[] pRepresentationKeys = null)
	{
		Command aCommand = new Command();
		if(pRepresentationKeys != null)
			aCommand.RepresentationKeys = pRepresentationKeys;
		else
			aCommand.RepresentationKeys = new string[] {"NavigationGame_Command_GoAcrossBridge"};
		
		string aMilestone = "milestone";
		aCommand.Restrictions = new BlockOfTiles[3];
		// Milestone at 2 to 3 straight ahead. The bridge's upper bound refers to it by name and
		// beforeBridge's upper bound refers to the bridge, so each reference names an earlier
		// block.
		aCommand.Restrictions[0] = new BlockOfTiles(aMilestone, new Interval(new IntVar(2, false), new IntVar(3, false)), 
		                                            RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		string aBridge = "bridge";
		aCommand.Restrictions[1] = new BlockOfTiles(aBridge,
			                                            new Interval(new IntVar(1), new IntVar(-1, true, "bridgeUpper", aMilestone)), 
			                                            RelDirection.STRAIGHT, new string[] {ModelType.BRIDGE.ToString()}, 
			                                            true, false, true);
		aCommand.Restrictions[2] = new BlockOfTiles("beforeBridge",
			                                            new Interval(new IntVar(1), new IntVar(-1, true, "beforeBridgeUpper", aBridge)), 
			                                            RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            true, true, true);		
		return aCommand;
	}
	
	/// <summary>
	/// There are no default keys: the array passed in is stored as given, null included.
	/// </summary>
	public static Command AfterBridgeTurn(RelDirection pRelDirection, string[] pRepresentationKeys)
	{
		Command aCommand = new Command();
		aCommand.RepresentationKeys = pRepresentationKeys;
		string aMilestone = "milestone";
		aCommand.Restrictions = new BlockOfTiles[3];
		aCommand.Restrictions[0] = new BlockOfTiles(aMilestone, new Interval(new IntVar(3, false), new IntVar(4, false)), 
		                                            pRelDirection, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		aCommand.Restrictions[1] = new BlockOfTiles("straight",
			                                            new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", aMilestone)), 
			                                            RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            true, true, true);
		string aBridge = "bridge";
		aCommand.Restrictions[2] = new BlockOfTiles(aBridge,
			                                            new Interval(new IntVar(1), new IntVar(-2, true, "bridgeUpper", aMilestone)), 
			                                            RelDirection.STRAIGHT, new string[] {ModelType.BRIDGE.ToString()}, 
			                                            true, false, false);		
		return aCommand;
	}
	
	/// <summary>
	/// Same layout as AfterBridgeTurn, but with the milestone at 1 to 3 instead of 3 to 4.
	/// </summary>
	public static Command ThenBeforeBridgeTurn(RelDirection pRelDirection, string[] pRepresentationKeys)
	{
		Command aCommand = new Command();
		aCommand.RepresentationKeys = pRepresentationKeys;
		string aMilestone = "milestone";
		aCommand.Restrictions = new BlockOfTiles[3];
		aCommand.Restrictions[0] = new BlockOfTiles(aMilestone, new Interval(new IntVar(1, false), new IntVar(3, false)), 
		                                            pRelDirection, NavCmdConsts.FREE_SPACE_NOTATION, true, false, true);
		aCommand.Restrictions[1] = new BlockOfTiles("straight",
			                                            new Interval(new IntVar(1), new IntVar(-1, true, "straightUpper", aMilestone)), 
			                                            RelDirection.STRAIGHT, NavCmdConsts.FREE_SPACE_NOTATION, 
			                                            true, true, true);
		string aBridge = "bridge";
		aCommand.Restrictions[2] = new BlockOfTiles(aBridge,
			                                            new Interval(new IntVar(1), new IntVar(0, true, "bridgeUpper", aMilestone)), 
			                                            RelDirection.STRAIGHT, new string[] {ModelType.BRIDGE.ToString()}, 
			                                            true, false, false);		
		return aCommand;
		
	}
}
