/*
 * Runs a concept round on two asteroids, Green and Orange, where one must hold one or two more or
 * fewer objects than the other. PickLayout alternates more and less between rounds and sets the
 * signed difference. CreateLayout picks which color is spoken first and stores each color's
 * expected count difference against it. Instruction builds the spoken prompt from those values,
 * Evaluate checks the placed counts against the stored differences, and ShowSolution moves objects
 * so the counts match.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoreLessConceptPlanetsSubtask : ConceptPlanetsSubtask {
	private bool mMore;
	/// <summary>
	/// Signed value: its magnitude is the spoken difference, and it is negated in the more case
	/// because Evaluate compares other-minus-first counts.
	/// </summary>
	private int mDifference = 1;
	private string mMoreLessInstruction = "no instruction set";

	private string mColorOfFirst;
	protected Dictionary<string, int> mExpectedDiffFromFirst;

	public MoreLessConceptPlanetsSubtask() {
		mSubtaskType = SubtaskType.MoreLessConceptPlanetsSubtask;
		mExpectedDiffFromFirst = new Dictionary<string, int>();
	}

	/// <summary>
	/// Static so the more/less choice flips between successive instances.
	/// </summary>
	private static bool sLastMore = false;
	public override void Instruction() {
		AudioManager.INSTANCE.AddAudio( "PlanetsGame_ConceptSubtask_PutObjectsInWay", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );

		AddInfo("colorOfFirst", mColorOfFirst);
		if (mColorOfFirst == "Orange") {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_MoreLessSubtask_ThatOnOrange", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		} else if (mColorOfFirst == "Green") {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_MoreLessSubtask_ThatOnGreen", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		}

		AddInfo("difference", mDifference.ToString());
		// Only magnitudes 1 and 2 pick a clip; the chosen name is also what NotifyOnAudioFinish
		// waits for and what RepeatInstruction replays.
		if (Mathf.Abs(mDifference) == 1) {
			if (mMore) {
				mMoreLessInstruction = "PlanetsGame_MoreLessSubtask_OneMore";
			} else {
				mMoreLessInstruction = "PlanetsGame_MoreLessSubtask_OneLess";
			}
		} else if (Mathf.Abs(mDifference) == 2) {
			if (mMore) {
				mMoreLessInstruction = "PlanetsGame_MoreLessSubtask_TwoMore";
			} else {
				mMoreLessInstruction = "PlanetsGame_MoreLessSubtask_TwoLess";
			}
		}
		AudioManager.INSTANCE.AddAudio( mMoreLessInstruction, new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		base.Instruction();
	}

	public override void RepeatInstruction() {
		AudioManager.INSTANCE.AddAudio( "PlanetsGame_ConceptSubtask_PutObjectsInWay", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		if (mColorOfFirst == "Orange") {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_MoreLessSubtask_ThatOnOrange", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		} else if (mColorOfFirst == "Green") {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_MoreLessSubtask_ThatOnGreen", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		}

		AudioManager.INSTANCE.AddAudio( mMoreLessInstruction, new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
	}

	public override void NotifyOnAudioFinish( AudioBox pAudioBox ) {
		if (pAudioBox.Name == mMoreLessInstruction) {
			RestartStats();
		} else {
			base.NotifyOnAudioFinish(pAudioBox);
		}
	}

	protected override void PickLayout() {
		sLastMore = mMore = !sLastMore;

		// Example: skill 5 gives 5 % 4 = 1, the 6_obj layout and a difference of 2, which becomes
		// -2 when mMore is set.
		switch (UserManager.CurrentUser.GetSkill( this.SubtaskType.ToString() ) % 4) {
		case 0:
			layoutResPath = "planets/concept/layout/2_asteroid/3_obj";
			mDifference = 1;
			break;
		case 1:
			layoutResPath = "planets/concept/layout/2_asteroid/6_obj";
			mDifference = 2;
			break;
		case 2:
			layoutResPath = "planets/concept/layout/2_asteroid/5_obj";
			mDifference = 1;
			break;
		case 3:
			layoutResPath = "planets/concept/layout/2_asteroid/8_obj_v2";
			mDifference = 2;
			break;
		}
		if (mMore) {
			mDifference *= -1;
		}
	}

	protected override void CreateLayout() {
		base.CreateLayout();

		GameObject gaObject = GameObject.Find("asteroids");

		// Both colors start with the difference; the color chosen as first is then reset to 0
		// because it is compared with itself.
		mExpectedDiffFromFirst.Add("Green", mDifference);
		mExpectedDiffFromFirst.Add("Orange", mDifference);

		// Takes the index-th key in enumeration order; Random.Range with ints excludes the upper
		// bound, so index is 0 or 1.
		int index = Random.Range(0, mExpectedDiffFromFirst.Count);
		int i = 0;
		foreach (string color in mExpectedDiffFromFirst.Keys) {
			if (i == index) {
				mColorOfFirst = color;
			}
			i++;
		}
		mExpectedDiffFromFirst[mColorOfFirst] = 0;
	}

	public override void Evaluate() {
		if (AreObjectPlaced()) {
			IncreasePlayed();
			Dictionary<string, int> dictAsteroidCnt = CountObjOnPlanets();

			bool placedRight = true;
			foreach (string color in mExpectedDiffFromFirst.Keys) {
				if (!dictAsteroidCnt.ContainsKey(color) || !dictAsteroidCnt.ContainsKey(mColorOfFirst)) {
					placedRight = false;
					break;
				}
				// Example: more, difference -2, first Green: Orange must hold 2 fewer than Green,
				// so Green holds two more. A color missing from the counts fails the round.
				if (dictAsteroidCnt[color] - dictAsteroidCnt[mColorOfFirst] != mExpectedDiffFromFirst[color]) {
					placedRight = false;
					break;
				}
			}

			TO.DO++;
			TouchManager.LockFor(3.3f);
			if (placedRight) {
				IncreaseSuccessful();
				FinishedCorrectly();
			} else {
				FinishedIncorrectly();
			}
		} else {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_OrderTask_Solution_PlaceEachObject", new List<IAudioObserver>(){ MouseMouth.INSTANCE }, true );
		}
	}

	public override void ShowSolution(int pChosenSolution) {
		TO.DO++;
		Transform[] allAsteroids = GameObject.Find("asteroids").GetComponentsInChildren<Transform>();
		Dictionary<string, GameObject> gosAsteroids = new Dictionary<string, GameObject>();
		for (int i = 0; i < allAsteroids.Length; i++) {
			if (allAsteroids[i].tag == "Green" || allAsteroids[i].tag == "Orange") {
				gosAsteroids.Add( allAsteroids[i].tag, allAsteroids[i].gameObject );
			}
		}
		// In the less case the extra objects go to the other color, so mColorOfFirst is swapped;
		// the field stays swapped afterwards, and RepeatInstruction reads it.
		if (!mMore) {
			if (mColorOfFirst == "Green") {
				mColorOfFirst = "Orange";
			} else {
				mColorOfFirst = "Green";
			}
		}
		// Example: with 3 objects and difference 1, positions is 2. Object 2 goes to the first
		// color, object 0 to Green and object 1 to Orange, so the first color holds one extra.
		int positions = mSpaceObjects.Length - Mathf.Abs(mDifference);
		//set space objects to be on the same planet as mColorOfFirst planet - difference
		for (int i = 0; i < Mathf.Abs(mDifference); i++) {
			Vector3 pos = gosAsteroids[mColorOfFirst].transform.position;
			mSpaceObjects[positions + i].transform.position = new Vector3(pos.x, pos.y, mSpaceObjects[positions + i].transform.position.z);
		}
		//set first half of remaining on the same planet as Green
		for (int i = 0; i < (positions) / 2; i++) {
			Vector3 pos = gosAsteroids["Green"].transform.position;
			mSpaceObjects[i].transform.position = new Vector3(pos.x, pos.y, mSpaceObjects[i].transform.position.z);
		}
		//set second half of remaining on the same planet as Orange
		for (int i = (positions) / 2; i < (positions); i++) {
			Vector3 pos = gosAsteroids["Orange"].transform.position;
			mSpaceObjects[i].transform.position = new Vector3(pos.x, pos.y, mSpaceObjects[i].transform.position.z);
		}
	}
}
