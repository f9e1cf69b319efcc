/*
 * Models one grid cell of the play field: stored type and position, plus runtime links to its
 * tile, placed model, search state and path neighbours. Neighbour finds adjacent cells through the
 * owning PlayField, which must be set first, and SetType, SearchNeighbourhoodFor and the direction
 * helpers build on it. DistanceToFinish, Previous and Next are only held here for path algorithms
 * to fill in.
 */
using UnityEngine;
using System;

[Serializable]
public class Atom
{
	public enum State
	{ 
		FRESH, OPEN, CLOSED
	}
	
	public enum Type
	{
		NONE, ISOLATED, BLINDLANE, CORRIDOR, CROSSROADS, CONSTRUCTION
	}
	
	/// <summary>
	/// Placeholder distance for cells no search has reached; int.MaxValue stays above any real step
	/// count.
	/// </summary>
	public const int UNREACHABLE_DIST = int.MaxValue;
	
	//STORED DATA
	public Type type;
	public FieldPosition position;
	
	//VOLATILE DATA
	[NonSerialized] public GameObject tile;
	PlayField mPlayField;
	public GameModel Model;
	[NonSerialized] public Atom.State MyState;
	[NonSerialized] public int DistanceToFinish = UNREACHABLE_DIST;
	protected Atom mPrevious;
	protected Atom mNext;

	public Atom()
	{
	}
	
	public Atom(PlayField pPlayField, FieldPosition pPosition, GameObject pTile)
	{
		mPlayField = pPlayField;
		position = pPosition;
		tile = pTile;
		type = Type.NONE;
		tile.name = position.ToString();
	}
	
	/// <summary>
	/// Leaves mPlayField unset, so the PlayField setter must run before Neighbour is called.
	/// </summary>
	public Atom(FieldPosition pPosition, GameObject pTile)
	{
		position = pPosition;
		tile = pTile;
		type = Type.NONE;
		tile.name = position.ToString();
	}
	
	public ModelType ModelType
	{
		get
		{
			if(Model != null)
				return Model.ModelType;
			return ModelType.NONE;
		}
	}
	
	public PlayField PlayField
	{
		set
		{
			mPlayField = value;
		}
	}
	
	public bool IsDecisionPoint()
	{
		return type == Type.CROSSROADS;
	}
	
	/// <summary>
	/// Adds one step per named direction to a copy of the position. Naming a direction twice moves
	/// only once, and opposites such as NORTH with SOUTH cancel out and give null. NORTH with EAST
	/// from [2, 2] looks up [3, 3].
	/// </summary>
	public Atom Neighbour(AbsDirection pFirstDir, AbsDirection pSecondDir = AbsDirection.NONE)
	{
		if(pFirstDir == AbsDirection.NONE) return null;
		FieldPosition pPos = new FieldPosition(position);
		if(pFirstDir == AbsDirection.NORTH || pSecondDir == AbsDirection.NORTH) pPos.z++;
		if(pFirstDir == AbsDirection.SOUTH || pSecondDir == AbsDirection.SOUTH) pPos.z--;
		if(pFirstDir == AbsDirection.WEST || pSecondDir == AbsDirection.WEST) pPos.x--;
		if(pFirstDir == AbsDirection.EAST || pSecondDir == AbsDirection.EAST) pPos.x++;
		if(pPos.Equals(position)) return null;
		return mPlayField.GetAtom(pPos);
	}
	
	public void SetType()
	{
		if(Model != null)
		{
			type = Type.CONSTRUCTION;
			tile.name += " " + type;
			return;
		}
		
		// Enumerates every AbsDirection value, NONE included; Neighbour returns null for NONE, so
		// it never counts.
		System.Array aDirs = System.Enum.GetValues(typeof(AbsDirection));
		int aFreeNeighbour = 0;
		Atom aNeighbourT;
		
		foreach(AbsDirection pDirRef in aDirs)
		{
			aNeighbourT = Neighbour(pDirRef);
			if(aNeighbourT != null
				&& aNeighbourT.tile.tag == "green")
				aFreeNeighbour++;
		}
		// Three and four free neighbours both count as a crossroads, the only type IsDecisionPoint
		// accepts.
		switch(aFreeNeighbour)
		{
		case 0:
			type = Type.ISOLATED;
			break;
		case 1:
			type = Type.BLINDLANE;
			break;
		case 2:
			type = Type.CORRIDOR;
			break;
		case 3:
			type = Type.CROSSROADS;
			break;
		case 4:
			type = Type.CROSSROADS;
			break;
		}
		tile.name += " " + type;
	}
	
	public Atom SearchNeighbourhoodFor(Type pSearchType)
	{
		Atom aNeighbour= null;
		// Draws from the shared rotation in Directions, so which side is checked first depends on
		// earlier calls. The four draws still cover all four sides before the diagonals are tried.
		for(int i = 0; i < Directions.COUNT; i++)
		{
			aNeighbour = Neighbour(Directions.NextAbsDir());
			if(aNeighbour != null && aNeighbour.type == pSearchType)
				return aNeighbour;
		}
		aNeighbour = Neighbour(AbsDirection.NORTH, AbsDirection.WEST);
		if(aNeighbour != null && aNeighbour.type == pSearchType)
			return aNeighbour;
		aNeighbour = Neighbour(AbsDirection.SOUTH, AbsDirection.WEST);
		if(aNeighbour != null && aNeighbour.type == pSearchType)
			return aNeighbour;
		aNeighbour = Neighbour(AbsDirection.SOUTH, AbsDirection.EAST);
		if(aNeighbour != null && aNeighbour.type == pSearchType)
			return aNeighbour;
		aNeighbour = Neighbour(AbsDirection.NORTH, AbsDirection.EAST);
		if(aNeighbour != null && aNeighbour.type == pSearchType)
			return aNeighbour;
		return null;
	}
	
	public AbsDirection InWhichAbsDirectionIs(Atom pOtherAtom)
	{
		if(pOtherAtom == null)
			return AbsDirection.NONE;
		// The z axis is compared first, so a diagonal cell reports NORTH or SOUTH; an equal
		// position gives NONE.
		if(position.z < pOtherAtom.position.z)
			return AbsDirection.NORTH;
		else if(position.z > pOtherAtom.position.z)
			return AbsDirection.SOUTH;
		else if(position.x > pOtherAtom.position.x)
			return AbsDirection.WEST;
		else if(position.x < pOtherAtom.position.x)
			return AbsDirection.EAST;
		return AbsDirection.NONE;
	}
	
	public RelDirection InWhichRelDirectionIs(Atom pOtherAtom, AbsDirection pOrientedToward)
	{
		// The result depends on the integer order of the AbsDirection values. A negative
		// difference is wrapped by the count of values minus NONE.
		int aIndex = (int)InWhichAbsDirectionIs(pOtherAtom) - (int)pOrientedToward;//eg. west - north
		if(aIndex < 0)
			aIndex += Enum.GetValues(typeof(AbsDirection)).Length - 1;//it take in sum 5 directions because NONE
		switch(aIndex)
		{
		case 0:
			return RelDirection.STRAIGHT;
		case 1:
			return RelDirection.LEFT;
		case 2:
			return RelDirection.BACKWARD;
		case 3:
			return RelDirection.RIGHT;
		}
		return RelDirection.NONE;
	}
	
	//ALGORITHM
	public Atom Previous
	{
		get
		{
			return mPrevious;
		}
		set
		{
			mPrevious = value;
		}
	}
	
	public Atom Next
	{
		get
		{
			return mNext;
		}
		set
		{
			mNext = value;
		}
	}
}
