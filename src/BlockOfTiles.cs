/*
 * Describes one constraint over a straight run of tiles from the avatar. FindPossibleValues scans
 * the offsets in Bounds along Direction and records in FitsCondition each offset whose atom's
 * model type passes CanContainThis. HoldsTrue then judges that list: it needs every offset in the
 * range when AllShouldHold is set, and at least one otherwise. AlternativeBlock links a fallback
 * block that a caller can try when this one fails, and GetAtomsOnPath turns the recorded offsets
 * back into atoms for blocks flagged as path.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class BlockOfTiles
{
    public string Name;
    public bool ShouldContain = true;
    public bool AllShouldHold = true;
    public RelDirection Direction;
    public Interval Bounds;
    /// <summary>
    /// Offsets from the avatar that passed the last scan. The list is replaced on every
    /// FindPossibleValues call, and a caller may narrow it to a single chosen offset.
    /// </summary>
    public List<IntVar> FitsCondition;
    public bool WasChecked;
    public string[] Content;

    /// <summary>
    /// The blocks of tiles that compose a path are considered at the end of the algorithms.
    /// </summary>
    public bool IsPartOfPath;

    private BlockOfTiles mAlternativeBlock;

    public BlockOfTiles()
    {
        FitsCondition = new List<IntVar>();
    }

    /// <summary>
    /// Single-offset form: pNearest becomes both bounds, so exactly one tile is tested.
    /// </summary>
    public BlockOfTiles(string pName, IntVar pNearest, RelDirection pDirection, string[] pContent, bool pShouldContain = true, bool pAllShouldHold = true, bool pIsPartOfPath = false)
        : this(pName, new Interval(pNearest, pNearest), pDirection, pContent, pShouldContain, pAllShouldHold, pIsPartOfPath)
    { 
    }

    public BlockOfTiles(string pName, Interval pBounds, RelDirection pDirection, string[] pContent, bool pShouldContain = true, bool pAllShouldHold = true, bool pIsPartOfPath = false)
        : this()
    {
        Name = pName;
        Bounds = pBounds;
        Direction = pDirection;
        ShouldContain = pShouldContain;
        Content = pContent;
        AllShouldHold = pAllShouldHold;
        IsPartOfPath = pIsPartOfPath;
    }

    public BlockOfTiles AlternativeBlock { get { return mAlternativeBlock; } }
    
    /// <summary>
    /// Content acts as an allow list when ShouldContain is true and as a deny list otherwise. With
    /// Content {"A","B"}, allowing gives true for "A" and false for "C", while denying gives false
    /// for "A" and true for "C". An empty Content returns !ShouldContain.
    /// </summary>
    public bool CanContainThis(string pContent)
    {
        for (int i = 0; i < Content.Length; i++)
        {
            if (ShouldContain)
            {
                if (pContent == Content[i])
                {
                    return true;
                }
                    
            }
            else
            {
                if (pContent == Content[i])
                {
                    return false;
                }
            }
        }
        return !ShouldContain;
    }

    public List<IntVar> FindPossibleValues(INavigationAvatar pAvatar, PlayField pPlayfield)
    {
        // A fresh list is made on each call, so earlier results never carry into this scan.
        FitsCondition = new List<IntVar>();

        if (!Bounds.IsUnknown)
        {
            Atom otherAtom = null;
            // Both bounds are inclusive. Offsets where no atom is returned are skipped rather than
            // counted as failures.
            for (int i = Bounds.LowerBound.Value; i <= Bounds.UpperBound.Value; i++)
            {
                otherAtom = pPlayfield.GetAtomInStraightZone(Direction, i, pAvatar);
                if (otherAtom!=null && CanContainThis(otherAtom.ModelType.ToString()))
                {
                    Console.Log("#" + i + ": atom " + otherAtom.position + " does contain " + otherAtom.ModelType.ToString(), Command.TestFlag);
                    FitsCondition.Add(new IntVar(i));
                }
            }            
        }
        else
        {
            Console.Log(Name + " has unknown bounds", Command.TestFlag);
        }

        // Set even when the bounds are unknown and nothing was scanned.
        WasChecked = true;
        Console.Log(Name + " Bounds.BoundDifference() " + Bounds.BoundDifference(), Command.TestFlag);
        Console.Log(Name + " FitsCondition.Count " + FitsCondition.Count, Command.TestFlag);
        return FitsCondition;
    }

    public bool AllFitsCondition()
    {
        // The range needs BoundDifference()+1 fits, so a difference of 3 requires at least 4
        // fitting offsets.
        return Bounds.BoundDifference() + 1 <= FitsCondition.Count ? true : false;
    }

    public bool HoldsTrue()
    {
        if (AllShouldHold)
        {
            return AllFitsCondition();
        }
        else
        {
            return FitsCondition.Count > 0;
        }
    }

    public override string ToString()
    {
        List<IntVar>.Enumerator it = FitsCondition.GetEnumerator();
        string vars = "(Number of Values " + FitsCondition.Count + ")\n";
        while (it.MoveNext()) vars += "--" + it.Current + "\n";
        return string.Format("BlockOfTiles {0}\n-Direction {1}\n-Interval {2}\n-FitsCondition:{3}", Name, Direction, Bounds, vars);
    }

    /// <summary>
    /// Returns an empty list for blocks not on the path, and otherwise one atom per entry, in
    /// FitsCondition order.
    /// </summary>
    public List<Atom> GetAtomsOnPath(PlayField pPlayfield, INavigationAvatar pAvatar)
    {
        List<Atom> atomList = new List<Atom>();

        if (IsPartOfPath)
        {
            List<IntVar>.Enumerator it = FitsCondition.GetEnumerator();
            while (it.MoveNext())
            {
                IntVar item = it.Current;
                atomList.Add(pPlayfield.GetAtomInStraightZone(Direction, item.Value, pAvatar));                
            }
        }

        return atomList;
    }

    public void SetAlternativeBlock(BlockOfTiles pBlockOfTiles)
    {
        mAlternativeBlock = pBlockOfTiles;
    }
}
