using UnityEngine;

public class NavCmdConsts {
	#region public fields
	/// <summary>
	/// Tiles of type NONE or BRIDGE count as free walkable space in FREE_SPACE_NOTATION.
	/// </summary>
	public const string FREE_SPACE = "NONE";
	public const string BRIDGE = "BRIDGE";


	/// <summary>
	/// Shared mutable static array passed to many blocks; changing it alters every command built
	/// afterwards.
	/// </summary>
	public static string[] FREE_SPACE_NOTATION = new string[2]{ FREE_SPACE, BRIDGE };

	public const bool SHOULD_CONTAIN = true;
	/// <summary>
	/// The path must contain all pieces of type oPointType
	/// </summary>
	public const bool ALL_SHOULD_HOLD = true;
	/// <summary>
	/// Whether least one of oPointType exists in the path
	/// </summary>
	public const bool FIND_AT_LEAST_ONE_PIECE = false;

	/// <summary>
	/// Orientation points are determined by block structure - they are part of the path
	/// </summary>
	public const bool ADD_PART_OF_PATH = true;
	/// <summary>
	/// All must be known, because all of them are tested to be true
	/// </summary>
	public const bool IS_UNKNOWN = true;
	#endregion

}
