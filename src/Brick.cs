/*
 * Each touch that begins or moves over the brick gives it the paint scene's current brush
 * material.
 */
using UnityEngine;

public class Brick : FirstScript, ITouchable
{
    private void Paint()
    {
        renderer.material = Singleton<PaintKennelScene>.INSTANCE.brushColor;
    }

    public void OnTouchBegan()
    {
        Paint();
    }

    public void OnTouchMoved()
    {
        Paint();
    }

    public void OnTouchEnded() {}
}
