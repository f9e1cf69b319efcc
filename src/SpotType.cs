/*
 * Spot positions; InsideOf is zero, so an unset value reads InsideOf.
 */
using UnityEngine;


public enum SpotType
{
	InsideOf,
	Above,
	NextTo,
	Behind,
	Under,
	Between,
	InfrontOf,
    On,
	Bottom,
	BottomLeft,
	BottomRight,
	FirstOnLeft,
	FirstOnRight,
	InTheMiddle,
	Top,
	TopLeft,
	TopRight
}
