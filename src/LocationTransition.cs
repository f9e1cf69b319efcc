/*
 * Holds one Transition and its destination Location, and steps them through states for an agent.
 * Activate registers a callback and polls CheckConditions every SecondsToGo seconds until the
 * conditions and the probability check pass; the callback then fires once. The caller then runs
 * PutInTransition to start the transition animations, TransitionDone to stop them and start the
 * location animations, and NewTransitionIsComing to stop those.
 */
using UnityEngine;

public class LocationTransition : FirstScript
{
    public delegate void OnStateChanged(LocationTransition pLocationTransition);
    public enum State
    {
        Idle,
        Active,
        Preparing,
        InTransition,
        Done,
    }
    public const string NO_ANIM = "no_animation";

    public Transition Transition;

    public Location Location;
    
    private State mState;

    private Animator AgentAnimator;
    private AudioSource AgentAudio;

    public OnStateChanged OnPreparing;

    public float PretransitionRotationSpeed = 1f;

    private void Start()
    {
        mState = State.Idle;
    }

    public void Init(Animator pAgentAnimator, AudioSource pAgentAudio)
    {
        AgentAnimator = pAgentAnimator;
        AgentAudio = pAgentAudio;
    }

    private void Update()
    {
    }

    public void Activate(OnStateChanged pPreparingCallback)
    {
        mState = State.Active;
        // Callbacks are added rather than replaced, and all of them are cleared after they fire
        // once.
        OnPreparing += pPreparingCallback;
        Invoke("CheckConditions", Transition.SecondsToGo);
    }

    public void CheckConditions()
    {
        if(Transition.AreConditionsMet() && Transition.IsItProbable())
        {
            mState = State.Preparing;
            if(OnPreparing != null)
            {
                OnPreparing(this);
                OnPreparing = null;
            }
        }
        // Polling continues only while the state is still Active; a passed check sets Preparing,
        // which ends it.
        if(mState == State.Active)
        {
            Invoke("CheckConditions", Transition.SecondsToGo);
        }
    }

    public void PutInTransition()
    {
        mState = State.InTransition;
        StartCoroutine(Transition.StartAnimations(AgentAnimator, AgentAudio));
    }

    public void TransitionDone()
    {
        mState = State.Done;
        Transition.StopAnimations(AgentAnimator);
        StartCoroutine(Location.StartAnimations(AgentAnimator, AgentAudio));
    }

    public void NewTransitionIsComing()
    {
        Location.StopAnimations(AgentAnimator);
    }
}
