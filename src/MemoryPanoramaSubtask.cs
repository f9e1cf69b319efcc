/*
 * Sets up and runs a memory round in which models are shown on a flip desk, hidden, and then
 * rebuilt by the player from option stacks. Start clears the solution chariot, loads a model into
 * each proxy spot under the desk's temporary holder, and copies that holder onto the chariot
 * before flipping the desk. It then adds the platforms and lays out the options. The rest runs on
 * audio callbacks: the short instruction's start calls the desk's ShowSolution, and Evaluate
 * scores once enough models are placed. The solution audio's start removes the options and shows
 * the chariot, and its end calls End.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MemoryPanoramaSubtask : PanoramaSubtask
{
    /// <summary>
    /// Found by the "green" tag in CreateLayout; it holds the model instances and platform copies
    /// as temporary children and decides how many models are placed and whether they match.
    /// </summary>
    protected FlipDesk mFlipDesk;

    /// <summary>
    /// Keyed by resource name with one entry per distinct model type; ReplaceProxies fills it and
    /// ShowOptions removes each key as it places that option, leaving it empty.
    /// </summary>
    protected Dictionary<string, GameObj> mPrototypes;

    private SolutionChariot mSolutionChariot;
    /// <summary>
    /// Two rows made in ShowOptions (original options and their stack copies); both are destroyed
    /// when the solution audio starts.
    /// </summary>
    private Transform[] mRowsWithOptions;

    /// <summary>
    /// Passed to the flip desk only when positive and logged as "showTime"; the same value is also
    /// the delay that End uses.
    /// </summary>
    public float TimeToShowSolution = 6;

    public MemoryPanoramaSubtask()
    {
        mSubtaskType = SubtaskType.MemoryPanoramaSubtask;
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        mSolutionChariot = (Task as MemoryPanoramaTask).SolutionChariot;
        // Removes any solution row left on the chariot from an earlier round before a new copy is
        // placed.
        mSolutionChariot.ClearBoard();

        // A fresh dictionary each round, so the options reflect only the model types used now.
        mPrototypes = new Dictionary<string, GameObj>();
        ReplaceProxies();
        // The chariot copy is taken after ReplaceProxies has parented the instances, with their
        // contexts, under the desk's temporary holder, and before PreparePlatforms adds its
        // platform copies there.
        mSolutionChariot.PlaceSolutionOnBoard(mFlipDesk.TmpObjParent);
        mFlipDesk.InstantFlip();

        PreparePlatforms(Layout);
        // Options are sized against the first proxy's transform.
        ShowOptions(mPrototypes, Layout.proxies[0].transform);

        // to allow combining them
        Layout layout = mFlipDesk.TmpObjParent.gameObject.AddComponent<Layout>();
        // Sharing the instances array lets CombineChildren work on the desk's objects.
        layout.instances = Layout.instances;
        CombineChildren(layout);

        Instruction();

        // Evaluate and RepeatInstruction do nothing until this flag is set, so it is set only
        // after setup is complete.
        evaluating = true;

        AddInfo("showTime", TimeToShowSolution.ToString());
    }

    protected override void CreateLayout()
    {
        base.CreateLayout();

        GameObject spot = GameObject.FindGameObjectWithTag("green");
        mFlipDesk = spot.GetComponent<FlipDesk>();
        mFlipDesk.Restart();

        // A zero or negative value leaves the desk's own show time unchanged.
        if (TimeToShowSolution > 0)
            mFlipDesk.TimeToShowSolution = TimeToShowSolution;
    }

    protected override void ReplaceProxies()
    {
        // Makes the dictionary if ReplaceProxies runs before Start has created one.
        if (mPrototypes == null)
            mPrototypes = new Dictionary<string, GameObj>();

        GameObject proxy = null, model = null;
        Transform instanceTrans = null;
        GameObject reference = App.INSTANCE.referenceObject;

        Layout.instances = new GameObject[Layout.proxies.Length];
        int rowIndex = 0;
        float howTimesBigger = 1;

        for (int index = 0; index < Layout.proxies.Length; index++)
        {
            proxy = Layout.proxies[index];

            // RowPattern repeats along the proxies; with a pattern of length 3, proxy 4 uses
            // RowPattern[1].
            rowIndex = RowPattern[index % RowPattern.Length];
            string name = modelsTypes[rowIndex];
            model = Resources.Load(name) as GameObject;

            // Only the first instance of each type becomes a prototype, so pattern {0,1,0} yields
            // two options.
            if (!mPrototypes.ContainsKey(name))
                mPrototypes.Add(name, model.GetComponent<GameObj>());
        
            model = GameObject.Instantiate(model) as  GameObject;
            model.name = name;

            instanceTrans = model.transform;
            // The shown instance gets no collider, so touches and raycasts pass it.
            model.collider.enabled = false;
            // Scale ratio to the reference object; a proxy x scale of 2 against a reference of 1
            // gives 2.
            howTimesBigger = (proxy.transform.localScale.x / reference.transform.localScale.x);

            mFlipDesk.AddTmpChild(instanceTrans);
            ReplacingSubtask.AdjustToRefObject(instanceTrans, proxy.transform, reference, howTimesBigger);

            // Contains platforms, they will be used on in Memory Task for FlipDesk.PatternAsInstanceContext
            Layout.instanceContext[index].transform.parent = instanceTrans;

            Layout.instances[index] = model;

            proxy.gameObject.SetActive(false);
        }
    }

    protected void ShowOptions(Dictionary<string, GameObj> models, Transform proxy) 
    {
        Dictionary<string, GameObj>.KeyCollection keys = models.Keys;
        bool isFirstPlaced = true;
        float halfDistance = 0;
        float distance = 0;

        // The horizontal gap between the first two proxies is the option spacing, so at least two
        // proxies are needed.
        Vector3 position = mLayout.proxies[0].transform.position;
        float xA = position.x;

        position = mLayout.proxies[1].transform.position;
        float xB = position.x;

        distance = Mathf.Abs(xA - xB);

        // With an even count there is no centre slot, so the first pair sits at plus and minus
        // half the gap.
        if (models.Count % 2 == 0)
        {
            halfDistance = distance / 2;
            isFirstPlaced = false;
        }

        mRowsWithOptions = new Transform[2];
        mRowsWithOptions[0] = new GameObject("RowWithOptions").transform;
        mRowsWithOptions[1] = new GameObject("SecondRow").transform;

        Transform rowWithOptions = mRowsWithOptions[0];
        Transform secondRow = mRowsWithOptions[1];
        Transform root = Proxy.Trans;
        Vector3 posVector = Singleton<PanoramaGame>.INSTANCE.bottomRowSpot.position;

        secondRow.position = rowWithOptions.position = posVector;

        secondRow.parent = rowWithOptions.parent = root;

        float x = posVector.x;

        int next = 0;
        Transform instance = null;
        GameObj gm = null;
        StackOfModels sm = null;

        while (models.Count > 0)
        {
            // KeyCollection is a live view of the dictionary, so ElementAt picks among the keys
            // still left after earlier removals.
            next = Rand.Int(0, models.Count);
            string name = keys.ElementAt(next);
            
            gm = GameObject.Instantiate(models[name]) as GameObj;
            gm.name = name; 
            instance = gm.transform;
            instance.parent = rowWithOptions;

            // A factor of 1 sizes each option like the reference proxy, not scaled up.
            ReplacingSubtask.AdjustToRefObject(instance, proxy, App.INSTANCE.referenceObject, 1);

            // The count drops by one per pass; with 3 types and a gap of 2 the options land at x,
            // x+2 and x-2, and with 4 types at x+1, x-1, x+3 and x-3.
            if (isFirstPlaced)
            {
                instance.position = posVector;
                halfDistance += distance;
                isFirstPlaced = false;
            }
            else
            {
                if (models.Count % 2 == 0)
                    posVector.x = x + halfDistance;
                else
                {
                    posVector.x = x - halfDistance;
                    halfDistance += distance;
                }

                instance.position = posVector;
            }

                // Each option becomes a stack; touching it hands out a draggable model built from
                // gm.
                sm = gm.gameObject.AddComponent<StackOfModels>();
                Bounds bounds = sm.collider.bounds;
                bounds.SetMinMax(gm.collider.bounds.min, gm.collider.bounds.max);
                sm.Init(gm, mFlipDesk);

                // A second stack at the same spot goes into the second row, giving each type two
                // touchable stacks.
                StackOfModels copy = GameObject.Instantiate(sm, instance.position, Quaternion.identity) as StackOfModels;
                copy.name = sm.name;
                bounds = copy.collider.bounds;
                bounds.SetMinMax(gm.collider.bounds.min, gm.collider.bounds.max);
                copy.Init(gm, mFlipDesk);
                copy.transform.parent = secondRow;

            models.Remove(name);
        }

        Transform panoramaTransform = GameObject.FindGameObjectWithTag("0").transform;

        // Setting parent keeps the world transform, so the row is reset relative to the object
        // tagged "0" and keeps that world placement when moved under Proxy.Trans.
        secondRow.parent = panoramaTransform;
        secondRow.localScale = Vector3.one;
        secondRow.localPosition = Vector3.zero;
        secondRow.parent = Proxy.Trans;
    }

    private void PreparePlatforms(Layout layout) 
    {
        // Platform copies take the top row's y and z but keep each original's x, so they line up
        // above the desk slots.
        Vector3 position = Singleton<PanoramaGame>.INSTANCE.topRowSpot.transform.position;

        GameObject platformGO = null;

        foreach (GameObject platform in layout.instanceContext)
        {
            platformGO = GameObject.Instantiate(platform) as GameObject;
            platformGO.name = "platform";
            Transform platformT = platformGO.transform;
            Transform platformModel = platform.transform;

            platformT.parent = platformModel.parent;
            // The copy is named "platform" and has a live collider; RememberedModel drops a model
            // only when its ray hits an object with that name.
            platformT.position = new Vector3(platformModel.position.x, position.y, position.z);
            platformT.localScale = platformModel.localScale;
           
            // prevents raycast hit when putting model
            platform.collider.enabled = false;

            // Sets platforms in temp place in FlipDesk
            mFlipDesk.AddTmpChild(platformT);
        }
    }

    public override void Instruction()
    {
        // This subtask is an observer, so the start of this clip reaches NotifyOnAudioPlay and
        // shows the solution on the desk.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("PanoramaGame_MemoryTask_ShortInstruction"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, this });
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceHalfSec);
        Singleton<Bell>.INSTANCE.RingBellInstruction();
    }

    public override void RepeatInstruction()
    {
        // Replays only the short instruction, without the silence or the bell, and only while a
        // round is open.
        if (evaluating)
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("PanoramaGame_MemoryTask_ShortInstruction"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE, this });
    }

    public override void Evaluate()
    {
        // Scoring starts only when the desk reports as many placed models as there are instances;
        // SamePattern writes the correct count into mSuccessful.
        if (evaluating)
            if (mFlipDesk.AllPlaced(mLayout.instances.Length))
            {
                evaluating = false;
                mPlayed = mLayout.instances.Length;
                if (mFlipDesk.SamePattern(Layout.instances, out mSuccessful, this, true))
                    FinishedCorrectly();
                else
                    FinishedIncorrectly();
            }
    }

    public override void PrepareShowSolution()
    {
        // Both observers receive the play and finish events for this clip by name.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PanoramaGame_MemoryTask_Solution", new List<IAudioObserver>() { this, Singleton<MouseMouth>.INSTANCE });
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        if (pAudioBox.Name == "PanoramaGame_MemoryTask_ShortInstruction")
            mFlipDesk.ShowSolution();
        else if (pAudioBox.Name == "PanoramaGame_MemoryTask_Solution")
        {
            // Removes both option rows so no more stacks can be touched while the solution is
            // shown.
            for (int i = 0; i < mRowsWithOptions.Length; i++)
                GameObject.Destroy(mRowsWithOptions[i].gameObject);

            mSolutionChariot.ComeToView();
        }

        base.NotifyOnAudioPlay(pAudioBox);
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        // The round ends when the solution clip finishes, not when it starts.
        if (pAudioBox.Name == "PanoramaGame_MemoryTask_Solution")
            End();

        base.NotifyOnAudioFinish(pAudioBox);
    }

    public override void End()
    {
        base.End();

        // With any mistake the chariot stays in view for 5 s and then hides (for example, 3 of 4
        // correct); with none, its board is cleared at once.
        float duration = 5;
        if (mSuccessful < mPlayed)
            mSolutionChariot.Invoke("GoAway", duration);
        else
            mSolutionChariot.ClearBoard();

        WaitToNotifyTaskOnEnd(2.0f, duration, 1.5f);
    }

    public override void Destroy()
    {
        // Clears the desk's placed objects before the base teardown.
        mFlipDesk.ClearTheGround();

        base.Destroy();
    }
}
