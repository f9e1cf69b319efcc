/*
 * Hands out draggable models from an option stack: each touch takes a pooled copy of the stored
 * prototype and strips the copied StackOfModels. It puts the copy at the stack, attaches a
 * RememberedModel and forwards the touch to it. Init must run before any touch.
 */
using UnityEngine;

public class StackOfModels : FirstScript, ITouchable
{
    private GameObj mFirst;
    private FlipDesk mFlipDesk;

    public StackOfModels()
    {
    }

    public void Init(GameObj model, FlipDesk flipDesk)
    {
        mFirst = model;
        mFlipDesk = flipDesk;
    }


    public void OnTouchBegan()
    {
        GameObj model = GOPool.INSTANCE.InstantiateRequest<GameObj>(mFirst, string.Empty);
        Destroy(model.GetComponent<StackOfModels>());

        model.transform.parent = transform.parent;
        model.transform.position = transform.position;
        model.name = name;

        RememberedModel remModel = model.gameObject.GetComponent<RememberedModel>();
        if (remModel == null)
            remModel = model.gameObject.AddComponent<RememberedModel>();
        remModel.Init(mFirst, mFlipDesk);

        remModel.OnTouchBegan();
    }

    public void OnTouchMoved() { }

    public void OnTouchEnded() { }
}
