/*
 * A row-completion subtask. A row of models is built from a repeating pattern, one random instance
 * is hidden as the answer, and a question mark marks the gap. One option per entry of modelsTypes
 * is laid out on the bottom row, sized like the hidden answer. The first option the user touches
 * is moved into the gap and judged by name. The solution path queues audio whose play notification
 * starts ShowSolution, and End runs once the correct option has moved into place.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SelectRowSubtask : RowSubtask
{
    /// <summary>
    /// This is true when the user's skill for this subtask type is 0; the options then appear only
    /// when the instruction audio notifies this subtask.
    /// </summary>
    private bool mIsGradualInstruction = true;
    [XmlIgnore]
    public GameObject mRightObject;
    [XmlIgnore]
    public GameObject selectedObject;
    private int mChosenIndex;
    private GameObject[] mOptions;

    public SelectRowSubtask()
    {
        mSubtaskType = SubtaskType.SelectRowSubtask;
    }

    public override void Start()
    {
        // The type of models is parsed before Instruction, which passes it on to the task.
        mTypeOfModels = RowTask.TypeOfModelsFromString(TypeOfModelsStr);
        base.Start();
        CreateLayout();
        // A pattern from MaterializeAbstractPattern wins, and the random built-in pattern is only
        // a fallback. ReplaceProxies reads rowPattern, so this step must come first.
        rowPattern = MaterializeAbstractPattern();
        if (rowPattern == null)
        {
            rowPattern = SelectRowPattern();
        }
        ReplaceProxies();
        CombineChildren(Layout);
        mIsGradualInstruction = UserManager.CurrentUser.GetSkill(SubtaskType) == 0;
        if (!mIsGradualInstruction)
        {
            ShowOptions();
        }
        Instruction();
        evaluating = true;
    }

    /// <summary>
    /// Each pattern is a repeating list of indexes into modelsTypes; one of the four is chosen at
    /// random.
    /// </summary>
    protected int[] SelectRowPattern()
    {
        int[][] patterns = new int[][]{
            new int[] {1,2},
            new int[] {1,1,2,2},
            new int[] {1,2,0},
            new int[] {0,0,0,0,2,2,2,2}
        };
        return patterns[Rand.Int(0, patterns.Length)];
    }


    public override void Instruction()
    {
        ((RowTask)mTask).Instruction(mTypeOfModels);
    }
    
    public void HideArrows()
    {
        ((SelectRowTask)Task).AnimateOptionAreaArrows(false);
    }

    protected override void CreateLayout()
    {
        base.CreateLayout();
        Layout.transform.position = Singleton<RowGame>.INSTANCE.topRowSpot.transform.position;
    }

    protected override void ReplaceProxies()
    {
        GameObject proxy = null, copy;
        GameObject reference = PersistentSingleton<App>.INSTANCE.referenceObject;
        Layout.instances = new GameObject[Layout.proxies.Length];
        int patternModel = 0;
        float scaleFactor = 1.0f;

        for (int i = 0; i < Layout.proxies.Length; i++)
        {
            proxy = Layout.proxies[i];
            // The pattern repeats across the proxies. For example, six proxies with {1,2,0} get
            // models 1, 2, 0, 1, 2, 0.
            patternModel = rowPattern[i % rowPattern.Length];

            GameObject original = Resources.Load(modelsTypes[patternModel]) as GameObject;
            copy = GameObject.Instantiate(original) as GameObject;
            copy.name = original.name;

            // The factor is the proxy's size relative to the reference object: a proxy with x
            // scale 2 against a reference of 1 gives 2.
            scaleFactor = proxy.transform.localScale.x / reference.transform.localScale.x;
            ReplacingSubtask.AdjustToRefObject(copy.transform, proxy.transform, reference, scaleFactor);

            copy.transform.parent = proxy.transform.parent;
            Layout.instances[i] = copy;
            proxy.gameObject.SetActive(false);
        }

        // One random instance becomes the answer. Its slot is nulled and a question mark is placed
        // at its spot. It is kept hidden under this subtask so that its position and name can
        // serve for placing and checking the pick.
        mChosenIndex = Rand.Int(0, Layout.instances.Length);

        mRightObject = Layout.instances[mChosenIndex];
        Layout.instances[mChosenIndex] = null;

        ((SelectRowTask)Task).PlaceQuestionMark(mRightObject.transform.position);
        
        mRightObject.transform.parent = Trans;
        mRightObject.SetActive(false);
    }

    protected void ShowOptions()
    {
        GameObj copy = null;
        GameObject original = null;
        GameObject reference = mRightObject;
        GameObject systemReference = PersistentSingleton<App>.INSTANCE.referenceObject;
        Transform transform = null;
        
        float xOffset = 0f;
        float objectScale = 1f;
        float optionsSpacing = 2f;
        Vector3 origin = Singleton<RowGame>.INSTANCE.bottomRowSpot.transform.position;

        // True when the count is odd. With an even count the origin shifts half a spacing left so
        // the options stay centred.
        bool isOdd = modelsTypes.Length % 2 == 1;

        if (!isOdd)
            origin.x -= optionsSpacing / 2f;

        mOptions = new GameObject[modelsTypes.Length];
        for (int j = 0; j < modelsTypes.Length; j++)
        {
            // isOdd is reused here as the index's parity: even indexes go left and widen the
            // offset, odd ones go right. With four options and spacing 2, the offsets from the
            // shifted origin are 0, +2, -2, +4, which is -1, +1, -3, +3 from the row spot.
            isOdd = j % 2 == 1;

            original = Resources.Load(modelsTypes[j]) as GameObject;
            GameObject instance = GameObject.Instantiate(original) as GameObject;
            copy = instance.GetComponent<GameObj>();
            
            mOptions[j] = copy.gameObject;

            // Options take their scale from the hidden answer, so they match the row.
            objectScale = reference.transform.localScale.x / systemReference.transform.localScale.x;
            ReplacingSubtask.AdjustToRefObject(copy.transform, reference.transform, systemReference, objectScale);

            copy.transform.parent = reference.transform.parent;
            copy.name = original.name;

            transform = copy.transform;
            Vector3 position = origin;
            if (isOdd)
            {
                position.x += xOffset;
            }
            else
            {
                position.x -= xOffset;
                xOffset += optionsSpacing;
            }

            transform.position = position;
            // Both touch start and drag count as selecting.
            copy.TouchBeganEvent += new GameObj.TouchAction(SelectObject);
            copy.TouchMovedEvent += new GameObj.TouchAction(SelectObject);
        }
    }

    public void SelectObject(GameObj pGO)
    {
        // evaluating gates selection, and Evaluate clears it, so only the first pick counts.
        if (evaluating)
        {
            selectedObject = pGO.gameObject;
            // The pick is dropped into the gap left by the hidden answer.
            selectedObject.transform.position = mRightObject.transform.position;
            ((SelectRowTask)Task).HideQuestionMark();

            AddInfo("options", Stats.ArrayForStats(mOptions));
            AddInfo("selected", selectedObject.name);

            Evaluate();
        }
    }

    public override void Evaluate()
    {
        if (evaluating)
        {
            evaluating = false;
            IncreasePlayed();

            // Correctness compares names. Row instances and options are both named after their
            // prefab, so equal names mean the same model.
            if (mRightObject != null && selectedObject != null && mRightObject.name == selectedObject.name)
            {
                IncreaseSuccessful();
                FinishedCorrectly();
            }
            else 
                FinishedIncorrectly();
        }
    }

    public override void PrepareShowSolution()
    {
        // This subtask observes the clip so that NotifyOnAudioPlay can start ShowSolution.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("RowGame_Solution_ThisBelongsToOthers", new List<IAudioObserver> { this, Singleton<MouseMouth>.INSTANCE });
    }

    public override void ShowSolution(int pChosenSolution = 0)
    {
        foreach (GameObject child in mOptions)
        {
            // The correct option is matched by name and glides to the gap over 1 s with its
            // collider off. The other options are hidden, and End runs when the move finishes.
            if (child.name == mRightObject.name)
            {
                child.collider.enabled = false;
                SimpleMover mover = child.AddComponent<SimpleMover>();
                mover.Init(child.transform, mRightObject.transform.position, 1f);
                mover.FinishedEvent += new SimpleMover.MoverAction(RightObjectOnRightSpot);
                mover.Play();
            }
            else
            {
                child.SetActive(false);
            }
        }
    }


    public void RightObjectOnRightSpot(Transform pMovedObject)
    {
        End();
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        // The instruction clip shows the delayed options in gradual mode and brings up the
        // option-area arrows, which are hidden again after 2 s via Invoke.
        if (pAudioBox.Name == "RowGame_SelectRowTask_Instruction")
        {
            if (mIsGradualInstruction)
            {
                ShowOptions();
            }

            ((SelectRowTask)Task).AnimateOptionAreaArrows(true);
            
            Invoke("HideArrows", 2.0f);
        }
        else if (pAudioBox.Name == "RowGame_Solution_ThisBelongsToOthers")
        {
            ShowSolution();
        }
        base.NotifyOnAudioPlay(pAudioBox);
    }

    /// <summary>
    /// This maps the name used with Invoke to HideArrows; any other name goes to the base.
    /// </summary>
    public override void InvokeMethod(string pMethodName)
    {
        switch (pMethodName)
        {
            case "HideArrows":
                HideArrows();
            break;
            default:
                base.InvokeMethod(pMethodName);
            break;
        }
    }

    public override void End()
    {
        base.End();
        WaitToNotifyTaskOnEnd(2.0f, 3.0f, 1.0f);
    }
}
