/*
 * Keeps the stack of pieces the player has built on a model and controls which piece may go on
 * top. An empty stack accepts only a piece that can start a stack. After that, each new piece must
 * be accepted by the current top piece, which also positions it. The spot's height follows the top
 * of the stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstructedModel : FirstScript {
    //!
    //! ordered list of composition created during play, the first one cannot be removed, all others go from it in
    //! so called "reversed" order
    //!
    private Stack<ConstructionComponent> mComponents;

    private Transform mTrans;

    /// <summary>
    /// needed to be remembered because of resizing of 
    /// </summary>
    private float mInitAltitude;

    public Stack<ConstructionComponent> Components {
        get { return mComponents; }
    }

    public Transform Trans {
        get {
            if (mTrans == null) {
                mTrans = transform;
            }

            return mTrans;
        }
    }

    private void Start() {
        mComponents = new Stack<ConstructionComponent>();
        // The starting height is the lowest value AdjustBuildingSpotPosition will use.
        mInitAltitude = Trans.position.y;

        // Stays off until a piece is picked up, so while no piece is dragged, touches reach the
        // placed pieces.
        EnableMyCollider(false);
    }

    public bool AddComponent(ConstructionComponent pComponent) {
        bool added = true;
        if (mComponents.Count > 0) {
            ConstructionComponent lastCc = mComponents.Peek();
            // The current top piece decides whether this one is accepted and pushes it when it is,
            // which can reorder the central halves.
            if (!lastCc.TryToPlaceNextMe(pComponent, this)) {
                added = false;
            }
        }
        else if (pComponent.PlaceMeAfterType == ConstructionComponent.CompositionType.Everything || pComponent.PlaceMeAfterType == ConstructionComponent.CompositionType.Ground) { //first placed
            // The first piece snaps to the model's own position.
            pComponent.Trans.position = Trans.position;
            pComponent.ConstructedModel = this;
            mComponents.Push(pComponent);
        }
        else {
            added = false;
        }

        if (added) {
            AdjustBuildingSpotPosition();
        }

        return added;
    }

    public ConstructionComponent PopLastComponent() {
        ConstructionComponent last = null;
        if (Components.Count > 0) {
            last = Components.Pop();
        }

        return last;
    }

    public void AdjustBuildingSpotPosition() {
        float newAltitude = mInitAltitude;
        if (Components.Count > 0) {
            ConstructionComponent last = Components.Peek();
            // Takes the midpoint between the top piece and its attach point. A top piece at y=1
            // with its next point at y=3 gives 2.
            float tempAltitude = (last.Trans.position.y + last.PositionOfNextComponent.y) * 0.5f;

            if (tempAltitude > mInitAltitude) {
                newAltitude = tempAltitude;
            }
        }

        Vector3 position = Trans.position;
        position.y = newAltitude;
        Trans.position = position;
    }

    public void EnableMyCollider(bool pEnable) {
        // Toggles in the opposite direction from the placed pieces, so that either the drop target
        // or the stacked pieces take touches.
        collider.enabled = pEnable;

        foreach (var iter in Components) {
            iter.collider.enabled = !pEnable;
        }
    }
}
