/*
 * Runs a rotation round. Every house in the row gets one random starting yaw, and one house is
 * lifted out into the crane cage, which is set to a random extra yaw. The child then drags the
 * cage to turn the house back. A touch that ends on an invisible copy left at the house's slot,
 * soon after the cage touch began, triggers Evaluate. A right answer lowers the cage and ends on
 * landing, while on the solution path audio callbacks rotate the cage back, point arrows and then
 * lower it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RotateSubtask : RowSubtask
{
    public RotateSubtask() { mSubtaskType = SubtaskType.RotateSubtask; }

    protected Layout mOptions;

    private float mRandomStartingRotation = 0;
    private GameObject mInteractableHouse;
    private List<Vector3> mPositionsToShowSolution;
    private List<GameObject> mSolutionArrows;

    private static Vector3 sSolutionArrowShift = new Vector3(0, 1f, -2f);

    public override void Start()
    {
        // The arrow may still be active from a previous subtask, so it is returned to the pool
        // first.
        if (Singleton<RowGame>.INSTANCE.SolutionArrow.activeInHierarchy)
        {
            GOPool.INSTANCE.PutToPool(Singleton<RowGame>.INSTANCE.SolutionArrow);
        }

        base.Start();



        if (!IsContentSet) DefaultSetting();

        CreateLayout();

        // Reset destroys any house still in the cage, clears landing handlers and re-enables
        // dragging before a new house is loaded.
        Singleton<Crane>.INSTANCE.Reset();


        rowPattern = MaterializeAbstractPattern();
        
        ReplaceProxies();
        PrepareModelForSelection();


        CombineChildren(Layout);

        evaluating = true;
    }



    private float RandomRotation()
    {
        int[] angles = new int[] { 90, 180, 270 };

        return angles[Rand.Int(0, 2)];
    }

    private float RandomStartingRotation()
    {
        int[] angles = new int[] { 0, 90, 180, 270 };

        return angles[Rand.Int(0, 3)];
    }

    public override void DefaultSetting()
    {
        base.DefaultSetting();

        if (layoutResPath == string.Empty) layoutResPath = "panorama/layout/objectsInRow_8";
        // Model types are always replaced by two houses, so pattern values must be 0 or 1. Only an
        // empty layout path gets the default.
        modelsTypes = new string[] { "common/buildings/house_0", "common/buildings/house_1" };
    }

    private void PrepareModelForSelection()
    {
        int selectedObjIndex = Rand.Int(0, Layout.instances.Length);

        int patternOfChosen = rowPattern[selectedObjIndex % rowPattern.Length];

        // Remove contextual helper
        if(Layout.instanceContext[selectedObjIndex] != null)
        {
            Layout.instanceContext[selectedObjIndex].gameObject.SetActive(false);
        }

        // The house leaves the row, and its slot is nulled so CombineChildren leaves it as a
        // separate object.
        mInteractableHouse = Layout.instances[selectedObjIndex];
        Layout.instances[selectedObjIndex] = null;

        // The receptor is cloned before the crane loads the house, so the clone sits at the
        // house's row position.
        PrepareTouchDownReceptor(mInteractableHouse);

        //Put the house into the crane...
        if(Singleton<Crane>.INSTANCE != null)
        {
            float angle = RandomRotation();
            // The crane moves to the house's x, then the house is loaded and the cage is set to
            // this random yaw.
            Singleton<Crane>.INSTANCE.SetCraneToHoldModel(mInteractableHouse, Quaternion.Euler(new Vector3(0, angle, 0)));
        }

        NoteHousesSameAsChosenOne(selectedObjIndex, patternOfChosen);
    }

    /// <summary>
    /// This adds a collider to a model, which will act as touch down receptor
    /// After he detector receives touch touch down...rotation check can be done
    /// </summary>
    private void PrepareTouchDownReceptor(GameObject pChosenModel)
    {
        GameObject chosenModel = GameObject.Instantiate(pChosenModel) as GameObject;

        GameModel gameModel = chosenModel.GetComponent<GameModel>();
        if(gameModel != null)
        {
            gameModel.transform.parent = Proxy.Trans;

            // the TD receptor collider has to be in the back of the model => shift in x
            Bounds b = gameModel.collider.bounds;
            Vector3 shift = b.extents;
            // Only the y extent is kept, so the copy sits half the collider's height lower. For
            // example, extents (1, 1.5, 1) give a shift of (0, 1.5, 0).
            shift.z = shift.x = 0;

            gameModel.transform.position = pChosenModel.transform.position - shift;

            gameModel.CutGutsOut();

            gameModel.name = "TouchDownReceptor";
            TouchDetector detector = gameModel.gameObject.AddComponent<TouchDetector>();
            // The copy's TouchDetector reports touch ends to DetectorTouchEnd. Without a
            // GameModel, the copy is destroyed instead.
            detector.OnTouchEndedAction += DetectorTouchEnd;
        }
        else Destroy(chosenModel);
    }

    private void NoteHousesSameAsChosenOne(int pRandIndex, int pPatternOfChosen)
    {
        GameModel gameModel = null;
        mPositionsToShowSolution = new List<Vector3>();

        for (int i = 0; i < Layout.instances.Length;++i)
        {
            // For example, pattern {0,1} over 8 houses with index 3 chosen (value 1) notes houses
            // 1, 5 and 7, using each one's TopLevel position.
            if (i != pRandIndex && rowPattern[i % rowPattern.Length] == pPatternOfChosen)
            {
                gameModel = Layout.instances[i].GetComponent<GameModel>();

                if (gameModel != null && gameModel.TopLevel != null)
                {
                    mPositionsToShowSolution.Add(gameModel.TopLevel.position);
                }
            }
        }
    }


    protected override void CreateLayout()
    {
        base.CreateLayout();

        Layout.transform.position = Singleton<RowGame>.INSTANCE.topRowSpot.transform.position;
    }

    protected override void ReplaceProxies()
    {
        mRandomStartingRotation = RandomStartingRotation();

        GameObject proxy = null;
        GameObject replacing = null;

        var refObject = PersistentSingleton<App>.INSTANCE.referenceObject;

        Layout.instances = new GameObject[Layout.proxies.Length];

        int modelTypeNr = 0;

        float nScale = 1;

        for (int i = 0; i < Layout.proxies.Length; ++i)
        {

            proxy = Layout.proxies[i];

            modelTypeNr = rowPattern[i % rowPattern.Length];

            GameObject newModel = Resources.Load(modelsTypes[modelTypeNr]) as GameObject;
            replacing = GameObject.Instantiate(newModel) as GameObject;

            // All houses share one starting yaw, which Evaluate later treats as the correct
            // answer.
            replacing.transform.rotation = Quaternion.Euler(new Vector3(0,mRandomStartingRotation,0));
            replacing.collider.isTrigger = true;

            nScale = proxy.transform.localScale.x / refObject.transform.localScale.x;

            ReplacingSubtask.AdjustToRefObject(replacing.transform, proxy.transform, refObject, nScale);

            replacing.transform.parent = proxy.transform.parent;
            Layout.instances[i] = replacing;

            proxy.gameObject.SetActive(false);
        }
    }

    public void DetectorTouchEnd(TouchDetector pDetector)
    {
        float lastTouch = Singleton<Crane>.INSTANCE.LastTouchTime, now = Time.time;
        // This counts only while the cage touch is still active and began under 0.7 seconds ago. A
        // start at 10.0 accepts an end at 10.5 but not one at 10.8.
        if (Singleton<Crane>.INSTANCE.ContinuousTouch && lastTouch + 0.7f > now)
        {
            Evaluate();
            pDetector.OnTouchEndedAction -= DetectorTouchEnd;
            Destroy(pDetector.gameObject);
        }
    }

    public override void Evaluate()
    {
        if (evaluating)
        {
            evaluating = false;

            // Dragging is turned off so the judged yaw can no longer change.
            Singleton<Crane>.INSTANCE.IsUserManipulationAllowed = false;
            
            int finalAnswer = 0;
            float houseRot = mInteractableHouse.transform.eulerAngles.y;
            AddInfo("correctRot", mRandomStartingRotation.ToString());
            AddInfo("houseRot", mInteractableHouse.name+"_rot-"+houseRot);

            // Within 44 degrees either way passes, and a second check handles wraparound. With a
            // start of 0 and a house at 350, the first test fails but the second passes, since 350
            // - 360 - 0 = -10.
            if(Mathf.Abs(houseRot-mRandomStartingRotation) < 44f || Mathf.Abs(houseRot-360-mRandomStartingRotation) < 44f)
            {
                FinishedCorrectly();
            }
            else FinishedIncorrectly();
        }
    }

    public override void Finished()
    {
        // The play is counted here, so every path that calls Finished counts it once.
        IncreasePlayed();
        base.Finished();
    }

    public override void FinishedCorrectly()
    {
        Finished();

        IncreaseSkill();
        IncreaseSuccessful();

        Singleton<FeedbackManager>.INSTANCE.PositiveFeedback(false);

        PutTheHouseOnCorrectPlace();
    }

    public override void PrepareShowSolution()
    {
        // Exactly one matching house picks the singular clip, and any other count, zero included,
        // picks the plural one. Playback of either clip calls ShowSolution through
        // NotifyOnAudioPlay.
        if (mPositionsToShowSolution.Count == 1)
        {
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio("RowGame_RotateTask_Solution_IWillRotateSingular", new List<IAudioObserver>() { this, Singleton<MouseMouth>.INSTANCE });
        }
        else
        {
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio("RowGame_RotateTask_Solution_IWillRotate", new List<IAudioObserver>() { this, Singleton<MouseMouth>.INSTANCE });
        }
    }

    public override void ShowSolution(int choice = 0)
    {
        // Point arrow
        Invoke("PointArrows", 2.5f);
        
        // Solution - show how its done
        Singleton<Crane>.INSTANCE.RotateCage(Vector3.zero, null);
        // The cage turns to zero local rotation, and playback of this clip lowers it through
        // PutTheHouseOnCorrectPlace. The arrows appear 2.5 seconds after this call.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("RowGame_RotateTask_Solution_HousesFormPattern", new List<IAudioObserver>() { this, Singleton<MouseMouth>.INSTANCE });
    }

    private void PointArrows()
    {
        if(mPositionsToShowSolution != null)
        {
            if(mSolutionArrows == null) mSolutionArrows = new List<GameObject>(mPositionsToShowSolution.Count);

            GameObject go = null;
            for(int i = 0;i < mPositionsToShowSolution.Count;++i)
            {
                go = GOPool.INSTANCE.InstantiateGORequest(Singleton<RowGame>.INSTANCE.SolutionArrow);
                // Each arrow floats 1 up and 2 toward negative z from a matching house's top.
                go.transform.position = mPositionsToShowSolution[i] + sSolutionArrowShift;
                mSolutionArrows.Add(go);
            }
        }
    }

    private void PutTheHouseOnCorrectPlace()
    {
        Singleton<Crane>.INSTANCE.OnCageLanded += ModelAtRightPlace;
        Singleton<Crane>.INSTANCE.PutCageToGround();
    }

	public override void HideSolution(int pChosenSolution) {
        HideArrows();
	}

    public void ModelAtRightPlace()
    {
        End();
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        if(pAudioBox.Name == "RowGame_RotateTask_Solution_IWillRotate" || pAudioBox.Name == "RowGame_RotateTask_Solution_IWillRotateSingular")
        {
            ShowSolution();
        }
        else if(pAudioBox.Name == "RowGame_RotateTask_Solution_HousesFormPattern")
        {
            PutTheHouseOnCorrectPlace();
        }
        else
        {
            base.NotifyOnAudioPlay(pAudioBox);
        }
    }

    public override void InvokeMethod(string pMethodName)
    {
        switch(pMethodName)
        {
            case "PointArrows":
                PointArrows();
                break;
            default:
                base.InvokeMethod(pMethodName);
                break;
        }
    }

    public override void End()
    {
        base.End();
		WaitToNotifyTaskOnEnd(2, 6, 1);
    }

    public override void Destroy()
    {
        HideArrows();
        base.Destroy();
    }

    private void HideArrows()
    {
        if(mSolutionArrows != null)
        {
            for(int i = 0;i < mSolutionArrows.Count;++i)
            {
                if (mSolutionArrows[i] != null)
                {
                    GOPool.INSTANCE.PutToPool(mSolutionArrows[i]);
                }
            }
            // Clearing after pooling keeps a second call, such as HideSolution followed by
            // Destroy, from pooling the same arrows again.
            mSolutionArrows.Clear();
        }
    }

}
