/*
 * Compass headings; NONE is zero, so an unset field reads NONE.
 */
using UnityEngine;

public enum AbsDirection
{
	NONE,
	NORTH,
	WEST,
	SOUTH,
	EAST
}
