/*
 * Decides whether a navigation instruction applies at the avatar's current place and which tile
 * offsets satisfy it. CanBeUsed first checks the previous command type against the forbidden and
 * required lists. It then runs a backtracking search over Restrictions in order, writing chosen
 * offsets into a Solution that is created with one variable per restriction. When a restriction
 * fails, its chain of alternative blocks can replace it. After a successful search, MilestoneAtom,
 * GetAtomsOnPath and IsItEfficientWay read the chosen offsets back as atoms, and MakeBackup and
 * RollBack snapshot and restore the Solution.
 */
using System;
using System.Collections.Generic;

public class Command
{
    public static bool TestFlag = false;
    /// <summary>
    /// Empty means no key has been picked yet.
    /// </summary>
    private string mLastRepresentationKeyUsed = "";
    public NavCmdType CmdType;
    public NavCmdType[] PrevCmdCannot;
    public NavCmdType[] PrevCmdShould;
    public string[] RepresentationKeys;
    public string LastRepresentationKeyUsed
    {
        get
        {
            // Falling back to AnyRepresentationKey also stores the picked key, so later reads
            // return that same key.
            if (mLastRepresentationKeyUsed == "")
            {
                return AnyRepresentationKey;
            }
            else
            {
                return mLastRepresentationKeyUsed;
            }
        }
    }
    /// <summary>
    /// Each read picks again and overwrites the remembered key. It takes the only key when there is
    /// one, a random one when there are several, and "NoRepresentationKeyFound" when the array is
    /// empty.
    /// </summary>
    public string AnyRepresentationKey
    {
        get
        {
            mLastRepresentationKeyUsed = "NoRepresentationKeyFound";
            if (RepresentationKeys.Length == 1)
            {
                mLastRepresentationKeyUsed = RepresentationKeys[0];
            }
            else if (RepresentationKeys.Length > 1)
            {
                mLastRepresentationKeyUsed = RepresentationKeys[Rand.Int(0, RepresentationKeys.Length)];
            }
            return mLastRepresentationKeyUsed;
        }
    }
    public BlockOfTiles[] Restrictions;
    /// <summary>
    /// The first restriction, or null when Restrictions is null or empty.
    /// </summary>
    public BlockOfTiles Milestone
    {
        get
        {
            if (Restrictions != null && Restrictions.Length > 0)
            {
                return Restrictions[0];
            }
            else
            {
                return null;
            }
        }
    }

    private Solution mSolution;
    private Dictionary<string, IntVar> mSolutionBackup;
    public Solution Solution
    {
        get
        {
            if (mSolution == null)
            {
                InitSolution();
            }

            return mSolution;
        }
    }

    public bool CanBeUsed(INavigationAvatar pAvatar, PlayField pPlayfield, NavCmdType pPrevCmdType=NavCmdType.NONE)
    {
        // When NONE is passed as the previous type, both lists are ignored.
        if (pPrevCmdType!=NavCmdType.NONE)
        {
            //Restricao. Na frase original, destino vem sempre depois de uma direcao.
            if (PrevCmdCannot != null)
            {
                for (int i = 0; i < PrevCmdCannot.Length; i++)
                {
                    if (pPrevCmdType == PrevCmdCannot[i])
                    {
                        return false;
                    }
                }
            }

            // When a required list exists, the previous type must match one of its entries, or the
            // command is rejected before any search.
            if (PrevCmdShould != null)
            {
                bool hasSomethingThatShouldBeBefore = false;
                for (int i = 0; i < PrevCmdShould.Length; i++)
                {
                    if (pPrevCmdType == PrevCmdShould[i])
                    {
                        hasSomethingThatShouldBeBefore = true;
                    }
                }
                if (!hasSomethingThatShouldBeBefore) return false;
            }
            
        }

        if (mSolution == null)
        {
            InitSolution();
        }
        // The search starts at the first restriction, and its result also fills the Solution that
        // MilestoneAtom later reads.
        return AreRestrictionHolding(0, pAvatar, pPlayfield);
    }

    public void InitSolution()
    {
        mSolution = new Solution();
        for (int i = 0; i < Restrictions.Length; i++)
        {            
            mSolution.AddVar(Restrictions[i]);
        }
    }

    /// <summary>
    /// Recursive backtracking, where an index past the end means every restriction has been
    /// satisfied. At the current index it tries the block, then each block in its AlternativeBlock
    /// chain, and returns false only after the chain runs out.
    /// </summary>
    private bool AreRestrictionHolding(int pRestrictionIndex, INavigationAvatar pAvatar, PlayField pPlayfield)
    {
        if (pRestrictionIndex >= Restrictions.Length)
        {
            Console.Log("Ending the recursion", TestFlag);
            return true;
        }

        BlockOfTiles restriction = Restrictions[pRestrictionIndex];

        // O '.Name' de 'restriction' jah eh salvo pelo Solution.
        // Na auxiliar eh um 'ponteiro' de uma cadeiras de blocos
        do
        {
            Console.Log("Restriction Find Values... " + restriction.Name, TestFlag);
            List<IntVar> restrictionValues = restriction.FindPossibleValues(pAvatar, pPlayfield);

            if (restriction.HoldsTrue())
            {
                // ALL SHOULD HOLD
                if (restriction.AllShouldHold)
                {
                    Console.Log(restriction.Name + ": All hold true... ", TestFlag);
                    // Se todas as posições do bloco de restrição retornarem verdadeira.
                    List<IntVar>.Enumerator positionIt = restrictionValues.GetEnumerator();
                    IntVar pos = null;

                    // Every fitting offset is stored, the first under the block name and the rest
                    // under the name with a counter appended. Offsets 2, 3 and 4 of block "X"
                    // become X=2, X1=3 and X2=4.
                    string restrictionName = restriction.Name;
                    int restrictionCount = 0;
                    while (positionIt.MoveNext())
                    {
                        pos = positionIt.Current;
                        mSolution.AssignVar(restrictionName, pos.Value);
                        restrictionCount++;
                        restrictionName = restriction.Name + restrictionCount;
                    }

                    if (AreRestrictionHolding(pRestrictionIndex + 1, pAvatar, pPlayfield))
                    {
                        return true;
                    }
                }
                // ANY SHOULD HOLD
                else
                {
                    // For any value in restrictionValues
                    List<IntVar>.Enumerator valuesIt = restrictionValues.GetEnumerator();
                    IntVar val = null;
                    while (valuesIt.MoveNext())
                    {
                        val = valuesIt.Current;
                        // A snapshot is taken before each try, so a failed branch can be undone
                        // before the next candidate.
                        Dictionary<string, IntVar> solutionBackup = mSolution.Backup();

                        Console.Log("Trying to assing: " + restriction.Name + " = " + val.Value, TestFlag);
                        mSolution.AssignVar(restriction.Name, val.Value);
                        if (AreRestrictionHolding(pRestrictionIndex + 1, pAvatar, pPlayfield))
                        {
                            // On success the block keeps only the chosen offset, which is what
                            // GetAtomsOnPath later turns into an atom.
                            restriction.FitsCondition.Clear();
                            restriction.FitsCondition.Add(val);
                            return true;
                        }
                        mSolution.Restore(solutionBackup);
                    }
                }
            }
            else Console.Log("Restriction " + restriction.Name + " does not hold true", TestFlag);
            restriction = restriction.AlternativeBlock;
        }
        while (restriction != null);

        return false;
    }

    public Atom MilestoneAtom(PlayField pPlayfield, INavigationAvatar pAvatar)
    {
        // Null when the milestone has unknown bounds; otherwise the atom at the offset solved for
        // the milestone's name.
        if (Milestone.Bounds.IsUnknown) return null;
        Console.Log("Milestone " + Milestone, TestFlag);
        return pPlayfield.GetAtomInStraightZone(Milestone.Direction, Solution.GetVar(Milestone.Name).Value, pAvatar);
    }

    /// <summary>
    /// Concatenates, in restriction order, the atoms of every restriction flagged as part of the
    /// path.
    /// </summary>
    public List<Atom> GetAtomsOnPath(PlayField pPlayfield, INavigationAvatar pAvatar)
    {
        List<Atom> atomList = new List<Atom>();
        List<Atom> restrictionAtoms = null;
        for (int i = 0; i < Restrictions.Length;i++)
        {
            restrictionAtoms = Restrictions[i].GetAtomsOnPath(pPlayfield, pAvatar);
            List<Atom>.Enumerator it = restrictionAtoms.GetEnumerator();
            while (it.MoveNext())
            {
                atomList.Add(it.Current);
            }
        }

        return atomList;
    }

    /// <summary>
    /// Compares distances to the finish. With the milestone at distance 5, any path atom at
    /// distance 3 gives false.
    /// </summary>
    public bool IsItEfficientWay(PlayField pPlayfield, INavigationAvatar pAvatar)
    {
        List<Atom> atomList = GetAtomsOnPath(pPlayfield,pAvatar);
        List<Atom>.Enumerator it = atomList.GetEnumerator();
        Atom milestone = MilestoneAtom( pPlayfield, pAvatar);
        while (it.MoveNext())
        {
            //Se existe outra casa com distancia menor à do milestone, entao eu devo ignorar o milestone e seguir por este caminho...
            if (it.Current.DistanceToFinish<milestone.DistanceToFinish)
            {
                return false;
            }
        }

        return true;
    }

    public Dictionary<string, IntVar> MakeBackup()
    {
        // Only the latest snapshot is kept.
        mSolutionBackup = Solution.Backup();
        return mSolutionBackup;
    }

    /// <summary>
    /// Returns false when MakeBackup has never been called. The snapshot is not cleared, so
    /// repeated calls restore the same state.
    /// </summary>
    public bool RollBack()
    {
        if (mSolutionBackup != null)
        {
            Solution.Restore(mSolutionBackup);
            return true;
        }
        else
        {
            return false;
        }
    }
}
