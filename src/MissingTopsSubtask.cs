/*
 * Runs a round in which the top levels of some models are hidden and the player puts matching tops
 * back. Start loads a model into each proxy and clones the layout as a task row at the bottom
 * spot. It hides the tops of randomly chosen task-row models and moves the untouched models into a
 * combined static row. Copies of the hidden tops, plus some rotated decoys, become draggable
 * options. Evaluate scores once the number of placed options equals the number of hidden tops. On
 * the solution audio, ShowSolution sends every option not placed correctly back to its origin, and
 * TopsBack then moves matching tops onto the open models one by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissingTopsSubtask : PanoramaSubtask
{
    /// <summary>
    /// Caps both the number of hidden tops and the total number of options.
    /// </summary>
    public const int MAX_MISSING_TOPS = 6;    

    /// <summary>
    /// Caps the decoys; since each hidden top yields at most one decoy, 2 hidden tops with this set
    /// to 3 give at most 2.
    /// </summary>
    public int MaxNumberOfConfusionTops;

    /// <summary>
    /// How many tops will be hidden from models' task row.
    /// Values below 1 pick a random count; the maximum is 6.
    /// </summary>
    public int HowManyTopsAreMissing = -1;

    /// <summary>
    /// Task Row: models standing on the table, some of them without tops on them.
    /// </summary>
    protected Layout mTaskRow;

    /// <summary>
    /// Array of hidden Tops
    /// </summary>
    protected GameObject[] mHiddenTops;

    /// <summary>
    /// Contains references to Model Tops which replace Tops which are hidden
    /// </summary>
    protected List<ModelTop> mRightOptionTops;

    /// <summary>
    /// Contains references to all Model Tops as options.
    /// </summary>
    protected List<ModelTop> mAllOptionTops;

    public MissingTopsSubtask()
    {
        mSubtaskType = SubtaskType.MissingTopsSubtask;
    }
    #region Custome functions

    protected override void ReplaceProxies()
    {
        GameObject proxy = null, model = null;
        GameObject reference = App.INSTANCE.referenceObject;

        Layout.instances = new GameObject[Layout.proxies.Length];
        int rowIndex = 0;
        float howTimesBigger = 1;

        for (int index = 0; index < Layout.proxies.Length; index++)
        {
            proxy = Layout.proxies[index];

            rowIndex = RowPattern[index % RowPattern.Length];
            model = Resources.Load(modelsTypes[rowIndex]) as GameObject;
            model = GameObject.Instantiate(model) as GameObject;
            // The collider stays but becomes a trigger.
            model.collider.isTrigger = true;
            // Scale ratio to the reference object; a proxy x scale of 1.5 against a reference of 1
            // gives 1.5.
            howTimesBigger = (proxy.transform.localScale.x / reference.transform.localScale.x);
            ReplacingSubtask.AdjustToRefObject(model.transform, proxy.transform, reference, howTimesBigger);
            model.transform.parent = proxy.transform.parent;
            // HideTops copies this tag onto each hidden top.
            model.tag = "green";
            Layout.instances[index] = model;

            proxy.gameObject.SetActive(false);
        }
    }

    protected void CreateTaskRow() 
    {
        // HideTops and TopsBack work on this clone's instances, not on the original Layout.
        mTaskRow = Instantiate(Layout) as Layout;
        mTaskRow.name += " TaskRow";
        Transform trans = mTaskRow.transform;
        trans.parent = this.Layout.transform.parent;
        trans.position = Singleton<PanoramaGame>.INSTANCE.bottomRowSpot.position;
    }

    /// <summary>
    /// In pRow choose pHowMany randomly and hide Tops of models.
    /// </summary>
    /// <param name="pRow">Model row</param>
    /// <param name="pHowMany">How many Tops are hidden</param>
    protected GameObject[] HideTops(Layout pRow, int pHowMany) 
    {
        // how many models in pRow
        int pRowInstancesLength = pRow.instances.Length;
        // No more tops can be hidden than the row has models.
        if (pHowMany > pRowInstancesLength)
            pHowMany = pRowInstancesLength;

        // defaults to false
        bool[] hidden = new bool[pRowInstancesLength];
        // Stays true while every top hidden so far shares one name.
        bool isFirst = true;
        string name = string.Empty;
        int index = 0;
        int next = 0;
        GameObject[] ret = new GameObject[pHowMany];
        
        // Random retries continue until pHowMany distinct models are picked; the earlier clamp
        // guarantees enough models exist.
        while (index < pHowMany && index < pRowInstancesLength)
        {
            next = Rand.Int(0, pRowInstancesLength);

            if (!hidden[next])
            {
                hidden[next] = true;
                GameModel gm = pRow.instances[next].GetComponent<GameModel>();
                // A model whose top is hidden gets its collider back; TopsBack later uses that
                // flag to find these models.
                gm.collider.enabled = true;
                // The top is the last entry of the model's levels.
                ret[index] = gm.levels[gm.levels.Length - 1].gameObject;

                if (isFirst)
                {
                    if (name == string.Empty)
                        name = ret[index].name;
                    if (name != ret[index].name)
                        isFirst = false;

                    // second last top take:
                    // if the last one is the same as other tops,
                    // exchange with last captured index, which is not the same type
                    if (index + 1 == pHowMany && isFirst)
                    {
                        // With no break, the pick moves to the last model whose top name differs;
                        // for tops A,A,B,B with both picks A, the second pick ends at index 3. If
                        // every top shares one name, nothing changes.
                        for (int iNext = 0; iNext < pRowInstancesLength; iNext++)
                        {
                            gm = pRow.instances[iNext].GetComponent<GameModel>();
                            if (gm.levels[gm.levels.Length - 1].name != name)
                            {
                                hidden[next] = false;
                                next = iNext;
                                hidden[next] = true;
                                //points to another model which doesn't share type of the previous model's top level
                                ret[index] = gm.levels[gm.levels.Length - 1].gameObject;
                            }
                        }
                    }
                }

                // Hides the top while keeping it as a prototype for the options.
                ret[index].SetActive(false);

                // Carries the model's tag, set to "green" in ReplaceProxies, onto the hidden top.
                ret[index].tag = gm.tag;

                index++;
            }
        }

        // Models that keep their top move to a static row and leave null slots in pRow; with 6
        // models and 2 hidden, 4 slots are filled and the last 2 stay null.
        Layout bottomRow = new GameObject("staticInBottomRow").AddComponent<Layout>();
        Transform bottomLayoutTrans = bottomRow.transform;
        bottomLayoutTrans.parent = this.Trans;

        bottomRow.instances = new GameObject[pRowInstancesLength];
        int bottomRowIndex = 0;
        for (int i = 0; i < pRowInstancesLength; i++)
        {
            if (!hidden[i])
            {
                bottomRow.instances[bottomRowIndex] = pRow.instances[i];
                pRow.instances[i] = null;
                // Colliders are turned off so the complete models cannot take a top.
                bottomRow.instances[bottomRowIndex].collider.enabled = false;
                bottomRow.instances[bottomRowIndex].transform.parent = bottomLayoutTrans;

                bottomRowIndex++;
            }
        }

        CombineChildren(bottomRow);
        return ret;
    }
    
    /// <summary>
    /// Task choice options for user. Model which left the game:
    /// with or random without top.
    /// </summary>
    /// <param name="pHiddenTops">Prototype solution objects, without indexes</param>
    protected void ShowOptions(GameObject[] pHiddenTops)
    {
        // For preserving total number of options lower than 6
        // not necessary MissingTopsSubtask.MAX_MISSING_TOPS, 
        // but MissingTopsSubtask.MAX_MISSING_TOPS - HowManyMissing
        int gap = MAX_MISSING_TOPS - pHiddenTops.Length;

        // Decoys fill at most the room left under MAX_MISSING_TOPS, and no more than
        // MaxNumberOfConfusionTops; 2 hidden tops leave a gap of 4.
        if (gap > MaxNumberOfConfusionTops)
            gap = MaxNumberOfConfusionTops;

        GameObject go = null;
        Transform trans = null;
        ModelTop mt = null;

        for (int i = 0; i < pHiddenTops.Length; i++) 
        {
            // The clone starts inactive like its hidden source, so it is switched on and given a
            // kinematic, gravity-free rigidbody for dragging.
            go = GameObject.Instantiate(pHiddenTops[i]) as GameObject;
            go.name = pHiddenTops[i].name;
            go.SetActive(true);
            go.collider.enabled = true;
            go.AddComponent<Rigidbody>();
            go.rigidbody.isKinematic = true;
            go.rigidbody.useGravity = false;

            trans = go.transform;
            trans.parent = Proxy.transform.transform;
            // The original's world scale becomes the clone's local scale under Proxy.
            trans.localScale = pHiddenTops[i].transform.lossyScale;
            trans.rotation = pHiddenTops[i].transform.rotation;

            if (gap > 0)
            {
                GameModelTop gmt = go.GetComponent<GameModelTop>();

                if (gmt != null)
                {
                    // A decoy counts against the gap only when a rotated copy is actually
                    // returned; it goes only into the full option list.
                    GameObject copy = gmt.GetDifferentRotationCopy();
                    if (copy != null)
                    {
                        gap--;
                        mAllOptionTops.Add(copy.AddComponent<ModelTop>());
                    }
                }
            }

			mt = go.AddComponent<ModelTop>();
            mRightOptionTops.Add(mt);
            mAllOptionTops.Add(mt);            
        }

        float halfDistance = 0;
        float distance = 2;
        
        // Options are spaced 2 units apart around the centre of the option area's bounds.
        Vector3 position = Singleton<PanoramaGame>.INSTANCE.optionArea.renderer.bounds.center;

        bool isFirstOdd = mAllOptionTops.Count % 2 == 1;

        // An even count shifts the start half a gap left; 4 options land at c-1, c+1, c-3 and c+3,
        // and 3 options land at c, c+2 and c-2.
        if(!isFirstOdd)
            position.x -= (distance / 2);
        for (int index = 0; index < mAllOptionTops.Count; index++)
        {
            isFirstOdd = index % 2 == 1;
            trans = mAllOptionTops[index].transform;
            if (isFirstOdd)
            {
                // The z of each top's own position is kept.
                trans.position = new Vector3(position.x + halfDistance, position.y, trans.position.z);
            }
            else 
            {
                trans.position = new Vector3(position.x - halfDistance, position.y, trans.position.z);
                halfDistance += distance;
            }
        }
    }

    /// <summary>
    /// Every option with a model counts, decoys included, so 2 hidden tops with one right top and
    /// one decoy placed already returns true.
    /// </summary>
    public bool AreAllTopsPlaced() 
    {
        int placed = 0;
        for (int i = 0; i < mAllOptionTops.Count; i++)
            if (mAllOptionTops[i].GameModel != null)
                placed++;

        return placed == mHiddenTops.Length;
    }

    #endregion

    #region MonoBehaviour Function

	// Use this for initialization
    public override void Start() { 
        base.Start();

		// Both lists must exist before ShowOptions fills them.
		mAllOptionTops = new List<ModelTop>();
		mRightOptionTops = new List<ModelTop>();

        ReplaceProxies();
        CreateTaskRow();
        CombineChildren(Layout);

        int howMany = HowManyTopsAreMissing;
        // Picks a random count that grows with row size: Rand.Int(1, 2) plus a third of the task
        // row, so 9 models add 3.
        if (HowManyTopsAreMissing < 1)
            howMany = Rand.Int(1, 2) + (mTaskRow.instances.Length / 3);
        // Capped at 6, and HideTops further caps it at the row length.
        int maximum = howMany > MAX_MISSING_TOPS ? MAX_MISSING_TOPS : howMany;
        
        mHiddenTops = HideTops(mTaskRow, maximum);
        ShowOptions(mHiddenTops);

		evaluating = true;
	}

	#endregion


	#region TasakPanorama Function

    public override void Evaluate()
    {
        if (evaluating)
            if (AreAllTopsPlaced())
            {
				evaluating = false;
				int right = 0;
                ModelTop mt = null;
                List<string> rightTops = new List<string>();
                List<string> wrongTops = new List<string>();

                // Each top is logged with its y rotation; wrongly placed tops also name their
                // model, and options not placed are not logged.
                for (int index = 0; index < mAllOptionTops.Count; index++)
                {
                    mt = mAllOptionTops[index];
                    mt.collider.enabled = false;
                    if (mt.PlacedCorrectly)
                    {
                        right++;
                        rightTops.Add(mt.name + "_rot-" + mt.Trans.eulerAngles.y);
                    }
                    else if (mt.GameModel != null)
                        wrongTops.Add(mt.name + "_rot-" + mt.Trans.eulerAngles.y + "_placedOn-" + mt.GameModel.name);
                }

                AddInfo("correctTops", Stats.ArrayForStats(rightTops.ToArray()));
                AddInfo("incorrectTops", Stats.ArrayForStats(wrongTops.ToArray()));

                mSuccessful = right;
                // The round is correct only when every hidden top is matched; decoys never raise
                // the score.
                mPlayed = mHiddenTops.Length;

                if (right == mHiddenTops.Length)
                    FinishedCorrectly();
                else
                    FinishedIncorrectly();
            }
    }

    public override void PrepareShowSolution()
    {
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PanoramaGame_MissingTopsTask_Solution_ToRightSpots", new List<IAudioObserver>() { this, Singleton<MouseMouth>.INSTANCE });
    }

    public override void ShowSolution(int pChosenSolution = 0)
    {
        MultiMover mm = Proxy.gameObject.AddComponent<MultiMover>();
        mm.Init(new MultiMover.MultiMoverEvent(TopsBack));
        ModelTop mt = null;

		for (int index = 0; index < mAllOptionTops.Count; index++)
        {
            mt = mAllOptionTops[index];
            // Options placed wrongly or not placed both move back to their origin together, and
            // TopsBack runs when all have arrived.
            if (!mt.PlacedCorrectly)
            {
                SimpleMover sm = mt.gameObject.AddComponent<SimpleMover>();
                sm.Init(mt.transform, mt.Origin, new SimpleMover.MoverAction(mt.MovedToOrigin), 0.7f);
                mm.Movers.AddLast(sm);
            }
        }
        mm.Play(MultiMover.MoveType.AllAtOnce);
    }

    public void TopsBack(MultiMover pMultiMover) 
    {
        // Reuses the mover left by ShowSolution, clearing it and pointing its completion at
        // EndOnMovingDone.
        MultiMover mm = Proxy.GetComponent<MultiMover>();
        if (mm == null)
            mm = Proxy.gameObject.AddComponent<MultiMover>();
        mm.Movers.Clear();
        mm.Init(new MultiMover.MultiMoverEvent(this.EndOnMovingDone));

        GameModel gm = null;
        Transform gmTransform = null;
        ModelTop mt = null;
        foreach (GameObject go in mTaskRow.instances)
        {
            gm = null;
            // Slots of models that kept their tops were nulled in HideTops.
            if(go != null)
                gm = go.GetComponent<GameModel>();

            // An enabled collider marks a model whose top was hidden.
            if (gm != null && gm.collider.enabled)
            {
                gmTransform = gm.TopLevel;

                for (int index = 0; index < mAllOptionTops.Count; index++)
                {
                    mt = mAllOptionTops[index];
                    // The first unplaced or misplaced option whose top matches is sent there, and
                    // the search stops.
                    if (ModelTop.AreTwoTopsSame(gmTransform, mt.Trans) && !mt.PlacedCorrectly)
                    {
                        SimpleMover sm = mt.GetComponent<SimpleMover>();
                        if (sm == null)
                            sm = mt.gameObject.AddComponent<SimpleMover>();

                        sm.Init(mt.transform, gm.TopLevel.transform.position, 0.7f);
                        mm.Movers.AddLast(sm);
                        mt.GameModel = gm;
                        break;
                    }
                }
            }
        }

        // Tops move one after another, unlike the simultaneous return in ShowSolution.
        mm.Play(MultiMover.MoveType.OneByOne);
    }
    
    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        // The solution moves start together with the solution clip.
        if (pAudioBox.Name == "PanoramaGame_MissingTopsTask_Solution_ToRightSpots")
            ShowSolution(0);

        base.NotifyOnAudioPlay(pAudioBox);
    }

    public override void End()
    {
        base.End();
        WaitToNotifyTaskOnEnd(2.0f, 3f, 1.0f);
    }
    #endregion
}
