using UnityEngine;

[AddComponentMenu("Scripts/Games/Planets/Ellipse")]
/// <summary>
/// Skripta koja opisuje elipsu.
/// </summary>
public class Ellipse : FirstScript {

    /// <summary>
    /// Mali broj - mala tolerancija.
    /// </summary>
    public const float EPSILON = 0.01f;

    /// <summary>
    /// Prva žiža - E.
    /// </summary>
    public GameObject E;

    /// <summary>
    /// Druga žiža - F.
    /// </summary>
    public GameObject F;

    /// <summary>
    /// Centar ellipse.
    /// </summary>
    public Vector3 Center;

    /// <summary>
    /// Ekscetricitet.
    /// </summary>
    public float Exc;

    /// <summary>
    /// Ciljna mala poluosa.
    /// </summary>
    public float TrueB = 1.54f;
    
    /// <summary>
    /// Brzina.
    /// </summary>
    public float EllipseSpeed = 0.3f;

    private void Awake()
    {
        if (E == null)
        {
            E = GameObject.Find("E");
        }
        if (F == null)
        {
            F = GameObject.Find("F");
        }
        // The center is the midpoint of the foci, and Exc is the focal distance c; for example,
        // foci at x=-1 and x=3 give a center at 1 and c=2.
        Center = Vector3.Lerp(E.transform.position, F.transform.position, 0.5f);
        Exc = Vector3.Distance(E.transform.position, Center);
    }
}
