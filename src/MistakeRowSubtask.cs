/*
 * Runs an odd-one-out round. A row of models is built from a numeric pattern, one slot near either
 * end gets a model type the pattern lacks, and the child taps the model that does not belong.
 * Start runs in order because ReplaceProxies needs rowPattern and sets the odd model that
 * Instruction and Evaluate read. A tap goes through SelectObject to Evaluate. Afterwards the odd
 * model moves to the option area while a hidden pattern-matching model slides into its slot, and
 * End follows that move.
 */
using UnityEngine;
using System.Collections.Generic;

public class MistakeRowSubtask : RowSubtask {

	GameObject mObjectNotBelongingToOthers;
    GameObject mBelongingObject;

    GameObject mSelectedObject;
    Vector3 mPositionOfObjectInQuestion;
	
	public MistakeRowSubtask() { mSubtaskType = SubtaskType.MistakeSubtask; }

    private static Vector3 sSolutionArrowShift = new Vector3(0, 0.7f, -2);

	public override void Start() {
		base.Start();
		
		CreateLayout();
        rowPattern = MaterializeAbstractPattern();
        if (rowPattern == null) rowPattern = SelectRowPattern();
		ReplaceProxies();
		CombineChildren(Layout);
		Instruction();
		
		evaluating = true;
	}

    protected int[] SelectRowPattern()
    {
        // Each number is an index into modelsTypes, so these patterns need at least three model
        // types.
        int[][] patterns = 
        {
        new int[]{1, 2},
        new int[]{1,1,2,2},
        new int[]{1,2,0,},
        new int[]{0,0,0,0,2,2,2,2},

        };


        return patterns[Rand.Int(0, patterns.Length)];
    }

	protected override void CreateLayout () {
		base.CreateLayout();
		Layout.transform.position = Singleton<RowGame>.INSTANCE.topRowSpot.transform.position;
	}

	protected override void ReplaceProxies () {
		GameObject proxy = null;
		GameObject replacing = null;
		
		GameObj gameObj = null;
		
		Layout.instances = new GameObject[Layout.proxies.Length];
		
		float n = Layout.proxies.Length;
		// The odd slot lies in the first or last third of the row. With 8 proxies, Rand.Int gets
		// (0, 3) or (6, 8). Instruction's left or right cue depends on this slot's x.
		int selectedObjModelNumber = Rand.Bool() ? Rand.Int(0, Mathf.CeilToInt(n / 3f)) : Rand.Int(Mathf.CeilToInt(2 * n / 3f), Layout.proxies.Length);
        int modelTypeNr = 0;

        float nScale = 1;

		for (int i = 0; i < Layout.proxies.Length; ++i) {
			
			proxy = Layout.proxies[i];

            if (i == selectedObjModelNumber)
            {
                // Two models are made at the odd slot. One has the pattern's type for this slot
                // and is kept hidden for the swap. The other has a type chosen outside the pattern
                // and goes into the row.
                mBelongingObject = InstantiateToPattern(proxy, rowPattern[i % rowPattern.Length]);
                modelTypeNr = GetModelTypeIndexOfNonPatternModel(rowPattern, modelsTypes.Length);
            }
            else modelTypeNr = rowPattern[i % rowPattern.Length];
            
			replacing = InstantiateToPattern(proxy, modelTypeNr);

            replacing.transform.parent = proxy.transform.parent;
			Layout.instances[i] = replacing;
				
			proxy.gameObject.SetActive(false);
			// Every row model, the odd one included, becomes tappable and reports its taps to
			// SelectObject.
			replacing.collider.enabled = true;

			gameObj = replacing.GetComponent<GameObj>();
			if(gameObj != null)
				gameObj.TouchBeganEvent += SelectObject;
		}
		
		mObjectNotBelongingToOthers = Layout.instances[selectedObjModelNumber];
		// Its slot is cleared so CombineChildren leaves its parts in place.
		Layout.instances[selectedObjModelNumber] = null;
        // Reparenting to the subtask keeps the odd model apart from the row. Its position is saved
        // as the hidden model's destination.
        mObjectNotBelongingToOthers.transform.parent = Trans;
		mPositionOfObjectInQuestion = mObjectNotBelongingToOthers.transform.position;

        mBelongingObject.SetActive(false);
        mBelongingObject.transform.parent = Trans;
        mBelongingObject.transform.position = Singleton<RowGame>.INSTANCE.bottomRowSpot.position;
	}

    private GameObject InstantiateToPattern(GameObject pProxy, int pPatternNumber)
    {
        GameObject replacing = null;

        float nScale = 1;
        GameObject refObject = PersistentSingleton<App>.INSTANCE.referenceObject;

        GameObject newModel = Resources.Load(modelsTypes[pPatternNumber]) as GameObject;
        replacing = GameObject.Instantiate(newModel) as GameObject;
        // Instantiate appends "(Clone)" to the name, so the prefab name is restored here. These
        // names are what SelectObject records.
        replacing.name = newModel.name;

        // The scale factor is proxy scale over reference scale. For example, a proxy scaled 1.5
        // against a reference at 1 gives 1.5.
        nScale =  pProxy.transform.localScale.x / refObject.transform.localScale.x;

        ReplacingSubtask.AdjustToRefObject(replacing.transform, pProxy.transform, refObject, nScale);

        return replacing;
    }

    private int GetModelTypeIndexOfNonPatternModel(int[] pRowPattern, int pModelTypesCnt)
    {
        bool[] patternModelTypeUsed = new bool[pModelTypesCnt];

        int distinctModelTypesCnt = 0;
        for (int i = 0; i < pRowPattern.Length; ++i)
		{
			// Marks each type the pattern uses and counts the distinct ones. For example,
			// {1,1,2,2} marks 1 and 2, giving a count of 2.
			if(!patternModelTypeUsed[pRowPattern[i]])
			{
				++distinctModelTypesCnt ;
				patternModelTypeUsed[pRowPattern[i]] = true;
			}
		}

        // Starts at a random type and, if some type is unused, steps forward with wraparound to
        // the first unused one. With types 1 and 2 used out of three and a start of 1, it moves to
        // 2 and then to 0. When every type is in the pattern, the random start is returned
        // unchanged.
        int patternModelTypeNr = Rand.Int(0, pModelTypesCnt);
		if( distinctModelTypesCnt < pModelTypesCnt) // There is not all models used -> skip all used
		{
			while(patternModelTypeUsed[patternModelTypeNr]) patternModelTypeNr = (patternModelTypeNr + 1) % pModelTypesCnt;
		}

        return patternModelTypeNr;
    }

	public override void Instruction () {
        // An odd model to the right of the row origin gets the right-side clip, and any other gets
        // the left-side one.
        if (Layout.transform.position.x < mObjectNotBelongingToOthers.transform.position.x)
        {
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_MistakeRowTask_SearchOnRight"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
        }
        else
        {
            PersistentSingleton<AudioManager>.INSTANCE.AddAudio(App.Language.GetAudioClip("RowGame_MistakeRowTask_SearchOnLeft"), new List<IAudioObserver>() { Singleton<MouseMouth>.INSTANCE });
        }
    }

    public override void RepeatInstruction()
    {
        Task.RepeatInstruction();
        Instruction();
    }

    public void SelectObject(GameObj pGO)
    {
        // The odd model's collider stays enabled because its slot in instances is null and
        // Evaluate skips it. This guard is what stops a second answer.
        if(evaluating)
        {
            mSelectedObject = pGO.gameObject;
            AddInfo("diffObj", mObjectNotBelongingToOthers.name);
            AddInfo("selected", mSelectedObject.name);
            Evaluate();
        }
    }

	public override void Evaluate () {
		if(evaluating) {
			for (int i = 0; i < Layout.instances.Length; ++i) {
				if (Layout.instances[i] != null)
					Layout.instances[i].collider.enabled = false;
			}
			
			evaluating = false;
			// Evaluate is the only place in this class that counts a play, and it does so for both
			// right and wrong answers.
			IncreasePlayed();
			
            if (mObjectNotBelongingToOthers != null && mSelectedObject != null) {
                GameObj gameObject = mObjectNotBelongingToOthers.GetComponent<GameObj>();
                if (gameObject != null && gameObject.EqualBy(mSelectedObject.GetComponent<GameObj>())) {
                   IncreaseSuccessful();
                   FinishedCorrectly();
				}
                else FinishedIncorrectly();
            }
			else FinishedIncorrectly();
		}
	}

	public override void FinishedCorrectly () {
		Finished();
        IncreaseSkill();
		
		Singleton<FeedbackManager>.INSTANCE.PositiveFeedback(false);

        PutNotBelongingAway();
        // End runs through EndOnAnimationEnd when the pattern-matching model's move finishes.
        PutBelongingOnItsSpot(mPositionOfObjectInQuestion, EndOnAnimationEnd);
	}
	
	public override void FinishedIncorrectly () {
		Finished();
		
        DecreaseSkill();
		Singleton<FeedbackManager>.INSTANCE.NegativeFeedback(false);

        // With solution display on, the swap is deferred to NotifyOnAudioPlay, which starts it
        // when the last solution clip plays.
        if (Preferences.INSTANCE.showSolution && mObjectNotBelongingToOthers != null) ShowSolution();
        else
        {
            PutNotBelongingAway();
            PutBelongingOnItsSpot(mPositionOfObjectInQuestion, EndOnAnimationEnd);
        }
	}

    public override void ShowSolution(int pChosenSolution = 0)
    {
        // Three clips are queued. This subtask observes the first and the last, so
        // NotifyOnAudioPlay shows the arrow and later performs the swap.
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("Game_HaveALook", new List<IAudioObserver>() { this, Singleton<MouseMouth>.INSTANCE });
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio(PersistentSingleton<AudioManager>.INSTANCE.silanceOneSec);
        PersistentSingleton<AudioManager>.INSTANCE.AddAudio("RowGame_Solution_ThisBelongsToOthers_Low", new List<IAudioObserver>() { this, Singleton<MouseMouth>.INSTANCE });
    }

    /// <summary>
    /// Puts the object, which is not belonging to the others, in front of the camera.
    /// </summary>
    private void PutNotBelongingAway(SimpleMover.MoverAction pFinishedEvent = null)
    {
        SimpleMover mover = mObjectNotBelongingToOthers.AddComponent<SimpleMover>();

        // Ensure the object will be infront of the others
        Vector3 pos = mObjectNotBelongingToOthers.transform.position;
        pos.z = Singleton<RowGame>.INSTANCE.optionArea.transform.position.z;
        mObjectNotBelongingToOthers.transform.position = pos;

        mover.Init(mObjectNotBelongingToOthers.transform, Singleton<RowGame>.INSTANCE.optionArea.transform.position, 1);
        if (pFinishedEvent != null) mover.FinishedEvent += pFinishedEvent;
        mover.Play();
    }

    private void PutBelongingOnItsSpot(Vector3 pPosition, SimpleMover.MoverAction pFinishedEvent = null)
    {
        SimpleMover mover = mBelongingObject.AddComponent<SimpleMover>();
        mover.Init(mBelongingObject.transform, pPosition, 0.7f);
        if (pFinishedEvent != null) mover.FinishedEvent += pFinishedEvent;
        mover.Play();

        mBelongingObject.SetActive(true);
    }

    public void EndOnAnimationEnd(Transform pObject)
    {
        End();
    }

    public override void NotifyOnAudioPlay(AudioBox pAudioBox)
    {
        if(pAudioBox.Name == "Game_HaveALook")
        {
            Transform solutionArrowTrans = Singleton<RowGame>.INSTANCE.SolutionArrow.transform;
            // The shared arrow is placed 0.7 up and 2 toward negative z from the odd model.
            solutionArrowTrans.position = mObjectNotBelongingToOthers.transform.position + sSolutionArrowShift;
            Singleton<RowGame>.INSTANCE.SolutionArrow.SetActive(true);
        }

        if(pAudioBox.Name == "RowGame_Solution_ThisBelongsToOthers_Low")
        {
            PutNotBelongingAway();
            Singleton<RowGame>.INSTANCE.SolutionArrow.SetActive(false);
            PutBelongingOnItsSpot(mPositionOfObjectInQuestion, EndOnAnimationEnd);
        }
        
        base.NotifyOnAudioPlay(pAudioBox);
    }

    public override void NotifyOnAudioFinish(AudioBox pAudioBox)
    {
        base.NotifyOnAudioFinish(pAudioBox);
    }

    /// <summary>
    /// When this subtask ends.
    /// </summary>
    public override void End () {
        base.End();
		WaitToNotifyTaskOnEnd(2, 3, 1);
    }

    public override void Destroy()
    {
        // RowGame's arrow is shared, so it is hidden here in case the subtask is torn down while
        // the solution is showing.
        Singleton<RowGame>.INSTANCE.SolutionArrow.SetActive(false);
        base.Destroy();
    }
}
