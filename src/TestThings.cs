using UnityEngine;

public class TestThings : FirstScript
{


    /// <summary>
    /// How movers are done, each with its own animation, but one is sequentialy played by another.
    /// </summary>
    public MultiMover multiMover;

    // Use this for initialization
    void Start()
    {
        // creating some movers
        for (int i = 0; i < 5;i++ )
        {
            // our mover
            GameObject gameObj = GameObject.CreatePrimitive(PrimitiveType.Cube);
            Transform trans = gameObj.transform;
            // Each cube is offset by one unit on X and Y, from (10,10,10) upward.
            trans.position = new Vector3(i + 10, i + 10, 10);

            // make it a really simple mover
            SimpleMover mover = gameObj.AddComponent<SimpleMover>();
            // Every mover calls OnMoveFinished with its own transform when it ends.
            mover.Init(trans, Vector3.one, OnMoveFinished, 0.5f);

            // and add it to multimover when sequence
            multiMover.Movers.AddLast(mover);
        }
        // and play it as sequence
        multiMover.Play(MultiMover.MoveType.OneByOne);
    }

    // Update is called once per frame
    void Update()
    {

    }

    // will be called when every move animation finishes
    public void OnMoveFinished(Transform pTrans)
    {
        // Logs the name of the mover that finished.
        Console.Log(pTrans.name, true);
    }
}
