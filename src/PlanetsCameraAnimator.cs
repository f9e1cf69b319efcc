using UnityEngine;


/// <summary>
/// Animator kamere u igri planeta.
/// </summary>
[AddComponentMenu("Scripts/Games/Planets/Planets Camera Animator")]
public class PlanetsCameraAnimator : Singleton<PlanetsCameraAnimator>
{
    /// <summary>
    /// Animacija.
    /// </summary>
    protected Animator animator;

    /// <summary>
    /// Start.
    /// </summary>
    private void Start ()
    {
        animator = GetComponent<Animator>();
    }
	
	/// <summary>
    /// Update.
    /// </summary>
    private void Update () 
    {       
    }

    /// <summary>
    /// Pocinjemo sa pomeranjem.
    /// </summary>
    public void StartMove()
    {
        animator.SetBool("move", true);
    }

    /// <summary>
    /// Zaustavljamo pomeranje.
    /// </summary>
    public void StopMove()
    {
        animator.SetBool("move", false);
    }

    /// <summary>
    /// Kada je animacija na pola puta.
    /// </summary>
    public void OnHalfway()
    {
        // Touch stays locked for half of the current state's length while the game switches
        // subtasks.
        TouchManager.LockFor(animator.GetCurrentAnimatorStateInfo(0).length / 2);
        StopMove();
        // Invoke defers the change to the next frame rather than running it from inside the
        // animation event.
        Singleton<PlanetsGame>.INSTANCE.Invoke("OnSpaceMove", 0.01f);
    }
}
