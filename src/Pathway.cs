/*
 * Holds an ordered route of grid atoms plus a cursor that starts at the first atom added and moves
 * forward through MoveNext. Commands expand into their blocks' atoms, and directions are read from
 * neighbouring atoms, either around the cursor or at the route's end.
 */
using System;
using System.Collections.Generic;

public class Pathway{

	public const bool TestFlag = false;
	private LinkedList<Atom> mWay;
	private LinkedListNode<Atom> mCurrent;

	public LinkedListNode<Atom> Current{ get { return mCurrent; }}
	public LinkedListNode<Atom> First{ get { return mWay.First; }}
	public LinkedListNode<Atom> Last{ get { return mWay.Last; }}
	public int Count{ get { if(mWay != null) return mWay.Count; else return 0; }}


	//konstruktor, teda kreator
	public Pathway(){
		mWay = new LinkedList<Atom>(); 
	}

	public void Add(Atom pAtom){
		if(pAtom != null){
			mWay.AddLast(pAtom);
			// The cursor is set only when the first atom arrives, so later adds leave it where it
			// is.
			if(mWay.Count == 1) mCurrent = mWay.First;
			Console.Log("Adding to path: " + pAtom.position, false);
		}
	}

	public void Add(BlockOfTiles pBlock, PlayField pPlayfield, INavigationAvatar pAvatar){
		List<Atom> restrictionAtoms = new List<Atom>();
		restrictionAtoms = pBlock.GetAtomsOnPath(pPlayfield, pAvatar);
		foreach(Atom one in restrictionAtoms){
			Add(one);
		}
	}

	public void Add(Command pCommand, PlayField pPlayfield, INavigationAvatar pAvatar){
		// Restrictions are walked from the last to the first, so the path holds them in reverse
		// array order.
		if(pCommand.Restrictions != null)
			for(int i=pCommand.Restrictions.Length-1; i >= 0; i--)
				Add(pCommand.Restrictions[i], pPlayfield, pAvatar);
	}


	public bool MoveNext(){
		// Needs at least one added atom, and it returns false once the cursor runs past the last
		// atom.
		mCurrent = mCurrent.Next;
		return mCurrent != null;
	}

	public AbsDirection LastDirection(){
		if(Current.Previous != null){
			return Current.Previous.Value.InWhichAbsDirectionIs(Current.Value);
		}
		// The first atom has no previous one, so the direction toward the next atom is used
		// instead, which needs a second atom.
		return InWhichAbsDirectionIsNext();
	}

	public AbsDirection InWhichAbsDirectionIsNext(){
		return Current.Value.InWhichAbsDirectionIs(Current.Next.Value);
	}

	public MockUpAvatar GetFutureAvatarAtTheEnd(INavigationAvatar pCurrentAvatar){
		MockUpAvatar retVal = new MockUpAvatar(pCurrentAvatar);

		// With zero or one atom, the mock avatar is returned exactly as its constructor built it.
		if(this.mWay.Count > 1){
			Atom before = this.mWay.Last.Previous.Value;
			AbsDirection dir = before.InWhichAbsDirectionIs(this.mWay.Last.Value);

			retVal.Position = this.mWay.Last.Value.position;
			retVal.Direction = dir;
		}

		return retVal;
	}
}
