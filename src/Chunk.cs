using UnityEngine;



public class Chunk : DragAndDrop
{
    /// <summary>
    /// Modeli u ovom parcetu.
    /// </summary>
    public PairingModel[] models;

    /// <summary>
    /// Nas granicni kvadar.
    /// </summary>
    protected Bounds bounds;

    /// <summary>
    /// Kada smo dodirnuli parce.
    /// </summary>
    public override void OnTouchBegan() {}

    /// <summary>
    /// Kada focemo parcence.
    /// </summary>
    public override void OnTouchMoved() {}

    /// <summary>
    /// Kada smo dodirnuli parce.
    /// </summary>
    /// <param name="gameObj">Parce.</param>
    public void OnTouchMoved(GameObj gameObj)
    {
        // A move on any child model is handled as a touch begin, so dragging can start from any
        // model in the chunk; the SomeChosen guard makes repeats harmless.
        OnTouchBegan(gameObj);
    }
    /// <summary>
    /// Kada smo dodirnuli parce.
    /// </summary>
    /// <param name="gameObj">Parce.</param>
    public void OnTouchBegan(GameObj gameObj)
    {
        if (!SomeChosen)
        {
            SomeChosen = mFollow = true;
            Vector3 mouseInWorldPos = Camera.main.ScreenToWorldPoint(new Vector3(TouchManager.TouchPosition.x, TouchManager.TouchPosition.y, deptFromCamera));
            Vector3 thisObjPos = trans.position;
            // The grab offset is taken at the chunk's origin depth, so the chunk keeps its grip
            // point while following the touch.
            thisObjPos.z = Origin.z;
            relativeToPivot = thisObjPos - mouseInWorldPos;

            foreach (PairingModel model in models)
            {
                if (model.HasPair)
                {
                    model.Displace();
                }
            }
        }
    }

    /// <summary>
    /// Kada ostavimo parce.
    /// </summary>
    public override void NoMoreTouchOnMe()
    {
        if (mFollow)
        {
            base.NoMoreTouchOnMe();

            if (IsPlaceable())
            {
                // Chunks that already hold the targeted shadows are pushed back first, and the
                // raycasts are then redone so the pairs reflect the freed shadows.
                SolveChunkCollision();

                GameObject other = models[0].Pair;
                Vector3 otherPos = models[0].Pair.transform.position;

                // Snaps the chunk so that its first model sits on that model's pair, keeping the z
                // of the option area.
                trans.position = new Vector3(otherPos.x, otherPos.y, Singleton<PanoramaGame>.INSTANCE.optionArea.transform.position.z);

                foreach(PairingModel model in models)
                {
                    model.Place();
                }
            }
            else
            {
                // Ne moze da se postavi.
                foreach(PairingModel model in models)
                {
                    if(model.HasPair) 
                    {
                        model.Displace();
                    }
                }
                BackToOrigin();
            }
        }
    }

    /// <summary>
    /// Do you want to know if you can place this chunk?
    /// </summary>
    /// <returns>True if you can.</returns>
    private bool IsPlaceable()
    {
        // Every model must find a shadow; on the first failure, that model and all before it drop
        // their pairs.
        for (int i = 0; i < models.Length; i++)
        {
            if (!models[i].IsPlaceable())
            {
                // Ugasimo prethodnike koje fizicki nismo dosli da povratimo
                for (int j = 0; j <= i; j++)
                {
                    models[j].Displace();
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Vidi da li si zauzet i nasilno  povrati nekom nevinom
    /// shadow-u taj pari
    /// </summary>
    private void SolveChunkCollision()
    {
        bool displaceHappend = false;
        foreach (PairingModel model in models)
        {
            // A pair tagged as a PairingModel is another chunk's model, so that whole chunk is
            // sent back.
            if (model.Pair != null && model.Pair.tag == PairingModel.TAG)
            {
                displaceHappend = true;
                model.Pair.GetComponent<PairingModel>().Chunk.Displace();
            }
        }

        if (displaceHappend)
        {
            IsPlaceable();
        }
    }

    /// <summary>
    /// Vrati se natrag kada te niko ne voli.
    /// </summary>
    public void Displace()
    {
        foreach (PairingModel model in models)
        {
            model.Displace();
        }
        BackToOrigin();
    }

    /// <summary>
    /// Izracunaj novi boundary pared njegove deteta.
    /// </summary>
    /// <returns>Novi boundary kvadar.</returns>
    public Bounds CountBounds()
    {
        if (models != null)
        {
            // The size runs from the first model's min to the last model's max. This assumes
            // models are ordered left to right and the array is not empty.
            Vector3 lastMax = models[models.Length - 1].collider.bounds.max;
            Vector3 firstMin = models[0].collider.bounds.min;
            Vector3 center = 0.5f * (models[0].collider.bounds.center + models[models.Length - 1].collider.bounds.center);
            Vector3 size = lastMax - firstMin;
            bounds = new Bounds(center, size);
        }
        return bounds;
    }

    public void AddModel(PairingModel pModel, int pIndex) 
    {
        // Indices outside the array are ignored without registering the model or its touch events.
        if (pIndex >= 0 && pIndex < models.Length) 
        {
            pModel.transform.parent = Trans;
            pModel.model.TouchBeganEvent  += OnTouchBegan;
            pModel.model.TouchMovedEvent += OnTouchMoved;
            models[pIndex] = pModel;
            pModel.Chunk = this;
        }
    }
}
