using System.Collections.Generic;

public class Solution {
	#region public fields
	public const bool TestFlag = false;
	#endregion

	#region private fields
	public Dictionary<string, IntVar> AllVars;
	public Dictionary<string, List<IntVar>> Dependencies;
	#endregion

	#region constructors
	public Solution() {
		AllVars = new Dictionary<string, IntVar>();
		Dependencies = new Dictionary<string, List<IntVar>>();
	}
	#endregion

	#region other
	/// <summary>
	/// Creates a copy of all IntVars
	/// </summary>
	/// <returns>A copy of all {IntVar}s</returns>
	public Dictionary<string, IntVar> Backup() {
		// Clones each var so restoring later is not affected by changes made to the live vars in
		// between.
		Dictionary<string, IntVar> backup = new Dictionary<string, IntVar>();
		Dictionary<string, IntVar>.KeyCollection allKeys = AllVars.Keys;
		foreach (string key in allKeys) {
			IntVar clone = new IntVar(AllVars[key]);
			backup.Add(key, clone);
		}

		return backup;
	} // Backup()

	/// <summary>
	/// Adds non-existing or sets IntVars
	/// Does not keep Dependencies dictionary consistent
	/// </summary>
	/// <param name="pBackup">Backup of IntVars</param>
	public void Restore(Dictionary<string, IntVar> pBackup) {
		Dictionary<string, IntVar>.KeyCollection allKeys = pBackup.Keys;
		foreach (string key in allKeys) {
			if (AllVars.ContainsKey(key)) {
				AllVars[key].SetAll(pBackup[key]);
			} else {
				AllVars.Add(key, pBackup[key]);
			}
		}
	} // Restore()

	/// <summary>
	/// Vars are keyed by name; a duplicate name keeps the stored instance and only promotes it to
	/// known when the new one is known, yet the derived handling below and the return value use the
	/// passed instance.
	/// </summary>
	public IntVar AddVar(IntVar pVar) {
		if (AllVars.ContainsKey(pVar.Name)) {
			Console.Log("Solution already contains this var "+pVar.Name);
			if (AllVars[pVar.Name].IsUnknown && !pVar.IsUnknown) {
				AssignVar(pVar.Name, pVar.Value);
			}
		} else {
			AllVars.Add(pVar.Name, pVar);
		}

		// A derived var takes the source's value at once if the source is already known, and is
		// registered so later assignments of the source propagate to it.
		if (pVar.IsDerived()) {
			string key = pVar.DerivedFrom;
			if (AllVars.ContainsKey(key) && !AllVars[key].IsUnknown) {
				AssignVar(pVar.Name, AllVars[key].Value);
			}

			if (!Dependencies.ContainsKey(key)) {
				Dependencies.Add(key, new List<IntVar>());
			}
			Dependencies[key].Add(pVar);
		}

		return pVar;
	}

	public void AddVar(Interval pInterval) {
		AddVar(pInterval.LowerBound);
		AddVar(pInterval.UpperBound);
	}

	/// <summary>
	/// Adds BlockOfTile, its alternative and its Interval to the solution
	/// </summary>
	/// <param name="pTiles">Tiles.</param>
	public void AddVar(BlockOfTiles pTiles) {
		BlockOfTiles currTiles = pTiles;
		do {
			// If we know how many tiles there are, use this number
			if (currTiles.WasChecked && currTiles.FitsCondition.Count > 0) {
				AddVar( new IntVar(currTiles.FitsCondition[0].Value, false, currTiles.Name) );
			} else {
				// We dont know how many there are, but there should be at least one
				AddVar(new IntVar(0, true, currTiles.Name));
			}
			AddVar(currTiles.Bounds);

			currTiles = currTiles.AlternativeBlock;
		} while (currTiles != null);
	}//AddVar()

	/// <summary>
	/// Only unknown vars are assigned; known ones and missing names are ignored, which also stops
	/// propagation cycles once every var in them is known.
	/// </summary>
	public void AssignVar(string pName, int pValue) {
		if (AllVars.ContainsKey(pName)) {
			IntVar var = AllVars[pName];
			if (var.IsUnknown) {
				int old = var.Value;
				var.SetValue(pValue);

				// SetValue() could not have been called with the whole difference!
				if (AllVars.ContainsKey(var.DerivedFrom) && AllVars[var.DerivedFrom].IsUnknown) {
					AssignVar(var.DerivedFrom, pValue - old);
				}

				// Every dependent receives this var's resulting value, not pValue.
				List<IntVar> vars = null;
				if (Dependencies.TryGetValue(var.Name, out vars)  &&  vars != null) {
					if (vars.Count > 0) {
						foreach (IntVar v in vars) {
							AssignVar(v.Name, var.Value);
						}
					}
				}
			}
		}
	}//AssignVar()

	public IntVar GetVar(string pKey) {
		if (AllVars.ContainsKey(pKey)) {
			return AllVars[pKey];
		} else {
			return null;
		}
	}

	public string Print(Dictionary<string, IntVar> pDic = null) {
		if (pDic == null) {
			pDic = AllVars;
		}
		string s = "*** Solution ***\n";
		
		Dictionary<string, IntVar>.KeyCollection keys = pDic.Keys;
		foreach (string key in keys) {
			s += key + ": ";
			if (pDic[key].IsUnknown) {
				s += "Unknown";
			} else {
				s += pDic[key].Value;
			}
			s += "\n";
		}
		return s;
	}
	#endregion

}//class
