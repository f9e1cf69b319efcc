/*
 * Subtask in which the player must put the same number of objects on the green and the orange
 * asteroid. It plays two instruction lines, builds one of three two-asteroid layouts chosen by
 * skill, checks the per-colour counts on Evaluate, and can move the objects into a solution.
 */
using UnityEngine;
using System.Collections.Generic;

public class EqualConceptPlanetsSubtask : ConceptPlanetsSubtask {

	public EqualConceptPlanetsSubtask() : base() {
		this.mSubtaskType = SubtaskType.EqualConceptPlanetsSubtask;

	}

	public override void Instruction() {
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PlanetsGame_ConceptSubtask_PutObjectsInWay", new List<IAudioObserver>() { MouseMouth.INSTANCE });
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PlanetsGame_EquallySubtask_EquallyOnGreenAndOrange", new List<IAudioObserver>() { MouseMouth.INSTANCE });

		base.Instruction();
	}

	public override void RepeatInstruction() {
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PlanetsGame_ConceptSubtask_PutObjectsInWay", new List<IAudioObserver>() { MouseMouth.INSTANCE });
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PlanetsGame_EquallySubtask_EquallyOnGreenAndOrange", new List<IAudioObserver>() { MouseMouth.INSTANCE });
	}

	public override void NotifyOnAudioFinish(AudioBox pAudioBox) {
		// Finishing the second instruction line restarts the stats; any other clip goes to the
		// base handler, which drives the solution replay.
		if (pAudioBox.Name == "PlanetsGame_EquallySubtask_EquallyOnGreenAndOrange")
			this.RestartStats();
		else
			base.NotifyOnAudioFinish(pAudioBox);
	}

	protected override void PickLayout() {
		string layoutPath = "planets/concept/layout/";

		// Skill modulo 3 chooses 4, 8 or 12 objects, e.g. skill 5 gives 5 % 3 = 2, so 4 + 8 = 12
		// and the path ".../2_asteroid/12_obj".
		this.layoutResPath = layoutPath + "2_asteroid/" + (4 + 4 * (UserManager.CurrentUser.GetSkill(this.SubtaskType.ToString()) % 3)) + "_obj";
	}

	public override void Evaluate() {
		if (this.AreObjectPlaced()) {
			this.IncreasePlayed();

			Dictionary<string, int> chckDict = this.CountObjOnPlanets();

			TO.DO++;
		 
			TouchManager.LockFor(3.3f);
			// Both colours must be present, so all objects on Green (no Orange key) counts as
			// wrong even though nothing is on Orange.
			if (chckDict.ContainsKey("Green") && chckDict.ContainsKey("Orange") && chckDict["Green"] == chckDict["Orange"]) {
				this.IncreaseSuccessful();
				this.FinishedCorrectly();
			}
			else {
				this.FinishedIncorrectly();
			}

		}
		else {
			PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PlanetsGame_OrderTask_Solution_PlaceEachObject", new List<IAudioObserver>() { MouseMouth.INSTANCE }, true);
		}
	}



	public override void ShowSolution(int pChosenSolution) {
		Transform[] transforms = GameObject.Find("asteroids").GetComponentsInChildren<Transform>();
		for (int i = 0; i < transforms.Length; i++) {
			if (transforms[i].tag == "Green") {
				// The first half of the objects goes to the green asteroid and the rest to orange,
				// e.g. 8 objects give indexes 0–3 green and 4–7 orange.
				for (int j = 0; j < this.mSpaceObjects.Length / 2; j++) {
					Vector3 pos = transforms[i].transform.position;
					this.mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, this.mSpaceObjects[j].transform.position.z);
				}
			}
			else if (transforms[i].tag == "Orange") {
				for (int j = this.mSpaceObjects.Length / 2; j < this.mSpaceObjects.Length; j++) {
					Vector3 pos = transforms[i].transform.position;
					this.mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, this.mSpaceObjects[j].transform.position.z);
				}
			}
		}
	}
}
