/*
 * Moves an agent through a list of LocationTransition components. Start gives each one the agent's
 * Animator and AudioSource and activates the first, whose callback sets a target point inside its
 * Location. The agent then turns toward that target, walks to it, finishes the transition and
 * activates the next one. mTimer is shared by the turning and walking steps: -1 means the next
 * RotateToward call starts a fresh turn, and 0 to 1 is the progress of the current turn.
 */
using System;
using UnityEngine;

public class AgentMover : FirstScript
{
    public const bool TestFlag = true;

	public enum State
	{
	    Idle,
		RotateTowardTarget,
		MoveTowardTarget,
	}
	
	public Transform Agent;
    public Animator Animator;
    public AudioSource ASource;
    public LocationTransition[] LocationTransition;
    public LocationTransition LocTrans { get {return LocationTransition[mCurrentLocTrans]; } }

    public bool Loop;

    private LocationTransition mLastLocTrans;
    private int mCurrentLocTrans;
    private Vector3 mTarget;
    private State mState;
    private float mTimer = -1;
    private Quaternion mLastRot;
    private Quaternion mLookTowardRotation;
    private Quaternion mFromRotation;

    private void Start()
    {
        mState = State.Idle;
        mTarget = Agent.position;
        mCurrentLocTrans = 0;
        if(LocationTransition.Length > 0)
        {
            for(int i = 0; i < LocationTransition.Length; ++i)
            {
                LocationTransition[i].Init(Animator, ASource);
            }
            LocTrans.Activate(this.PrepareForTransition);
        }
    }

    private void Update()
    {
        switch(mState)
        {
        case State.RotateTowardTarget:
            RotateTowardTarget();
            break;
        case State.MoveTowardTarget:
            MoveTowardTarget();
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Advances the index and reports whether a next transition exists. With three transitions and
    /// the index at 2, the index becomes 3. Loop then wraps it to 0 and the method returns true;
    /// without Loop it returns false.
    /// </summary>
    public bool MoveNext()
    {
        if(LocationTransition == null || LocationTransition.Length == 0) { return false; }
        ++mCurrentLocTrans;

        if(mCurrentLocTrans >= LocationTransition.Length) 
        { 
            if(Loop)
            {
                mCurrentLocTrans = 0;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    public void PrepareForTransition(LocationTransition pLocTrans)
    {
        mTarget = pLocTrans.Location.AnyPointInside();
        mState = State.RotateTowardTarget;
    }

    public void RotateTowardTarget()
    {
        Agent.rotation = RotateToward(Agent, mTarget, LocTrans.PretransitionRotationSpeed);
        // The turn is complete once RotateToward has reset mTimer to -1, on the frame its progress
        // reaches 1. With a rotation speed of 2, that takes half a second.
        if(mTimer < 0)
        {
            if(mLastLocTrans != null)
            {
                mLastLocTrans.NewTransitionIsComing();
            }
            LocTrans.PutInTransition();
            mState = State.MoveTowardTarget;
        }
    }

    public void MoveTowardTarget()
    {
        float dist = Time.deltaTime * LocTrans.Transition.Speed;
        Agent.position = Vector3.MoveTowards(Agent.position, mTarget, dist);
        // mTimer is -1 after the finished turn, so this starts a new turn from the current
        // rotation. While walking, the agent keeps re-aiming at the target, one turn every 1/speed
        // seconds.
        Agent.rotation = RotateToward(Agent, mTarget, LocTrans.PretransitionRotationSpeed);
        if(MyMath.Approximately(Agent.position, mTarget, dist))
        {            
            mState = State.Idle;
            // A new turn starts from the agent's rotation and faces the next target.
            mTimer = -1;
            LocTrans.TransitionDone();
            mLastLocTrans = LocTrans;
            if(MoveNext())
            {
                LocTrans.Activate(this.PrepareForTransition);
            }
            else
            {
                Console.Log("No more transitions, I will stay here", true);
            }
        }
    }

    /// <summary>
    /// Returns this frame's rotation without applying it. A new turn records the start rotation and
    /// the rotation facing the target. Each call then adds deltaTime times the speed to mTimer and
    /// slerps between the two.
    /// </summary>
    private Quaternion RotateToward(Transform pAgent, Vector3 pTarget, float pSeed)
    {
        Vector3 dir = (pTarget - pAgent.position).normalized;

        if(mTimer < 0)
        {
            mTimer = 0;
            mLookTowardRotation = Quaternion.LookRotation(dir);
            mFromRotation = pAgent.rotation;
        }

        mTimer += Time.deltaTime * pSeed;
        Quaternion rotation = Quaternion.Slerp(mFromRotation, mLookTowardRotation, mTimer);
        if(mTimer >= 1)
        {
            mTimer = -1;
        }
        return rotation;
    }
}
