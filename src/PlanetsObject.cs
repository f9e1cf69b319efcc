using UnityEngine;

/// <summary>
/// Objekat u igri planeta koji se moze prevlaciti.
/// </summary>
[AddComponentMenu("Scripts/Games/Planets/Planets Object")]
public class PlanetsObject : FirstScript, ITouchable
{
    /// <summary>
    /// Da li je bio blizu asteroida.
    /// </summary>
    public bool NearAsteroid;

    /// <summary>
    /// Da li nas neko vuce.
    /// </summary>
    protected bool mFollow = false;

    /// <summary>
    /// Da li je bio brojan.
    /// </summary>
    protected bool mCounted = false;

    /// <summary>
    /// Mali broj - mala tolerancija.
    /// </summary>
    public float mEpsilon = 0.01f;

    /// <summary>
    /// Pozicija orbite.
    /// </summary>
    protected Vector3 mOrbitSpot;

    /// <summary>
    /// Brzina kretanja.
    /// </summary>
    public float mMoveSpeed = 0.5f; 

    /// <summary>
    /// Tajmer do povratka u orbitu.
    /// </summary>
    protected float mBackToOrbitTimer = -1f;

    /// <summary>
    /// Udaljenost od kamere.
    /// </summary>
    protected float mDeptFromCamera = -1f;
    
    /// <summary>
    /// Da li je neko drugi vec izabran, potreban samo jedan put
    /// </summary>
    protected static bool someChosen = false;

    /// <summary>
    /// Da li je neko drugi vec izabran.
    /// </summary>
    public static bool SomeChosen
    {
        get
        {
            return someChosen;
        }
        set
        {
            someChosen = value;
            if (Singleton<FingerPrint>.INSTANCE != null)
            {
                Singleton<FingerPrint>.INSTANCE.enabled = !someChosen;
            }
        }
    }

    /// <summary>
    /// Da li je postavljen na pravo mesto.
    /// </summary>
    public bool IsPlaced
    {
        get
        {
            return NearAsteroid;
        }
    }

    /// <summary>
    /// Pozicija orbite.
    /// </summary>
    public Vector3 MOrbitSpot
    {
        get
        {
            return mOrbitSpot;
        }
        set
        {
            mOrbitSpot = value;
        }
    }

	/// <summary>
    /// Start.
    /// </summary>
    protected virtual void Start()
    {
        // Each Start resets the shared drag lock, which clears a lock left over from an earlier
        // scene.
        SomeChosen = false;
        NearAsteroid = false;
    }

    /// <summary>
    /// Update.
    /// </summary>
    private void Update()
    {
        if (mFollow && TouchManager.AllowedToTouch)
        {
            FollowTouch();
            if (TouchManager.TouchEnded)
            {
                OnTouchEnded();
            }
        }
        // The timer is off at -1; once counting, it fires BackToOrbit when it drops below epsilon.
        if (mBackToOrbitTimer > mEpsilon)
        {
            mBackToOrbitTimer -= Time.deltaTime;
            if (mBackToOrbitTimer < mEpsilon)
            {
                mBackToOrbitTimer = -1;
                BackToOrbit();
            }
        }
    }

    /// <summary>
    /// Kada nas uhvate.
    /// </summary>
    public void OnTouchBegan()
    {
        if(!SomeChosen)
        {
            // The camera depth is measured once, at the first grab, and reused so the drag keeps a
            // constant z.
            if (mDeptFromCamera == -1)
            {
                mDeptFromCamera = Mathf.Abs(transform.position.z - Camera.main.transform.position.z);
            }
            SomeChosen = mFollow = true;
        }
    }

    /// <summary>
    /// Kada nas obuhvate.
    /// </summary>
    public void OnTouchMoved()
    {
        OnTouchBegan();
    }

    /// <summary>
    /// Kada nas se riknu.
    /// </summary>
    public void OnTouchEnded()
    {
        // An object released near the asteroid stays where it is; otherwise it snaps back to its
        // orbit spot.
        if (!NearAsteroid)
        {
            BackToOrbit();
        }
        SomeChosen = mFollow = false;
    }

    /// <summary>
    /// Prati dodir.
    /// </summary>
    private void FollowTouch()
    {
        //Set the z position equal ze deptFromCamera var's value
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.TouchPosition.x, TouchManager.TouchPosition.y, mDeptFromCamera));
    }


   private void BackToOrbit()
    {
        if(!NearAsteroid && Vector3.Distance(mOrbitSpot, transform.position) > mEpsilon) 
        {
            transform.position = mOrbitSpot;
        }
    }
}
