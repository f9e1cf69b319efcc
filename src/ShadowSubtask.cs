using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Podzadatak prebacivanja sa shadow-a na predmet.
/// </summary>
public class ShadowSubtask : PanoramaSubtask
{
    /// <summary>
    /// Test zastavica.
    /// </summary>
    public const bool TestFlag = true;
    /// <summary>
    /// Ovo je raspored predmeta kojima cemo popunjavati opcije.
    /// </summary>
    protected Layout mOptions;

    /// <summary>
    /// Sve parce u igri.
    /// </summary>
    protected Chunk[] mAllChunks;

    /// <summary>
    /// Koliko u najmanje ima Modela u jednoj parci?
    /// </summary>
    public int MinInChunk = 1;

    /// <summary>
    /// Koliko u najvise ima Modela u jednoj parci?
    /// </summary>
    public int MaxInChunk = 2;

    public ShadowSubtask() {mSubtaskType = SubtaskType.ShadowSubtask;}
    #region Leico

    /// <summary>
    /// Pocetak.
    /// </summary>
    public override void Start()
    {
        base.Start();    
        // Bad chunk limits fall back to the 1..2 default; the upper limit may not exceed the
        // number of proxies.
        if (MinInChunk < 1 || MinInChunk > MaxInChunk)
        {
            MinInChunk = 1;
        }  
        if (MaxInChunk > Layout.proxies.Length) 
        {
            MaxInChunk = 2;
        }

        // Order matters: the options are cloned from the layout before MakeShadows turns that
        // layout's instances into shadows.
        ReplaceProxies();
        ShowOptions();
        ScatterOptions(mAllChunks);
        MakeShadows(Layout);
        evaluating = true;
    }

    #endregion

    /// <summary>
    /// Zamenimo proxy-je sa stvarnim objektima.
    /// Ne stavljamo shado-ve.
    /// </summary>
    protected override void ReplaceProxies() 
    {
        GameObject proxy = null;
        GameObject model = null;
        GameObject referenceObject = PersistentSingleton<App>.INSTANCE.referenceObject;
        
        Layout.instances = new GameObject[Layout.proxies.Length];

        int indexOfSmall = 0;
        float scale = 1;
        for (int i = 0; i < Layout.proxies.Length; i++) 
        {            
            proxy = Layout.proxies[i];
            // Model types repeat cyclically following RowPattern; for example, with a pattern of
            // length 3, proxy 4 uses RowPattern[1].
            indexOfSmall = RowPattern[i % RowPattern.Length];
            
            model = Resources.Load(modelsTypes[indexOfSmall]) as GameObject;
            // Potencijalno nepotrebno kopiranje
            model = Instantiate(model) as GameObject;
            model.collider.isTrigger = true;
            
            // The scale is relative to the reference object; a proxy scaled 2 against a reference
            // of 1 gives 2.
            scale = proxy.transform.localScale.x / referenceObject.transform.localScale.x;
            ReplacingSubtask.AdjustToRefObject(model.transform, proxy.transform, referenceObject, scale);
            model.transform.parent = proxy.transform.parent;

            Layout.instances[i] = model;
            proxy.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Make touch shadows belongs to same row.
    /// </summary>
    /// <param name="pRow">One row.</param>
    protected void MakeShadows(Layout pRow) 
    {
        Renderer[] renderers = null;
        foreach (GameObject go in pRow.instances) 
        {
            renderers = go.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers) 
            {
                r.material = Singleton<PanoramaGame>.INSTANCE.shadowMaterial;
            }
        }
        CombineChildren(pRow);
    }

    /// <summary>
    /// Zameniti proxy-je sa right version-a.
    /// </summary>
    /// <returns>Chunkovi spremni za rasturanje.</returns>
    protected Chunk[] ShowOptions() 
    {
        // The options row is a copy of the layout, so each option model has a shadow at the same
        // index in Layout.instances.
        mOptions = Instantiate(Layout) as Layout;
        mOptions.name += " Options";
        Transform optionsTransform = mOptions.transform;
        optionsTransform.parent = Layout.transform.parent;
        optionsTransform.position = Singleton<PanoramaGame>.INSTANCE.bottomRowSpot.position;
        
        int elementCount = 0;
        int chunkSize = 1;
        int instancesCounter = mOptions.instances.Length;
        int chunkCounter = 0;
        mAllChunks = new Chunk[instancesCounter];
        Chunk chunk = null;
        Transform chunkTransform = null;
        while (elementCount < instancesCounter)
        {
            // Random chunk Size [MinInChunk, MaxInChunk]
            chunkSize = Rand.Int(MinInChunk, MaxInChunk + 1);
            // Ukoliko je viska nego sto nam je ostalo
            if (chunkSize > instancesCounter - elementCount)
            {
                // The last chunk is cut down to however many instances remain.
                chunkSize = instancesCounter - elementCount;
            }

            chunk = new GameObject("chunk_" + chunkCounter).AddComponent<Chunk>();
            chunk.models = new PairingModel[chunkSize];
            chunkTransform = chunk.transform;
            chunkTransform.position = mOptions.instances[elementCount].transform.position;
            chunkTransform.parent = Proxy.transform;
            for (int j = 0; j < chunkSize; j++) 
            {
                PairingModel model = mOptions.instances[elementCount].gameObject.AddComponent<PairingModel>();
                model.Init(Layout.instances[elementCount]);
                chunk.AddModel(model, j);
                ++elementCount;
            }
            mAllChunks[chunkCounter++] = chunk;
        }

        // Cisto za svaki slucaj 
        Chunk[] chunkArray = new Chunk[chunkCounter];
        for (int i = 0; i < chunkCounter; i++)
        {
            chunkArray[i] = mAllChunks[i];
        }
        mAllChunks = chunkArray;
        return mAllChunks;
    }

    /// <summary>
    /// Rasturanje parceta.
    /// </summary>
    /// <param name="pChunks">Parcad.</param>
    protected void ScatterOptions(Chunk[] pChunks)
    {
        // The gap between the first two chunks, doubled, becomes the horizontal spacing between
        // all of them; a single chunk has no gap and keeps its place.
        Bounds prevBounds = pChunks[0].CountBounds(), nextBounds = pChunks.Length > 1 ? pChunks[1].CountBounds() : new Bounds(prevBounds.max, Vector3.zero);

        float spacing = Mathf.Abs(prevBounds.max.x - nextBounds.min.x) * 2;

        float currentChunkHorOffset = prevBounds.min.x - spacing / 2.0f;

        // Maksimalna visina objekta.
        float potentialScatterVerticalPosUp = 0;

        for(int i = 0; i < mOptions.instances.Length; i++) 
        {
            if ( mOptions.instances[i].collider.bounds.size.y > potentialScatterVerticalPosUp) 
            {
                potentialScatterVerticalPosUp = mOptions.instances[i].collider.bounds.size.y;
            }
        }

        // Vertical room is half the option area's height minus the tallest option.
        potentialScatterVerticalPosUp = Singleton<PanoramaGame>.INSTANCE.optionArea.collider.bounds.extents.y - potentialScatterVerticalPosUp;

        float potentialScatterVerticalPosDown = potentialScatterVerticalPosUp;
        
        int chunksLen = pChunks.Length;
        int[] seq = new int[chunksLen];
        int curr = 0;
        // Postavimo da je seq[i] = -1, za svako i.
        for (int i = 0; i < chunksLen; i++) 
        {
            seq[i] = -1;
        }
        
        for(int i = 0; i < chunksLen; i++)
        {
            // Nadji prazno i.
            curr = Rand.Int(1, chunksLen) % chunksLen;
            while (seq[curr] != -1) 
            {
                curr++;
                curr %= chunksLen;
            }
            seq[curr] = i;
        }
        
        Chunk chunk;
        // Random vertical offset.
        float currentChunkVerOffset = 0;
        for (int i = 0; i < chunksLen; i++) 
        {
            chunk = pChunks[seq[i]];
            // Chunks alternate above and below the center line, each at 50–75% of the available
            // room.
            if (i % 2 == 0) 
            {
                currentChunkVerOffset = potentialScatterVerticalPosUp * (0.5f + Rand.Float() / 4);
            }
            else 
            {
                currentChunkVerOffset = potentialScatterVerticalPosDown * (0.5f + Rand.Float() / 4);
                currentChunkVerOffset *= -1;
            }
            
            chunk.Trans.position = new Vector3(currentChunkHorOffset + 
                                               chunk.models[0].collider.bounds.extents.x, 
                                               chunk.Trans.position.y + currentChunkVerOffset, 
                                               chunk.Trans.position.z);

            // The next chunk starts one spacing beyond this chunk's right edge.
            currentChunkHorOffset = chunk.CountBounds().max.x + spacing;
            chunk.Restart();
        }
    }

    /// <summary>
    /// Da li je ceo raspored pravilan.
    /// </summary>
    /// <returns>Da li je raspored pravilan.</returns>
    public bool AllPlaced() 
    {
        int placedNum = 0; 
        foreach(GameObject opt in mOptions.instances) {
            PairingModel model = opt.GetComponent<PairingModel>();
            // This counts placed models rather than correct ones; evaluation only starts once
            // every model sits on some shadow.
            if(model.HasPair) 
            {
                ++placedNum;
            }
        }
        return placedNum == mOptions.instances.Length;
    }

    /// <summary>
    /// Evaluate current solution.
    /// </summary>
    public override void Evaluate() 
    {
        if (evaluating && AllPlaced()) 
        {
            evaluating = false;
            int correctNum = 0;
            List<string> correctA = new List<string>();
            List<string> wrongA = new List<string>();            
            foreach (GameObject opt in mOptions.instances) 
            {
                PairingModel model = opt.GetComponent<PairingModel>();
                // Disabling the colliders freezes the answer once it has been scored.
                opt.collider.enabled = false;
                if (model.IsPlacedCorrectly) 
                {
                    ++correctNum;
                    correctA.Add(model.name);
                }
                else if(model.Pair != null)
                {
                    wrongA.Add(model.name + "_placedOn-" + model.Pair.name);
                }
            }

            AddInfo("correctObj", Stats.ArrayForStats(correctA.ToArray()));
            AddInfo("incorrectObj", Stats.ArrayForStats(wrongA.ToArray()));
            mSuccessful = correctNum;
            mPlayed = mOptions.instances.Length;
            if (correctNum == mOptions.instances.Length) 
            {
                FinishedCorrectly();
            }
            else 
            {
                FinishedIncorrectly();
            }
        }
    }

    /// <summary>
    /// Priprema panda da pokaze solution.
    /// </summary>
    public override void PrepareShowSolution()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Game_Solution_LookThisIsCorrect",new List<IAudioObserver>(new IAudioObserver[]{this, Singleton<MouseMouth>.INSTANCE}));
        return;
    }

    /// <summary>
    /// Pokazi objekte na pravo mesto.
    /// </summary>
    public override void ShowSolution(int pChosenSolution = 0) 
    {
        // First all misplaced chunks return to their origins together; BackInOptionArea then
        // carries them one by one to their right shadows.
        MultiMover mm = Proxy.gameObject.AddComponent<MultiMover>();
        mm.Init(BackInOptionArea);
        // Setamo kretanje za sve čankove
        foreach (Chunk chunk in mAllChunks) 
        {
            // Only a chunk's first model is checked, so a chunk counts as placed when its first
            // model is correct.
            if (chunk.models[0].Pair != chunk.models[0].RightShadow) 
            {
                SimpleMover mover = chunk.gameObject.AddComponent<SimpleMover>();
                mover.Init(chunk.trans, chunk.Origin, 0.7f);
                mm.Movers.AddLast(mover);
            }
        }
        mm.Play(MultiMover.MoveType.AllAtOnce);
    }

    /// <summary>
    /// Kada su sve parce vec odredisno mesto
    /// vracamo ih u options area i cuvamo.
    /// </summary>
    /// <param name="pMultiMover">Ovaj multi mover.</param>
    public void BackInOptionArea(MultiMover pMultiMover)
    {
        MultiMover mm = Proxy.GetComponent<MultiMover>();
        if (mm == null)
        {
            mm = Proxy.gameObject.AddComponent<MultiMover>();
        }
        mm.Movers.Clear();
        mm.Init(EndOnMovingDone);

        foreach (Chunk chunk in mAllChunks)
        {
            if (chunk.models[0].Pair != chunk.models[0].RightShadow)
            {
                SimpleMover mover = chunk.gameObject.GetComponent<SimpleMover>();
                if (mover == null)
                {
                    mover = chunk.gameObject.AddComponent<SimpleMover>();
                }

                Vector3 destination = chunk.models[0].RightShadow.transform.position;
                // z is halfway between the shadow and the chunk, so the chunk ends up drawn in
                // front of the shadow.
                destination = new Vector3(destination.x, destination.y,
                    (destination.z + chunk.trans.position.z) / 2);
                mover.Init(chunk.trans, destination, 0.7f);
                mm.Movers.AddLast(mover);
            }
        }
        mm.Play(MultiMover.MoveType.OneByOne);
    }

    #region IAudioObserver

    /// <summary>
    /// Ova funkcija se poziva kada se pokrene
    /// neki audio file kome se ovaj objekat pretplatio.
    /// </summary>
    /// <param name="pAudioBox">Informacije koje nam
    /// svi audio zajedno salju.</param>
    public override void NotifyOnAudioPlay(AudioBox pAudioBox) 
    {
        // The solution is shown once its announcement audio starts playing.
        if(pAudioBox.Name == "Game_Solution_LookThisIsCorrect")
        {
            ShowSolution(0);
        }
        base.NotifyOnAudioPlay(pAudioBox);
    }
    #endregion

    /// <summary>
    /// Kraj podzadatka.
    /// </summary>
    public override void End()
    {
        base.End();
        WaitToNotifyTaskOnEnd(2f, 3f, 1f);        
    }
}
