/*
 * Tag name constants; aliases share values, so FREE_TILE and FLIP_DESK both equal "green".
 */
using UnityEngine;

public abstract class Tags {
	public const string UNTAGGED = "Untagged";
	
	public const string ZERO = "0";
	
	public const string GREEN = "green";
	public const string FREE_TILE = GREEN;
	public const string FLIP_DESK = GREEN;
    public const string STACK_ROW = ZERO;
}
