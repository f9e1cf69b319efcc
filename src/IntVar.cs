/*
 * Holds an integer that is either known or an unknown offset, optionally tied by name to another
 * variable through DerivedFrom; a static counter gives each instance an id and a default name.
 */
using UnityEngine;

public class IntVar {
	public static int IntsCnt = 0;
	public const string DEFAULT_NAME = "IntVar";

	#region private fields
	public int Value;
	private bool isUnknown = true;
	public string Name = string.Empty;
	public string DerivedFrom = string.Empty;

	// Auxiliary - not used in comparisons
	private int mId = -1;
	#endregion

	#region properties
	public bool IsUnknown { get { return isUnknown; } set { isUnknown = value; } }
	#endregion

	#region constructors
	public IntVar() {
		CountMeIn();
	}

	/// <summary>
	/// This runs after CountMeIn has already incremented IntsCnt, so the first instance created is
	/// named IntVar1.
	/// </summary>
	public IntVar(int value, bool isUnknown = false)
		: this() {
		this.IsUnknown = isUnknown;
		this.Value = value;
		this.Name = DEFAULT_NAME + IntsCnt;
	}

	public IntVar(int value, bool isUnknown, string name, string derivedFrom = "")
		: this(value, isUnknown) {
		this.Name = name;
		this.DerivedFrom = derivedFrom;
	}

	/// <summary>
	/// Copies Name and DerivedFrom, but the copy gets a fresh id and raises IntsCnt.
	/// </summary>
	public IntVar(IntVar other)
		: this(other.Value, other.IsUnknown, other.Name, other.DerivedFrom) {

	}
	#endregion

	#region other
	/// <summary>
	/// True when both are known, or when both are unknown and derive from the same name; a known
	/// and an unknown variable never match.
	/// </summary>
	public bool Compatible(IntVar other) {
		if (this.IsUnknown && other.IsUnknown) {
			if (this.DerivedFrom == other.DerivedFrom) {
				return true;
			}
		} else if (!this.IsUnknown && !other.IsUnknown) {
			return true;
		}

		return false;
	}

	public bool GreaterThan(IntVar other) {
		return Value > other.Value;
	}

	public bool ValueEquals(IntVar other) {
		return Value == other.Value;
	}

	public bool IsSame(IntVar other) {
		return (this.IsUnknown == other.IsUnknown && this.Value == other.Value && this.Name == other.Name);
	}

	public void CountMeIn() {
		if (mId < 0) {
			mId = IntsCnt;
			IntsCnt++;
		}
	}

	public override string ToString() {
		return string.Format("Name " + Name + ", IsUnknown "+IsUnknown +", Value "+Value);
	}

	public bool IsDerived() {
		return (DerivedFrom != string.Empty && DerivedFrom != null);
	}

	/// <summary>
	/// On an unknown variable the stored value acts as an offset: Value -1 followed by SetValue(4)
	/// yields 3 and marks it known. A known variable is simply overwritten.
	/// </summary>
	public void SetValue(int pValue){
		if (isUnknown) {
			Value += pValue;
			isUnknown = false;
		} else {
			Value = pValue;
		}
	}

	/// <summary>
	/// Sets all except mId
	/// </summary>
	/// <param name="pOther"></param>
	public void SetAll(IntVar pOther){
		Value = pOther.Value;
		Name = pOther.Name;
		IsUnknown = pOther.IsUnknown;
		DerivedFrom = pOther.DerivedFrom;

	}
	#endregion

}
