using UnityEngine;

/// <summary>
/// Holds only position and direction, copied at construction, so later moves of the source avatar
/// are not reflected.
/// </summary>
public class MockUpAvatar : INavigationAvatar {
	#region private fields
	private FieldPosition mPosition;
	private AbsDirection mDirection;
	#endregion

	#region constructors
	/// <summary>
	/// Uses only two essential things of an INavigationAvatar
	/// </summary>
	/// <param name="pAvatar"></param>
	public MockUpAvatar(INavigationAvatar pAvatar) {
		mPosition = pAvatar.Position;
		mDirection = pAvatar.Direction;
	}

	public MockUpAvatar(FieldPosition pPosition, AbsDirection pDirection) {
		mPosition = pPosition;
		mDirection = pDirection;
	}

	#endregion

	#region properties
	/// <summary>
	/// Position is used to calculate distances for PathFinding algorithm
	/// </summary>
	public FieldPosition Position {
		get{ return mPosition; }
		set{
			mPosition = value;
		}
	}

	/// <summary>
	/// Direction is not used to calculate paths
	/// </summary>
	public AbsDirection Direction {
		get{ return mDirection; }
		set{
			mDirection = value; 
		}
	}
	#endregion

}
