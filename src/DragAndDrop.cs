using UnityEngine;

/// <summary>
/// Base for draggable objects: follows the touch at a fixed depth and returns to the origin on
/// request.
/// </summary>
public class DragAndDrop : FirstScript, ITouchable
{
    /// <summary>
    /// Transform of this object
    /// </summary>
    [HideInInspector]
    public Transform trans;
    /// <summary>
    /// If somwething is touched pieces are not to be moved
    /// </summary>
    protected static bool someChosen = false;
    /// <summary>
    /// Object's depth from camera
    /// </summary>
    public float deptFromCamera;
    /// <summary>
    /// Object follows touch
    /// </summary>
    protected bool mFollow = false;
    /// <summary>
    /// Position of an object will be returned back when no more touches
    /// </summary>
    protected Vector3 mOrigin;
    public Transform Trans
    {
        get
        {
            if (trans == null)
            {
                trans = transform;
            }
            return trans;
        }
    }
    /// <summary>
    /// Setting this also switches fingerprints off during a drag and back on after.
    /// </summary>
    public static bool SomeChosen
    {
        set
        {
            someChosen = value;
            //Not to search while some chosen.
            if (Singleton<FingerPrint>.INSTANCE != null)
            {
                Singleton<FingerPrint>.INSTANCE.enabled = !someChosen;
            }
        }
        get { return someChosen; }
    }
    protected Vector3 relativeToPivot;
    /// <summary>
    /// How meuch to get closer under the touch
    /// </summary>
    public float closeOnTouch = 1f;
    /// <summary>
    /// Sometimes classes are inherited from this, and Init be called twice. This prevents us from doing so.
    /// </summary>
    protected bool initiated;
    public Vector3 Origin
    {
        get { return mOrigin; }
    }

    public virtual void Start()
    {
        // Guarded by initiated, so subclasses calling Init themselves do not reset the origin.
        Init();
    }

    public virtual void Init()
    {
        if (!initiated)
        {
            if (trans == null)
            {
                trans = transform;
            }
            deptFromCamera = Mathf.Abs(trans.position.z - Camera.main.transform.position.z);
            // Each Init clears the shared flag, even if another object is being dragged.
            SomeChosen = false;
            mOrigin = trans.position;
            initiated = true;
        }
    }

    public virtual void Update()
    {
        if (mFollow)
        {
            // If touching is forbidden mid-drag, the object is released at once.
            if (TouchManager.AllowedToTouch)
            {
                FollowTouch();
                if (TouchManager.TouchEnded)
                {
                    NoMoreTouchOnMe();
                }
            }
            else
            {
                NoMoreTouchOnMe();
            }
        }
    }
    /// <summary>
    /// Calls when it knows that touch began on object. SomeChosen is for if two or more objects has same coordinates on screen
    /// When FingerPrint is deactivated we must call it from here, but now disabling it from DragAndDrop
    /// </summary>
    public virtual void OnTouchBegan()
    {
        if (!SomeChosen)
        {
            SomeChosen = mFollow = true;
            // Offset between pivot and touch, so the object does not jump to put its pivot under
            // the finger.
            relativeToPivot = Trans.position - Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.TouchPosition.x, TouchManager.TouchPosition.y, deptFromCamera));
        }        
    }

    public virtual void OnTouchMoved()
    {
        // A drag that starts by moving onto the object is picked up the same way as a tap.
        OnTouchBegan();    
    }

    public virtual void OnTouchEnded()
    {
    }
    /// <summary>
    /// This function is called when no more touches on object. Places object under the touch point.
    /// </summary>
    public virtual void NoMoreTouchOnMe()
    {
        Trans.position = Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.TouchPosition.x, TouchManager.TouchPosition.y, deptFromCamera)) + relativeToPivot;
        SomeChosen = mFollow = false;
    }

    public virtual void FollowTouch()
    {
        // Held objects come closeOnTouch nearer the camera than their resting depth.
        Trans.position = Camera.main.ScreenToWorldPoint( new Vector3(TouchManager.TouchPosition.x, TouchManager.TouchPosition.y, deptFromCamera - closeOnTouch)) + relativeToPivot;
    }

    public virtual void BackToOrigin()
    {
        Trans.position = Origin;
    }

    /// <summary>
    /// Takes the current place as new origin and clears the shared drag flag.
    /// </summary>
    public void Restart()
    {
        deptFromCamera = Mathf.Abs(Trans.position.z - Camera.main.transform.position.z);
        SomeChosen = false;
        mOrigin = Trans.position;
    }
}
