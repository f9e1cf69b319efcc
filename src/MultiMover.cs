/*
 * Runs a linked list of SimpleMovers either together or in sequence and raises FinishedEvent once
 * the last has finished. Play resets the cursor to the first mover and subscribes OneFinishedMove
 * to it. Each callback unsubscribes, advances the cursor and subscribes to the next mover, which
 * in OneByOne mode is also started. Movers should be initialised before Play, since
 * SimpleMover.Init clears its FinishedEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiMover : FirstScript {

    public delegate void MultiMoverEvent(MultiMover pMover);
    public event MultiMoverEvent FinishedEvent;
    
    public enum MoveType: int {
        None,
        AllAtOnce,
        OneByOne,
    }
    
    public MoveType currentMoveType = MoveType.None;   
    
    private LinkedList<SimpleMover> mMovers;
    public LinkedList<SimpleMover> Movers {
        get {
            return mMovers;
        }
    }
    
    private LinkedListNode<SimpleMover> mCurrent; 
    
	private void Awake() {
		mMovers = new LinkedList<SimpleMover>();
	}
	
	public void Init() {
        mCurrent = mMovers.First;
    }
    
    /// <summary>
    /// Assignment replaces any handlers already on FinishedEvent rather than adding to them.
    /// </summary>
    public void Init(MultiMoverEvent pFinishedEvent) {
        Init();
        FinishedEvent = pFinishedEvent;
    }
	
	public void Play(MoveType pMoveType) {
        if (mMovers.Count > 0) {
            mCurrent = mMovers.First;
            currentMoveType = pMoveType;
    		switch (currentMoveType) {
    			case MoveType.AllAtOnce:
                    // In AllAtOnce mode only the first mover is watched at first; each finish
                    // hands the watch to the next, passing over movers already finished, so
                    // FinishedEvent fires once all have finished.
                    mCurrent.Value.FinishedEvent += 
                        new SimpleMover.MoverAction(OneFinishedMove);
                    foreach (SimpleMover mover in Movers) {
        				mover.Play();
        			}
        			break;
    			case MoveType.OneByOne:
    			    mCurrent.Value.FinishedEvent += 
    			        new SimpleMover.MoverAction(OneFinishedMove);
    				mCurrent.Value.Play();
    				break;
    			default:
    				break;
    		}
        } else if (FinishedEvent != null) {            
            FinishedEvent(this);
        }
	}
	
	public void Stop() {
		switch (currentMoveType) {
			case MoveType.AllAtOnce:
                foreach (SimpleMover mover in Movers) {
	                mover.Stop();
	            }
	            break;
			case MoveType.OneByOne:
				// Only the cursor's mover runs in this mode, so only it is stopped.
				mCurrent.Value.Stop();
				break;
			default:
				break;
		}	
	}
	
    public void OneFinishedMove(Transform pObjectMoved) {
        // Removing a newly built delegate works because delegates compare equal by target and
        // method.
        mCurrent.Value.FinishedEvent -= new SimpleMover.MoverAction(OneFinishedMove);
        if (mCurrent.Next != null) {
            mCurrent = mCurrent.Next;
            mCurrent.Value.FinishedEvent += 
                new SimpleMover.MoverAction(OneFinishedMove);
            if (currentMoveType == MoveType.OneByOne) {    
	            // Each mover starts from wherever its object ended up, since SimpleMover.Play
	            // reads the position at that moment.
	            mCurrent.Value.Play();
            } else if (mCurrent.Value.MovingFinished) {
                OneFinishedMove(pObjectMoved);
            }
        } else if (FinishedEvent != null) {
            FinishedEvent(this);
        }
    }

}
