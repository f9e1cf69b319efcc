/*
 * Moves this object along an ellipse whose foci are the Ellipse's E and F points.
 * PrepareEllipseMove must run first: it fits the ellipse through the current position and sets
 * mReady. After that, Update changes the minor semi-axis b toward Ellipse.TrueB each frame while
 * stepping the angle. It then places the object at that angle.
 */
using UnityEngine;

/// <summary>
/// Kretanje po elipsi.
/// </summary>
[AddComponentMenu("Scripts/Games/Planets/Ellipse Move")]
public class EllipseMove : FirstScript
{
    
    /// <summary>
    /// Mali broj - mala tolerancija.
    /// </summary>
    public const float EPSILON = 0.01f;

    /// <summary>
    /// Ellipse.
    /// </summary>
    public Ellipse mEllipse;

    /// <summary>
    /// Velika poluosa.
    /// </summary>
    public float a;

    /// <summary>
    /// Mala poluosa.
    /// </summary>
    public float b;

    /// <summary>
    /// Ugao u radijanina.
    /// </summary>
    private float angleRad;

    /// <summary>
    /// Trenutna pozicija.
    /// </summary>
    private Vector3 mNewPosition = new Vector3();

    /// <summary>
    /// Keeps Update idle until PrepareEllipseMove has set mEllipse, a, b and the angle.
    /// </summary>
    private bool mReady = false;

    private void OnEnable()
    {
    }

    /// <summary>
    /// Update.
    /// </summary>
	private void Update () 
    {
        if (mReady)
        {
            // Move b toward TrueB at EllipseSpeed per second. Recomputing a keeps a² − b² = Exc²,
            // so the foci stay put. The angle steps faster while b is far from its target.
            if (Mathf.Abs(b - mEllipse.TrueB) > EPSILON)
            {
                if (b > mEllipse.TrueB)
                {
                    b -= Time.deltaTime * mEllipse.EllipseSpeed;
                }
                else
                {
                    b += Time.deltaTime * mEllipse.EllipseSpeed;
                }
                a = Mathf.Sqrt(mEllipse.Exc * mEllipse.Exc + b * b);
                angleRad -= Time.deltaTime * (mEllipse.EllipseSpeed + mEllipse.EllipseSpeed * Mathf.Abs(b - mEllipse.TrueB));
            }
            else 
            {
                angleRad -= Time.deltaTime * mEllipse.EllipseSpeed;
            }
            if (angleRad < 2 * Mathf.PI)
            {
                angleRad += 2 * Mathf.PI;
            }
            
            mNewPosition.x = a * Mathf.Cos(angleRad) + mEllipse.Center.x;
            mNewPosition.y = b * Mathf.Sin(angleRad) + mEllipse.Center.y;
            transform.position = mNewPosition;
        }
	}

    /// <summary>
    /// Postavljamo početne vrednosti kretanja - ellipse.
    /// </summary>
    public void PrepareEllipseMove()
    {
        mEllipse = Singleton<PlanetsGame>.INSTANCE.Ellipse;
        transform.position = mNewPosition = new Vector3(transform.position.x, transform.position.y, mEllipse.E.transform.position.z);
        // Half the summed focal distances gives a. Example: foci (−1,0),(1,0) and position (0,2)
        // give a = √5, b = 2 and angle = π/2.
        a = Vector3.Distance(transform.position, mEllipse.F.transform.position) + Vector3.Distance(mEllipse.E.transform.position, transform.position);
        a = a / 2;
        b = Mathf.Sqrt(a * a - mEllipse.Exc * mEllipse.Exc);
        float cosArg = transform.position.x - mEllipse.Center.x;
        angleRad = Mathf.Acos(cosArg / a);
        // Acos only returns 0 to π, so a position below E is mirrored into the lower half.
        if (transform.position.y < mEllipse.E.transform.position.y)
        {
            angleRad = 2 * Mathf.PI - angleRad;
        }
        mReady = true;
    }
}
