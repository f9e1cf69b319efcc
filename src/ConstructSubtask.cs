/*
 * Runs the construction round of the row game. Start fills the row layout from a pattern of model
 * types, takes one random house out of the row, and turns a hollow copy of it into a building
 * spot. It breaks one copy of each distinct house type into loose pieces and scatters them below
 * the row. Evaluate compares the stack the player built with the hidden house's levels from the
 * bottom up. The solution sequence runs in order: the audio starts ShowSolution, ShowSolution
 * moves the wrong pieces back, and WrongConstructionPartsRemoved then moves the missing pieces
 * into place before End.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConstructSubtask : RowSubtask {
    /// <summary>
    /// Horizontal gap added after each piece's collider width when PlaceComponents measures a row.
    /// </summary>
    public const float COMPONENT_DISTANCE = 0.6f; //ok

    /// <summary>
    /// Sets how many rows the loose pieces use: with 10 pieces, 10/8+1 gives 2 rows.
    /// </summary>
    public const int COMPONENTS_PER_ROW = 8;
    
    private GameModel mChosenModel;
    private ConstructedModel mConstructedModel;
    /// <summary>
    /// Holds one hidden copy for each distinct model type in the row, so every type supplies its
    /// pieces only once.
    /// </summary>
    private List<GameModel> mDecomposeList;
    private List<ConstructionComponent> mAllComponents;

    /// <summary>
    /// Holds the number of levels matched from the bottom up. Evaluate sets it and ShowSolution
    /// recounts it, and WrongConstructionPartsRemoved starts filling in levels from this index.
    /// </summary>
    private int mPlacedCorrectlyCnt;

    public ConstructSubtask()
        : base() {
        mSubtaskType = SubtaskType.ConstructSubtask;
    }

    public override void Start() {
        // Must exist before ReplaceProxies, which adds copies to it through AddForDecomposition.
        mDecomposeList = new List<GameModel>();

        base.Start();

        if (!IsContentSet) {
            DefaultSetting();
        }

        CreateLayout();
        
        // An abstract pattern from the XML takes priority, and a fixed random pattern is used only
        // when none comes back.
        rowPattern = this.MaterializeAbstractPattern();
        if (rowPattern == null) {
            rowPattern = SelectRowPattern();
        }

        ReplaceProxies();

        // These steps must run in this order: the model is chosen from the instances built by
        // ReplaceProxies, and the pieces come from the copies those instances added.
        mChosenModel = ChooseOneModel();
        mConstructedModel = PrepareForConstruction(mChosenModel);
        mAllComponents = Decompose(mDecomposeList);
        PlaceComponents(mAllComponents);


        CombineChildren(Layout);

        evaluating = true;
    }

    public override void DefaultSetting() {
        base.DefaultSetting();

        if (layoutResPath == string.Empty) {
            layoutResPath = "panorama/layout/objectsInRow_8";
        }

        modelsTypes = new string[]{
            "common/buildings/house_0",
            "common/buildings/house_1"
        };
    }

    /// <summary>
    /// Draws each slot independently from Rand.Int(0, pTypeCnt), so the row can repeat or omit
    /// types freely.
    /// </summary>
    protected int[] SelectRowPattern(int pRowLength, int pTypeCnt) {
        int[] rowPattern = new int[pRowLength];
        for (int i = 0; i < pRowLength; ++i) {
            rowPattern[i] = Rand.Int(0, pTypeCnt);
        }

        return rowPattern;
    }

    /// <summary>
    /// Picks one of four fixed patterns, which ReplaceProxies repeats cyclically along the row.
    /// </summary>
    protected int[] SelectRowPattern() {
        int[][] possiblePtterns = new int[][] {
            new int[2] {
                1, 2
            },
            new int[4] {
                1, 1, 2, 2
            },
            new int[3] {
                1, 2, 0
            },
            new int[8] {
                0, 0, 0, 0, 2, 2, 2, 2
            },
        };
        return possiblePtterns[Rand.Int(0, possiblePtterns.Length)];
    }

    protected override void CreateLayout() {
        base.CreateLayout();
        // The model row sits at the top spot, and PlaceComponents lays the loose pieces out from
        // the bottom spot.
        Layout.transform.position = Singleton<RowGame>.INSTANCE.topRowSpot.position;
    }

    protected override void ReplaceProxies() {
        //it will add only new "types" of models..
        List<string> addedTypes = new List<string>();

        GameObject proxy = null;
        GameObject clone = null;
        GameObject refObj = PersistentSingleton<App>.INSTANCE.referenceObject;

        // Has one slot for each proxy, and ChooseOneModel later sets one slot to null while
        // keeping the array length.
        Layout.instances = new GameObject[Layout.proxies.Length];

        int chosen = 0;
        float scale = 1f;
        for (int j = 0; j < Layout.proxies.Length; ++j) {
            proxy = Layout.proxies[j];

            //take model according to pattern
            chosen = rowPattern[j%rowPattern.Length];

            clone = Resources.Load(modelsTypes[chosen]) as GameObject;
            clone = Object.Instantiate(clone) as GameObject;
            // Sets the row models' colliders as triggers.
            clone.collider.isTrigger = true;

            // Scales the clone by the ratio between the proxy's x scale and the reference object's
            // x scale.
            scale = proxy.transform.localScale.x/refObj.transform.localScale.x;
            ReplacingSubtask.AdjustToRefObject(clone.transform, proxy.transform, refObj, scale);

            // Only the first clone of each resource path is copied for decomposition, so two
            // houses of the same type give one set of pieces.
            if (!addedTypes.Contains(modelsTypes[chosen])) {
                AddForDecomposition(clone.GetComponent<GameModel>());
                addedTypes.Add(modelsTypes[chosen]);
            }

            clone.transform.parent = proxy.transform.parent;

            Layout.instances[j] = clone;

            proxy.gameObject.SetActive(false);
        }
    }

    private void AddForDecomposition(GameModel pModel) {
        // Pieces come from this hidden copy and not from the visible row model, so the row stays
        // intact.
        GameModel copy = pModel.Copy(string.Empty);
        copy.gameObject.SetActive(false);
        copy.transform.parent = Proxy.Trans;

        mDecomposeList.Add(copy);
    }

    private GameModel ChooseOneModel() {
        int totalCnt = Layout.instances.Length;
        // Index of the house that disappears from the row and that the player must rebuild.
        int chosen = Rand.Int(0, totalCnt);

        GameModel chosenGM = Layout.instances[chosen].GetComponent<GameModel>();
        chosenGM.transform.parent = Proxy.Trans;
        chosenGM.gameObject.SetActive(false);
        // Leaves a gap in the row while the hidden model's levels still serve as the answer key.
        Layout.instances[chosen] = null;

        return chosenGM;
    }

    private ConstructedModel PrepareForConstruction(GameModel pGameModel) {
        // The copy is hollowed out with CutGutsOut and then becomes the spot where the player
        // stacks pieces.
        GameModel modelCopy = pGameModel.Copy("ConstructedModel");
        modelCopy.CutGutsOut();
        ConstructedModel constrModel = modelCopy.gameObject.AddComponent<ConstructedModel>();

        constrModel.gameObject.SetActive(true);
        constrModel.transform.parent = Proxy.Trans;

        // Every dragged piece uses this static to switch this model's collider on while it is
        // held.
        ConstructionComponent.TurnMyColliderOnTouch = constrModel;

        // Destroying the GameModel component removes only that script, and the GameObject and its
        // new ConstructedModel stay.
        Object.Destroy(modelCopy);

        return constrModel;
    }

    private List<ConstructionComponent> Decompose(List<GameModel> pDecomposeList) {
        List<ConstructionComponent> components = new List<ConstructionComponent>();

        //model from which is component created..
        GameModel model;

        ConstructionComponent container = null;

        Transform parent = new GameObject("ComponentParent").transform;
        parent.parent = Proxy.transform;

        for (int i = 0; i < pDecomposeList.Count; ++i) {
            model = pDecomposeList[i];
            // Each level of the model becomes one draggable piece. A level that already has a
            // ConstructionComponent keeps its own settings.
            for (int j = 0; j < model.levels.Length; ++j) {
                GameObject part = model.levels[j].gameObject;

                container = part.GetComponent<ConstructionComponent>();
                if (container == null) {
                    container = part.AddComponent<ConstructionComponent>();
                    // Only a newly added component on the top level is blocked from having
                    // anything placed on it.
                    if (j == model.levels.Length - 1) {
                        container.PlaceNextMeType = ConstructionComponent.CompositionType.Nothing;
                    }
                }

                // Moving every level under one shared parent takes it out of its model, so pieces
                // from all types mix together in one pool.
                container.transform.parent = parent;
                components.Add(container);
                part.collider.enabled = true;
            }
        }

        return components;
    }

    private void PlaceComponents(List<ConstructionComponent> pComponents) {
        float overall = 0;
        Bounds bounds;
        //row with components
        int rowsCnt = (pComponents.Count / COMPONENTS_PER_ROW) + 1;
        // Spreads the pieces evenly over the rows and adds the remainder to each row. With 11
        // pieces there are 2 rows: 11/2=5, then 5+11%5=6 per row.
        int compPerSpecificRow = pComponents.Count / rowsCnt;
        compPerSpecificRow += pComponents.Count % compPerSpecificRow;

        // The row width is measured from the first row's pieces only, as the sum of their widths
        // plus the gaps.
        for (int i = 0; i < compPerSpecificRow; ++i) {
            if (pComponents[i].collider != null) {
                pComponents[i].collider.enabled = true;
                bounds = pComponents[i].collider.bounds;
                overall += bounds.size.x + COMPONENT_DISTANCE;
            }
        }

        Vector3 position = Singleton<RowGame>.INSTANCE.bottomRowSpot.position;
        // Spacing between piece centres. Starting at the spot's x minus half the width keeps the
        // row centred.
        float offset = overall/(compPerSpecificRow - 1);
        position.x -= overall/2;
        Vector3 init = position;

        Vector3 chosenOffset;
        // The shuffle sets which piece goes to which slot, so the layout does not show the level
        // order.
        int[] permutation = Rand.Permutation(pComponents.Count);
        int index = 0;
        int currentRow = 0;
        for (int i = 0; i < pComponents.Count; ++i) {
            // Starts a new row every compPerSpecificRow pieces, each one 1.2 lower, and shifts
            // every odd row right by half a step.
            if (i % compPerSpecificRow == 0) {
                init = position;
                init.y -= 1.2f * currentRow;

                if (currentRow % 2 == 1) {
                    init.x += offset/2;
                }

                ++currentRow;
            }

            index = permutation[i];
            // Positions are set by collider centre and not by pivot, so pieces whose pivots sit
            // off-centre still line up on the slot.
            chosenOffset = pComponents[index].Trans.position - pComponents[index].collider.bounds.center;
            pComponents[index].Trans.position = init + chosenOffset;
            init.x += offset;
        }
    }

    public override void Evaluate() {
        //probably not needed, but to be safe..
        if (evaluating) {
            evaluating = false;

            //disable all free components for other components to pass through during re-constructions
            for (int i = 0; i < mAllComponents.Count; ++i) {
                // Disabling the colliders freezes the pieces so that nothing can be dragged while
                // the result is processed.
                mAllComponents[i].collider.enabled = false;
            }

            bool match = true;
            //order of components is from first used is last index and so on
            ConstructionComponent[] chosenCcs = mConstructedModel.Components.ToArray();

            int length = mChosenModel.levels.Length;

            List<string> usedComponents = new List<string>();

            if (chosenCcs.Length != length) {
                match = false;
            }
            // Walks from the bottom of the stack up. With levels [base, mid, roof] and built base,
            // mid, wall, the walk matches 2 levels and then stops on wall.
            for (int i = 0; i < length && i < chosenCcs.Length; ++i) {
                if (chosenCcs[chosenCcs.Length - 1 - i].name != mChosenModel.levels[i].name) {
                    match = false;
                    break;
                }
                // Counts the matching prefix from the bottom, as ShowSolution does; it is also
                // reused as the successful-part count.
                ++mPlacedCorrectlyCnt;
            }

            // Records the pieces in the order they were stacked, from the bottom up.
            for (int i = chosenCcs.Length - 1; i >= 0; --i) {
                usedComponents.Add(chosenCcs[i].name);
            }

            AddInfo("usedComponents",Stats.ArrayForStats(usedComponents.ToArray()));

            // Records the matched levels as successes out of the model's total level count.
            mSuccessful = mPlacedCorrectlyCnt;
            mPlayed = length;

            if (match) {
                FinishedCorrectly();
            }
            else {
                FinishedIncorrectly();
            }
        }
    }

    public override void PrepareShowSolution() {
        //wait for MouseMouth's sound to play as well
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(
            "Game_Solution_LookThisIsCorrect",
            new System.Collections.Generic.List<IAudioObserver>() {
                this,
                Singleton<MouseMouth>.INSTANCE
            }
        );
    }

    public override void ShowSolution(int pChosenSolution = 0) {
        // With an empty stack, this skips straight to placing every missing level.
        if (mConstructedModel.Components.Count > 0) {
            MultiMover multi = Proxy.gameObject.AddComponent<MultiMover>();
            multi.Init(WrongConstructionPartsRemoved);

            ConstructionComponent[] chosenCcs = mConstructedModel.Components.ToArray();
            ConstructionComponent cc;

            int length = mChosenModel.levels.Length;
            int ccCnt = chosenCcs.Length;

            bool remove = false;
            mPlacedCorrectlyCnt = 0;

            // From the first mismatch upward every piece is removed, and so is any piece above the
            // model's height, since the pieces above rest on the wrong one.
            for (int i = 0; i < ccCnt; ++i) {
                cc = chosenCcs[ccCnt - 1 - i];
                if (!remove && i < length) {
                    if (cc.name != mChosenModel.levels[i].name) {
                        remove = true;
                    }
                    else {
                        ++mPlacedCorrectlyCnt;
                    }
                }
                else {
                    remove = true;
                }

                if (remove) {
                    SimpleMover sm = cc.gameObject.AddComponent<SimpleMover>();
                    // Sends the wrong piece back to its origin position, with 0.7 passed to the
                    // mover.
                    sm.Init(cc.Trans, cc.Origin, null, 0.7f);
                    multi.Movers.AddLast(sm);
                }
            }

            // When every removal has finished, the mover calls WrongConstructionPartsRemoved with
            // itself, and the method reuses that mover.
            multi.Play(MultiMover.MoveType.AllAtOnce);
        }
        else {
            WrongConstructionPartsRemoved(null);
        }
    }

    /// <summary>
    /// assumed that there are no components above wrong ones
    /// wait for audio..
    /// </summary>
    public void WrongConstructionPartsRemoved(MultiMover pMultiMover = null) {
        MultiMover multi = pMultiMover;
        if (multi == null) {
            multi = Proxy.gameObject.AddComponent<MultiMover>();
        }
        // Clears the removal movers so that only the placement moves run next.
        multi.Movers.Clear();
        multi.Init(EndOnMovingDone);
        int length = mChosenModel.levels.Length;
        if (length > mPlacedCorrectlyCnt) {
            ConstructionComponent cc = null;
            Transform trans = null;
            for (int i = mPlacedCorrectlyCnt; i < length; ++i) {
                trans = mChosenModel.levels[i];
                // Takes the first loose piece whose name matches the level. Removing it from the
                // list means a second level with the same name finds a different piece.
                for (int j = 0; j < mAllComponents.Count; ++j) {
                    cc = mAllComponents[j];
                    if (cc.name == trans.name) {
                        break;
                    }

                    cc = null;
                }

                if (cc != null) {
                    SimpleMover sm = cc.gameObject.AddComponent<SimpleMover>();
                    sm.Init(cc.Trans, trans.position, null, 0.7f);
                    multi.Movers.AddLast(sm);
                    mAllComponents.Remove(cc);
                }
            }
            // Missing levels are placed one after another from the bottom up, so each piece lands
            // on the one below it.
            multi.Play(MultiMover.MoveType.OneByOne);
        }
        else {
            End();
        }
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox) {
        // Only the solution clip starts the sequence, and the base class still gets every
        // notification.
        if (pAudioBox.Name == "Game_Solution_LookThisIsCorrect") {
            ShowSolution();
        }

        base.NotifyOnAudioPlay(pAudioBox);
    }

    public override void End() {
        base.End();
        WaitToNotifyTaskOnEnd(2f, 3f, 1f);
    }
}
