/*
 * Supplies shared round-robin cursors over the four absolute and the four relative directions,
 * plus lookups for opposite directions. The cursors are static, so every caller of NextAbsDir or
 * NextRelDir advances the same sequence.
 */
using UnityEngine;

public static class Directions
{
	public const int COUNT = 4;
	
	//ABSOLUTE DIRECTIONS
	static int sAbsRoundIndex = 0;
	
	public static int AbsRoundIndex
	{
		get
		{
			return sAbsRoundIndex;
		}
		set
		{
			// Wraps by COUNT; for example, assigning 4 stores 0.
			sAbsRoundIndex = value % COUNT;
		}
	}
	
	/// <summary>
	/// Each entry is a left turn from the one before it, as in the relative array below.
	/// </summary>
	static AbsDirection[] sAbsDirections = new AbsDirection[]{AbsDirection.NORTH, AbsDirection.WEST, AbsDirection.SOUTH, AbsDirection.EAST};
	
	public static AbsDirection[] Absolute
	{
		get
		{
			return sAbsDirections;
		}
	}
	
	public static AbsDirection NextAbsDir()
	{
		// Increments before reading, so from a fresh index of 0 the first call returns WEST and
		// the fourth returns NORTH.
		AbsRoundIndex++;
		return Absolute[AbsRoundIndex];
	}

	//RELATIVE DIRECTIONS
	static int sRelRoundIndex = 0;
	
	public static int RelRoundIndex
	{
		get
		{
			return sRelRoundIndex;
		}
		set
		{
			sRelRoundIndex = value % COUNT;
		}
	}

	static RelDirection[] sRelDirections = new RelDirection[]{RelDirection.STRAIGHT, RelDirection.LEFT, RelDirection.BACKWARD, RelDirection.RIGHT};
	
	public static RelDirection[] Relative
	{
		get
		{
			return sRelDirections;
		}
	}
	
	public static RelDirection NextRelDir()
	{
		RelRoundIndex++;
		return Relative[RelRoundIndex];
	}
	
	//EXTRAS
	public static AbsDirection OppositeAbsDirecion(AbsDirection pDir)
	{
		switch(pDir)
		{
		case AbsDirection.NORTH:
			return AbsDirection.SOUTH;
		case AbsDirection.SOUTH:
			return AbsDirection.NORTH;
		case AbsDirection.EAST:
			return AbsDirection.WEST;
		case AbsDirection.WEST:
			return AbsDirection.EAST;
		}
		// NONE and any value outside the four directions map to NONE.
		return AbsDirection.NONE;
	}
	
	public static RelDirection OppositeRelDirection(RelDirection pDir)
	{
		switch(pDir)
		{
		case RelDirection.LEFT:
			return RelDirection.RIGHT;
		case RelDirection.RIGHT:
			return RelDirection.LEFT;
		case RelDirection.STRAIGHT:
			return RelDirection.BACKWARD;
		case RelDirection.BACKWARD:
			return RelDirection.STRAIGHT;
		}
		return RelDirection.NONE;
	}
}
