/*
 * Treats the inspector flag as a one-shot trigger: the next Update clears it, calls CutGutsOut on
 * every GameModel in this object and its children, and enables their colliders.
 */
using UnityEngine;

public class GutsCutter : FirstScript
{
    public bool CutGutsOut;

    void Start()
    {
    }

    void Update()
    {
        if(CutGutsOut)
        {
            CutGutsOut = false;
            GameModel[] modelHolders = transform.GetComponentsInChildren<GameModel>();
            foreach(GameModel gm in modelHolders)
            {
                gm.CutGutsOut();
                if(gm.collider != null)
                {
                    gm.collider.enabled = true;
                }
            }
        }
    }
}
