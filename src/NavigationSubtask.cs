/*
 * Sets up one navigation round. It loads and instantiates the playfield, picks the finish and
 * spreads distances to it, chooses a start tile and a first facing toward the finish, places the
 * avatar and begins the pathway. It also routes the named "PutAvatarOnRightTrack" call, disables
 * touches at the end and adjusts the user's skill by 2 up or 3 down.
 */
using UnityEngine;

public class NavigationSubtask : Subtask
{
    public const bool TestFlag = false;
    public string PlayfieldResPath = string.Empty;
    protected Pathway mPathway;
    protected FieldPosition mStart;
    public Pathway Pathway { get { return mPathway; } }
    protected PlayField mPlayfield;
    public FieldPosition PreferredStart;

    protected virtual void CreatePlayfield()
    {

        // Loaded from Resources by path, then parented under the proxy.
        GameObject prefab = (GameObject)Resources.Load(PlayfieldResPath);

        mPlayfield = (Instantiate(prefab) as GameObject).GetComponent<PlayField>();
        mPlayfield.transform.parent = Proxy.transform;
        mPlayfield.gameObject.isStatic = true;
        AddInfo("playfield", mPlayfield.Name);
    }
    
    public override void Start()
    {
        RestartStats();
        CreatePlayfield();
        Singleton<PlayField>.INSTANCE.ChooseFinish();
        // Distances must be filled before the start search, which compares neighbours'
        // DistanceToFinish.
        Wave.SetDistanceFromFinish(Singleton<PlayField>.INSTANCE, Singleton<PlayField>.INSTANCE.FinishPosition);
        mStart = new FieldPosition(Singleton<NavigationGame>.INSTANCE.start);
        Atom start;
        // The start is chosen in this order: the game's configured start, then PreferredStart,
        // then a start from GetGoodStart with 20.
        if (Singleton<PlayField>.INSTANCE.IsInField(mStart))
        {
            start = Singleton<PlayField>.INSTANCE.GetAtom(mStart);
        }
        else if (PreferredStart != null && Singleton<PlayField>.INSTANCE.IsInField(PreferredStart))
        {
            mStart = PreferredStart;
            start = Singleton<PlayField>.INSTANCE.GetAtom(mStart);
        }
        else
        {
            start = Singleton<PlayField>.INSTANCE.GetGoodStart(20.0f);
            mStart = start.position;
        }

        Atom wayStart = null;

        AbsDirection direction = AbsDirection.NONE;
        // Tries each direction at most once, looking for a neighbour closer to the finish. If none
        // is found, the last direction tried is used.
        int attempt = Directions.COUNT;
        for (int i = 0; i < attempt; ++i)
        {
            direction = Directions.NextAbsDir();
            wayStart = start.Neighbour(direction);
            if (wayStart != null && wayStart.DistanceToFinish<start.DistanceToFinish)
            {
                break;
            }
        }        

        PlaceAvater(mStart, direction);

        mPathway = new Pathway();
        Pathway.Add(start);            

        Singleton<PlayField>.INSTANCE.SetupPositions();


        TouchManager.AllowedToTouch = true;
        AddInfo("startPos", mStart.ToString());
        AddInfo("finishPos", Singleton<PlayField>.INSTANCE.FinishPosition.ToString());
    }

    public override void Pause()
    {
        base.Pause();
    }

    public override void InvokeMethod(string pMethodName)
    {
        switch (pMethodName)
        {
            case "PutAvatarOnRightTrack":
                {
                    PutAvatarOnRightTrack();
                }
                break;
            default:
                base.InvokeMethod(pMethodName);
                break;
        }
    }

    protected virtual void PlaceAvater(FieldPosition pStartPosition, AbsDirection pDirection)
    {
        NavigationAvatar avatar = Singleton<NavigationGame>.INSTANCE.Avatar;
        if (avatar != null)
        {
            avatar.WakeUpAvatar(pStartPosition, pDirection);
            avatar.subtask = this;
        }
    }

    /// <summary>
    /// Moves the avatar back to the pathway's current atom, facing its last direction, then repeats
    /// the instruction after 0.3 seconds.
    /// </summary>
    protected void PutAvatarOnRightTrack()
    {
        Singleton<NavigationAvatar>.INSTANCE
            .MoveAvatar(Pathway.Current.Value.position, Pathway.LastDirection());

        Proxy.Invoke("RepeatInstruction", 0.3f);
    }

    public override void End()
    {
        base.End();
        TouchManager.AllowedToTouch = false;
        // Touch is disabled before the delayed task notification.
        WaitToNotifyTaskOnEnd(2f,3f,1f);
    }

    public override void FinishedCorrectly()
    {
        Finished();
        Singleton<FeedbackManager>.INSTANCE.PositiveFeedback();
        End();
    }

    public override void IncreaseSkill(string pSubType = "")
    {
        UserManager.CurrentUser.ChangeSkillBy(mSubtaskType.ToString(), 2);
    }

    public override void DecreaseSkill(string pSubType = "")
    {
        UserManager.CurrentUser.ChangeSkillBy(mSubtaskType.ToString(), -3);
    }
}
