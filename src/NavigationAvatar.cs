/*
 * Controls the player's avatar on the grid playfield: placing it, moving it one tile at a time,
 * facing it in one of four directions and asking the follow camera to refocus. When no avatar
 * model is assigned, one is picked at random from a prefab list. Touch events on the model drive a
 * hover-and-face animation that runs in Update only while touched. Audio notifications mark when
 * important speech is playing, and during that time touches do not start the hover. Moves made by
 * the user also trigger evaluation of the current subtask.
 */
using UnityEngine;

public class NavigationAvatar : Singleton<NavigationAvatar>, IAudioObserver, INavigationAvatar
{
    public const int LAYER_NO_TOUCH = 8;
    public const int LAYER_ALL_RAY = 0;
    public const bool TestFlag = true;
	 // prefab of avatar model
	  public GameObject[] ModelsToBeAvatar;
	
	  [HideInInspector] public Transform Trans; 
    public NavigationSubtask subtask;
    [HideInInspector] public FieldPosition lastPosition;
    public Puppy Puppy;

    public float hoverHeightMin = 0.3f;
    public float hoverHeightMax = 0.6f;
    public float hoverSpeed = 2.0f;
    public Transform AvatarModelParent;
    float mHoverHeight;
    float mTParam; //Interpolation parameter
    bool mMaxReached;
    bool mMinReached;
    bool mIsTouched;

    FieldPosition mPosition;
    AbsDirection mDirection;

    bool mIsImportantTalkNow;

    /// <summary>
    /// Setting it also disables FingerPrint.INSTANCE while touched and enables it again on release.
    /// </summary>
    public bool IsTouched 
    {
        set{ mIsTouched = value;  FingerPrint.INSTANCE.enabled = !mIsTouched; } 
        get{ return mIsTouched; }
    }


    public FieldPosition Position
    {
        get { return mPosition; }
        set { mPosition = value; }
    }
    public AbsDirection Direction
    {
        get { return mDirection; }
        set { mDirection = value; }
    }



    protected override void Awake()
    {
		base.Awake ();
        Trans = transform;
        lastPosition = new FieldPosition();
        // Starting with the minimum marked as reached makes the first hover cycle rise.
        mMinReached = true;

		// A model is created only when no Puppy was assigned, and the touch handlers are hooked up
		// only if one exists afterwards.
		if (Puppy == null) {
      InstantiateModel();
		}
		if (Puppy != null) {
			Puppy.OnTouchBeganAction += OnTouchBeganPuppy;
			Puppy.OnTouchMovedAction += OnTouchMovedPuppy;
			Puppy.OnTouchEndedAction += OnTouchEndedPuppy;
			// The model takes the avatar's object name, and the camera's visibility ray compares
			// names, so hits on the model count as the avatar.
			Puppy.name = name;
		}
	}

    void InstantiateModel() 
    {
       if (ModelsToBeAvatar != null && ModelsToBeAvatar.Length > 0) {
            // Picks a random index from 0 up to the array length.
            int SelectionOfModel = Rand.Int (0, ModelsToBeAvatar.Length);
            GameObject ModelToBeInstantiated = ModelsToBeAvatar [SelectionOfModel];
            Transform modelTrans = (Instantiate(ModelToBeInstantiated) as GameObject).transform;
            // Parented under AvatarModelParent with zeroed local position and rotation, so the
            // model sits at the parent's origin.
            modelTrans.parent = AvatarModelParent;
            modelTrans.localPosition = Vector3.zero;
            modelTrans.localRotation = Quaternion.identity;
            Puppy = modelTrans.GetComponent<Puppy>();
        }
    }
    void Update()
    {
        if (IsTouched) {
            Hover();
            Rotate();
        }
    }

    /// <summary>
    /// mTParam rises while the minimum was last reached and falls while the maximum was. Unity's
    /// SmoothStep clamps its parameter, so once mTParam passes 1 or 0 the height lands exactly on
    /// hoverHeightMax or hoverHeightMin, which flips the flags.
    /// </summary>
    void Hover()
    {
        if (mMinReached) {
            mTParam += Time.deltaTime * hoverSpeed;
            mHoverHeight = Mathf.SmoothStep(hoverHeightMin, hoverHeightMax, mTParam);
        }
        if (mMaxReached) {
            mTParam -= Time.deltaTime * hoverSpeed;
            mHoverHeight = Mathf.SmoothStep(hoverHeightMin, hoverHeightMax, mTParam);
        }

        if (mHoverHeight == hoverHeightMax) {
            mMaxReached = true;
            mMinReached = false;
        }
        if (mHoverHeight == hoverHeightMin)
        {
            mMinReached = true;
            mMaxReached = false;
        }
        Trans.position = new Vector3(Trans.position.x, mHoverHeight, Trans.position.z);

    }

    public void UserMoveAvatar(FieldPosition pNewPosition)
    {
        // Is the avatar going somewhere new?
        bool newPosition = !pNewPosition.Equals(Position);

        // Both this and the equality check above read Position before MoveAvatar overwrites it.
        AbsDirection newDirection = NewDirection(Position, pNewPosition);
        MoveAvatar(pNewPosition, newDirection);

        // Only a move to a different tile locks touch input for half a second and evaluates the
        // subtask.
        if (newPosition)
        {
            TouchManager.LockFor(0.5f); // To avoid 2 clicks @ different times
            Singleton<NavigationGame>.INSTANCE.Task.CurrentSubtask.Evaluate();
        }
    }

    public void MoveAvatar(FieldPosition pNewPosition, AbsDirection pNewDirection)
    {
        // The avatar stands at height 0 on the tile's x and z.
        transform.position = new Vector3(pNewPosition.x, 0, pNewPosition.z);

        mDirection = pNewDirection;
        Turn(pNewDirection);
        
        // Position and lastPosition are updated in place through Set, so the camera focus below
        // sees the new tile.
        Position.Set(pNewPosition);
        lastPosition.Set(Position);
        // The camera does not move while the subtask is evaluating. Map tasks use the map-style
        // focus and all other tasks use the behind-the-avatar focus.
        if (!subtask.evaluating)
        {
            TO.DO++;
            switch (Singleton<NavigationGame>.INSTANCE.Task.TaskType)
            {
                case TaskType.MapNavigationTask:
                    Singleton<NavigationGame>.INSTANCE.cameraMover.FocusCameraMap();
                    break;
                default:
                    Singleton<NavigationGame>.INSTANCE.cameraMover.FocusCamera();
                    break;
            }
        }
    }

    /// <summary>
    /// Only single-tile steps map to a direction, and x is checked first. From (3,4), a move to
    /// (4,4) gives EAST and a move to (3,3) gives SOUTH. A move to (5,4), or no move at all, keeps
    /// the current direction.
    /// </summary>
    public AbsDirection NewDirection(FieldPosition pOldPos, FieldPosition pNewPos)
    {
        int dX = pNewPos.x - pOldPos.x;
        int dZ = pNewPos.z - pOldPos.z;
        if (dX != 0)
        {
            switch (dX)
            {
                case 1:
                    return AbsDirection.EAST;
                case -1:
                    return AbsDirection.WEST;
            }
        }
        else
        {
            switch (dZ)
            {
                case -1:
                    return AbsDirection.SOUTH;
                case 1:
                    return AbsDirection.NORTH;
            }
        }
        return mDirection;
    }

    /// <summary>
    /// Yaw 0, 90, 180 and 270 face north, east, south and west. Any other value leaves the rotation
    /// unchanged but is still stored.
    /// </summary>
    public void Turn(AbsDirection pDirection)
    {
        switch (pDirection)
        {
            case AbsDirection.NORTH:
                Trans.rotation = Quaternion.Euler(0, 0,0); //north
                break;
            case AbsDirection.WEST:
                Trans.rotation = Quaternion.Euler(0, 270,0); //west
                break;
            case AbsDirection.SOUTH:
                Trans.rotation = Quaternion.Euler(0, 180,0); //south
                break;
            case AbsDirection.EAST:
                Trans.rotation = Quaternion.Euler(0, 90,0); //east
                break;
        }
        mDirection = pDirection;
    }

    public void Rotate()
    {
        // While the model is more than 0.01 off its grid position on x or z, it looks toward that
        // position at its own height and is then turned a further 180 degrees.
        float dX = Mathf.Abs(Trans.position.x - Position.x);
        float dY = Mathf.Abs(Trans.position.z - Position.z);
        if (dX > 0.01f || dY > 0.01f)
        {
            Trans.LookAt(new Vector3(Position.x, Trans.position.y, Position.z));
            Trans.rotation *= Quaternion.Euler(Vector3.up * 180);
        }
    }

    public void WakeUpAvatar(FieldPosition pPosition, AbsDirection pDirection)
    {
        mDirection = pDirection;
        // A copy is stored, so later in-place Set calls do not change the caller's object.
        Position = new FieldPosition(pPosition);
        Trans.position = new Vector3(pPosition.x, 0, pPosition.z);
        TO.DO++;
        // Without a task, the camera is not woken.
        if (Singleton<NavigationGame>.INSTANCE.Task!=null)
        switch (Singleton<NavigationGame>.INSTANCE.Task.TaskType)
        {
            case TaskType.MapNavigationTask:
                Singleton<NavigationGame>.INSTANCE.cameraMover.WakeUpCamera(true);
                break;
            default:
                Singleton<NavigationGame>.INSTANCE.cameraMover.WakeUpCamera(false);
                break;
        }
        Turn(mDirection);

    }

    public void OnTouchBeganPuppy(Puppy pPuppy)
    {
        if (!mIsImportantTalkNow)
        {
            OnTouch();
            // Tail wave on about 40 percent of touches.
            if (Rand.IsItProbable(0.4f))
            {
                Puppy.TailWaveAnim();
            }
        }
        else
        {
            // During important speech, a touch only gets a head shake.
            Puppy.HeadNoAnim();
        }
    }

    public void OnTouchMovedPuppy(Puppy pPuppy)
    {
        if (!mIsImportantTalkNow)
        {
            OnTouch();
        }
    }

    void OnTouch()
    {
        // The touched model moves to layer 8 while held. Release puts it back on layer 0, even
        // during speech.
        Puppy.gameObject.layer = LAYER_NO_TOUCH;
        IsTouched = true;
    }

    public void OnTouchEndedPuppy(Puppy pPuppy)
    {
        Puppy.gameObject.layer = LAYER_ALL_RAY;
        IsTouched = false;
    }

    #region IAudioObserver implementation

    /// <summary>
    /// While the AudioBox reports playing, the flag makes the touch-began and touch-moved handlers
    /// skip the hover.
    /// </summary>
    public void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        mIsImportantTalkNow = true;
    }

    public void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        mIsImportantTalkNow = false;
    }

    #endregion
}
