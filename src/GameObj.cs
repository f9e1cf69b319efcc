/*
 * A scene object that passes begin, move and end touches to its event subscribers, and that can be
 * compared with another by name, world scale and rotation, each check optional. The two virtual
 * methods do nothing here.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;

public class GameObj : FirstScript, ITouchable {
    public delegate void TouchAction(GameObj gameObj);

    public event TouchAction TouchBeganEvent;
    public event TouchAction TouchMovedEvent;
    public event TouchAction TouchEndedEvent;

    public bool IsPivotInTheCenter = false;

    public virtual void CutGutsOut()
    { }

    public virtual void SetEnableInnerColliders(bool pEnable)
    { }

    public void OnTouchBegan()
    {
        if (TouchBeganEvent != null)
        {
            TouchBeganEvent(this);
        }
    }

    public void OnTouchMoved()
    {
        if (TouchMovedEvent != null)
        {
            TouchMovedEvent(this);
        }
    }

    public void OnTouchEnded()
    {
        if (TouchEndedEvent != null)
        {
            TouchEndedEvent(this);
        }
    }

    public bool EqualBy(GameObj pOther, bool pFitName = true, bool pFitScale = true, bool pFitRotation = true)
    {
        // A null other is never equal; each enabled check must then pass, so with all three
        // disabled any non-null object matches.
        if (pOther == null) return false;

        if (pFitName && name != pOther.name)
            return false;

        if (pFitScale && !MyMath.Approximately(transform.lossyScale, pOther.transform.lossyScale, 0.01f))
            return false;

        // Rotations within 5 degrees count as equal: 3 degrees apart passes, 6 fails.
        if (pFitRotation && Quaternion.Angle(transform.rotation, pOther.transform.rotation) > 5f)
            return false;

        return true;
    }
}
