/*
 * Marker that hides itself at Start. When pointed at a GameObject, Transform or position, it moves
 * to that point plus ShiftFromTarget and becomes active again.
 */
using UnityEngine;

public class SolutionArrow : Singleton<SolutionArrow>
{
    public Vector3 ShiftFromTarget;

    void Start()
    {
        Hide();
    }

    public void PointAt(GameObject pTarget)
    {
        PointAt(pTarget.transform.position);
    }
    public void PointAt(Transform pTarget)
    {
        PointAt(pTarget.position);
    }

    public void PointAt(Vector3 pTarget)
    {
        transform.position = pTarget + ShiftFromTarget;
        Show();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
