using UnityEngine;

public class ConstructionComponent : DragAndDrop {
    #region CompositionType enum
    public enum CompositionType {
        //!
        //! all bounds are belong to us
        //!
        Everything,
        //!
        //! adverb: local, centrally
        //! to understand properly these needs image of front, lateral, and back of the model
        //!
        LeftCentralHalves,
        RightCentralHalves,
        //!
        //! soon obsolete!
        //!
        TriangleDiagonalBackslashSliceBottom,
        TriangleDiagonalBackslashSliceTop,

        //!
        //! has no component next to it and not attachable to any ocmponent
        //!
        Nothing,
        //!
        //! soon obsolete!
        //!
        TriangleDiagonalSlashSliceBottom,
        TriangleDiagonalSlashSliceTop,
        //!
        //! curve L-shape components
        //!
        SquareLBottom,
        SquareLTop,
        //!
        //! composition can be attached only to ground (like terrace)
        //!
        Ground,
        Bridge,

        TriangleA,
        TriangleD,
    };
    #endregion

    /// <summary>
    /// what is under the touch is not actually the collider this component has to be here to
    /// identify belonging
    /// </summary>
    public static ConstructedModel TurnMyColliderOnTouch;

    public CompositionType Type;
    public CompositionType PlaceMeAfterType;
    public CompositionType PlaceNextMeType;
    [SerializeField] protected bool mInitiated;

    /// <summary>
    /// this transform says where new component should be attached to..
    /// if not determined, find top-most (y axis) point and middle point (x axis)
    /// </summary>
    [SerializeField]
    protected Transform mTransOfNextComponent;

    /// <summary>
    /// component has reference to model that actually use it (is selected for)
    /// </summary>
    [HideInInspector]
    public ConstructedModel ConstructedModel;

    private Vector3 mRelPositionOfNext;

    public Vector3 PositionOfNextComponent {
        get { return Trans.position + mRelPositionOfNext; }
    }

    public override void Start()
    {
        base.Start();

        closeOnTouch = 7f;
        if (mTransOfNextComponent != null)
        {
            mRelPositionOfNext = mTransOfNextComponent.position - Trans.position;
        }
        else
        {
            Vector3 asIfAsked = collider.bounds.center;
            asIfAsked.y += collider.bounds.extents.y;
            mRelPositionOfNext = asIfAsked - Trans.position;
        }
    }

    public override void OnTouchBegan()
    {
        if (!SomeChosen)
        {
            if (ConstructedModel != null)
            {
                if (CheckIfCanBeTaken())
                {
                    ConstructedModel.AdjustBuildingSpotPosition();
                    ConstructedModel = null;

                    TouchOnMe();
                }
            }
            else
            {
                TouchOnMe();
            }
        } //not some chosen
    }

    protected bool CheckIfCanBeTaken()
    {
        //firstly pop it, but it can be returned
        ConstructionComponent last = ConstructedModel.Components.Pop();
        if (last == this)
        {
            return true;
        }
        else if (last.Type == CompositionType.RightCentralHalves && Type == CompositionType.LeftCentralHalves)
        {
            //take next middle part too, and add rigth part last in stack
            ConstructedModel.Components.Pop();
            ConstructedModel.Components.Push(last);
            return true;
        }
        else
        { //put it back as it was
            ConstructedModel.Components.Push(last);
            return false;
        }
    }

    protected void TouchOnMe()
    {
        SomeChosen = mFollow = true;
        relativeToPivot = Trans.position - Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.TouchPosition.x, TouchManager.TouchPosition.y, deptFromCamera));
        // Lets the drop raycast hit the model instead of the pieces already placed.
        TurnMyColliderOnTouch.EnableMyCollider(true);
    }

    //! this could be called just because in some cases it doesn't matter if player drop it within another component or out side
    //! but anyway I want it to be explicit
    public override void NoMoreTouchOnMe()
    {
        ConstructedModel cm = null;
        RaycastHit hit = new RaycastHit();
        Ray ray;
        Bounds towards = collider.bounds;
        // Casts forward from the dragged piece's centre to find the model under it.
        ray = new Ray(towards.center, Vector3.forward);
        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, TouchManager.IgnoreRayMask))
        {
            cm = hit.collider.gameObject.GetComponent<ConstructedModel>();
        }

        if (cm == null || !cm.AddComponent(this))
        {
            BackToOrigin();
        }

        SomeChosen = mFollow = false;
        TurnMyColliderOnTouch.EnableMyCollider(false);
    }

    //! tryies to place another component (as value of parameter) after this component. if parameter every cannot be placed after this one returns false
    public bool TryToPlaceNextMe(ConstructionComponent pComponentToBePlaced, ConstructedModel pModel)
    {
        // The top piece must accept the newcomer's type, and the newcomer must accept the top
        // piece's type, unless either says Everything.
        if (PlaceNextMeType == CompositionType.Nothing ||
           pComponentToBePlaced.PlaceMeAfterType != CompositionType.Everything && pComponentToBePlaced.PlaceMeAfterType != Type)
        {
            return false;
        }

        if (PlaceNextMeType == CompositionType.Everything || pComponentToBePlaced.Type == PlaceNextMeType)
        {
            pComponentToBePlaced.Trans.position = PositionOfNextComponent;
            pComponentToBePlaced.ConstructedModel = pModel;

            // After a right half, the piece below it is kept on top; a left half under it makes
            // the placement fail after the stack has been restored.
            if (Type == CompositionType.RightCentralHalves)
            {
                //save central part as last, so when pushed, everything will lay in correct order
                ConstructionComponent central = pModel.PopLastComponent();
                ConstructionComponent otherCentral = pModel.PopLastComponent();
                if (otherCentral != null)
                {
                    if (otherCentral.Type == CompositionType.LeftCentralHalves)
                    {
                        pModel.Components.Push(otherCentral);
                        pModel.Components.Push(central);
                        return false;
                    }

                    pModel.Components.Push(otherCentral);
                }

                pModel.Components.Push(pComponentToBePlaced);
                pModel.Components.Push(central);
            }
            else
            {
                pModel.Components.Push(pComponentToBePlaced);
            }

            return true;
        } //placeNextType is everything or component's type

        return false;
    }

    public override void BackToOrigin()
    {
        ConstructedModel = null;
        collider.enabled = true;
        base.BackToOrigin();
    }
}
