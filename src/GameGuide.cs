/*
 * Shows a guide character when the mouth starts talking and sends it away afterwards. ComeIn is
 * subscribed to MouseMouth.OnTalkingStart. While IsClose is set, a countdown of
 * WaitSecondsToSendAway checks whether the guide may leave each time it runs out. IsClose and
 * IsMoving are not set in this class.
 */
using UnityEngine;

public class GameGuide : Singleton<GameGuide> {

    public const bool TestFlag = false;

    public Animator Anim;
    public AnimationClip ComeInClip;
    public AnimationClip GoAwayClip;

    public float WaitSecondsToSendAway = 4;

    [HideInInspector]
    public bool WaitLong;
    [HideInInspector]
    public bool IsClose;
    [HideInInspector]
    public bool IsMoving;

    private MouseMouth mMouth;

    private float mTimer;

    void Start()
    {
        mMouth = Singleton<MouseMouth>.INSTANCE;
        if(mMouth == null)
        {
            Destroy(gameObject);
        }
        else
        {
            mMouth.OnTalkingStart += ComeIn;
        }
        mTimer = WaitSecondsToSendAway;
    }

    void Update()
    {
        if(IsClose)
        {
            mTimer -= Time.deltaTime;
            // The timer restarts after every check. With the default of 4 seconds, a guide kept
            // close by WaitLong or by ongoing talk is checked again every 4 seconds.
            if(mTimer < 0)
            {
                ShouldGoAway();
            }
        }
    }

    public void ComeIn()
    {
        if(!IsClose)
        {
            Anim.CrossFade(ComeInClip.name, 0.1f);
            mTimer = WaitSecondsToSendAway;
        }
    }

    public void GoAway()
    {
        if(IsClose)
        {
            Anim.CrossFade(GoAwayClip.name, 0.1f);
            mTimer = WaitSecondsToSendAway;
        }
    }

    private void ShouldGoAway()
    {
        if(!WaitLong && !mMouth.IsTalking)
        {
            GoAway();
        }
        mTimer = WaitSecondsToSendAway;
    }

    public void OnTouchBegan()
    {
        Console.Log("OnTouchBegan");
        // A tap while the guide is away and the mouth is silent repeats the current instruction. A
        // tap while the guide is close and talking silences the mouth and sends the guide away.
        if(!IsMoving)
        {
            if(!IsClose && App.CurrentGame != null && !mMouth.IsTalking)
            {
                if(App.CurrentGame.Task != null && App.CurrentGame.Task.CurrentSubtask != null)
                {
                    App.CurrentGame.Task.CurrentSubtask.RepeatInstruction();
                }
            }
            else if(IsClose && mMouth.IsTalking)
            {
                mMouth.ShutUp();
                GoAway();
            }
        }
    }

    void OnDestroy()
    {
        if(mMouth != null)
        {
            mMouth.OnTalkingStart -= ComeIn;
        }
    }
}
