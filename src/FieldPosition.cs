/*
 * Mutable integer grid coordinate on the x–z plane, with value equality, neighbour lookup and
 * in-place arithmetic. Equals and GetHashCode read the mutable fields, so a position changed after
 * being used as a hash key is no longer found under it.
 */
using UnityEngine;
using System;

[Serializable]
public class FieldPosition
{
	public int x, z;

	public FieldPosition(int x, int z)
	{
		this.x = x;
		this.z = z;
	}
	
	public FieldPosition():this(0, 0){}
	
	/// <summary>
	/// The casts truncate toward zero; for example, (2.7, -0.5) becomes [2, 0].
	/// </summary>
	public FieldPosition(float x, float z):this((int)x, (int)z){}
	
	/// <summary>
	/// The vector's y feeds z.
	/// </summary>
	public FieldPosition(Vector2 pVector2):this((int)pVector2.x, (int)pVector2.y){}
	
	public FieldPosition(FieldPosition pPosition):this(pPosition.x, pPosition.z){}

	//-----------------------------------Comparison------------------------------------
	public override bool Equals (object obj)
	{
		if (obj == null) return false;
		if (ReferenceEquals (this, obj)) return true;
		// Requires the exact type, so an instance of a subclass never equals a FieldPosition.
		if (obj.GetType () != typeof(FieldPosition)) return false;
		FieldPosition other = (FieldPosition)obj;
		return this.x == other.x && this.z == other.z;

	}
	public override int GetHashCode ()
	{
		return x.GetHashCode () ^ z.GetHashCode ();
	}
	
	//______________________________Surrounding position_________________________________
	public FieldPosition getSurroundingPosition(AbsDirection direction)
	{
		if(direction == AbsDirection.EAST)
			return new FieldPosition(x + 1,z);
		else if (direction == AbsDirection.NORTH)
			return new FieldPosition(x,z + 1);
		else if (direction == AbsDirection.WEST)
			return new FieldPosition(x - 1, z);
		else if (direction == AbsDirection.SOUTH)
			return new FieldPosition(x, z- 1);
		else if (direction == AbsDirection.NONE)
			return new FieldPosition(x, z);
		
		return null;
	}
	
	//-----------------------------------New methods------------------------------------
	public override string ToString()
	{
		return "[" + x + ", " + z + "]";
	}
	
	public void Set(FieldPosition pOther)
	{
		x = pOther.x;
		z = pOther.z;
	}
	
	public void Multiply(int pMultiplior)
	{
		x *= pMultiplior;
		z *= pMultiplior;
	}
	
	public void AddTogether(FieldPosition pPosition)
	{
		x += pPosition.x;
		z += pPosition.z;
	}
}
