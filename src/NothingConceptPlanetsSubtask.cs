/*
 * Runs a concept round where one randomly chosen asteroid, Green or Orange, must be left empty.
 * PickLayout picks the layout by skill and chooses the empty color, and Instruction speaks that
 * color. Evaluate passes when the object counts have no entry for that color, and ShowSolution
 * moves every object off it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NothingConceptPlanetsSubtask : ConceptPlanetsSubtask {
	private string mEmptyAsteroid = "Orange";

	public NothingConceptPlanetsSubtask() {
		mSubtaskType = SubtaskType.NothingConceptPlanetsSubtask;
	}

	public override void Instruction() {
		AudioManager.INSTANCE.AddAudio( "PlanetsGame_ConceptSubtask_PutObjectsInWay", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );

		AddInfo("emptyAsteroid", mEmptyAsteroid);
		if (mEmptyAsteroid == "Green") {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_NothingSubtask_NothingOnGreen", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		} else if (mEmptyAsteroid == "Orange") {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_NothingSubtask_NothingOnOrange", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		}
		base.Instruction();
	}

	public override void RepeatInstruction() {
		AudioManager.INSTANCE.AddAudio( "PlanetsGame_ConceptSubtask_PutObjectsInWay", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );

		if (mEmptyAsteroid == "Green") {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_NothingSubtask_NothingOnGreen", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		} else if (mEmptyAsteroid == "Orange") {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_NothingSubtask_NothingOnOrange", new List<IAudioObserver>(){ MouseMouth.INSTANCE } );
		}
	}

	public override void NotifyOnAudioFinish( AudioBox pAudioBox ) {
		// Either empty-color clip ends the prompt, so both restart the stats.
		if (pAudioBox.Name == "PlanetsGame_NothingSubtask_NothingOnOrange") {
			RestartStats();
		} else if (pAudioBox.Name == "PlanetsGame_NothingSubtask_NothingOnGreen") {
			RestartStats();
		} else {
			base.NotifyOnAudioFinish(pAudioBox);
		}
	}

	protected override void PickLayout() {
		// Skill % 3 selects 3_obj, 4_obj or 5_obj; for example, skill 4 gives 3 + 1, so "4_obj".
		layoutResPath = "planets/concept/layout/2_asteroid/" + (3 + UserManager.CurrentUser.GetSkill( this.SubtaskType.ToString() ) % 3) + "_obj";

		if (Rand.Bool()) {
			mEmptyAsteroid = "Green";
		} else {
			mEmptyAsteroid = "Orange";
		}
	}

	public override void Evaluate() {
		if (AreObjectPlaced()) {
			IncreasePlayed();
			Dictionary<string, int> dictAsteroidCnt = CountObjOnPlanets();

			TO.DO++;
			TouchManager.LockFor(3.3f);
			// Success needs the empty color to be absent from the counts; an entry holding 0 would
			// still fail.
			if (!dictAsteroidCnt.ContainsKey(mEmptyAsteroid)) {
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
		Transform[] allAsteroids = GameObject.Find("asteroids").GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes the asteroids object itself. Each transform whose tag
		// differs from the empty color moves all objects onto it, so the last such transform in
		// the list decides where they end; z is kept.
		for (int i = 0; i < allAsteroids.Length; i++) {
			if (allAsteroids[i].tag != mEmptyAsteroid) {
				for (int j = 0; j < mSpaceObjects.Length; j++) {
					Vector3 pos = allAsteroids[i].transform.position;
					mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, mSpaceObjects[j].transform.position.z);
				}
			}
		}
	}
}
