/*
 * Map model kinds; NONE is zero, the default for unset values.
 */
using UnityEngine;

public enum ModelType
{
	NONE,
	CHURCH,
	UTILITY,
	HOUSE,
	TWO_FLOOR,
	TREE,
	TRANSPORTATION,
	SMOKESTACK,
	FOUNTAIN,
	BRIDGE,
	RAILWAY,
	WALL,
	WATER,
	GRASS,
	OTHER,
	POSSIBLE_FINISH,
    BUS_STOP
}
