/*
 * Subtask with three asteroids in which the player must meet an ordering rule between the blue,
 * orange and green counts. The layout and the matching rule are picked together from skill, and
 * the rule's audio name is stored in mInstructionName. Instruction, Evaluate and ShowSolution all
 * branch on that name, so PickLayout must run first; Start does that before Instruction.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExtremeConceptPlanetsSubtask : ConceptPlanetsSubtask
{
	/// <summary>
	/// Holds both the audio clip name and the rule key; it is null until PickLayout sets it.
	/// </summary>
	private string mInstructionName;

	public ExtremeConceptPlanetsSubtask() : base() {
		this.mSubtaskType = SubtaskType.ExtremeConceptPlanetsSubtask;
	}

	public override void Instruction() {
		this.AddInfo("exactInstruction", this.mInstructionName);
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PlanetsGame_ConceptSubtask_PutObjectsInWay", new List<IAudioObserver>() { MouseMouth.INSTANCE });
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(this.mInstructionName, new List<IAudioObserver>() { MouseMouth.INSTANCE });

		base.Instruction();
	}

	public override void RepeatInstruction() {
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio("PlanetsGame_ConceptSubtask_PutObjectsInWay", new List<IAudioObserver>() { MouseMouth.INSTANCE });
		PersistentSingleton<AudioManager>.INSTANCE.AddAudio(this.mInstructionName, new List<IAudioObserver>() { MouseMouth.INSTANCE });
	}

	public override void NotifyOnAudioFinish(AudioBox pAudioBox) {
		if (pAudioBox.Name == this.mInstructionName)
			this.RestartStats();
		else
			base.NotifyOnAudioFinish(pAudioBox);
	}

	protected override void PickLayout() {
		// Skill modulo 4 cycles through four layouts, alternating the two rules, e.g. skill 6
		// gives 2 and the five-object equal-blue-green layout.
		switch (UserManager.CurrentUser.GetSkill(this.SubtaskType.ToString()) % 4) {
			case 0:
				this.layoutResPath = "planets/concept/layout/3_asteroid/7_obj";
				this.mInstructionName = "PlanetsGame_ExtremeSubtask_BlueGreenEqualMinOnOrange";
				break;
			case 1:
				this.layoutResPath = "planets/concept/layout/3_asteroid/6_obj";
				this.mInstructionName = "PlanetsGame_ExtremeSubtask_MinOnBlueMaxOnGreen";
				break;
			case 2:
				this.layoutResPath = "planets/concept/layout/3_asteroid/5_obj_v2";
				this.mInstructionName = "PlanetsGame_ExtremeSubtask_BlueGreenEqualMinOnOrange";
				break;
			case 3:
				this.layoutResPath = "planets/concept/layout/3_asteroid/6_obj_v2";
				this.mInstructionName = "PlanetsGame_ExtremeSubtask_MinOnBlueMaxOnGreen";
				break;
		}
	}

	public override void Evaluate() {
		if (this.AreObjectPlaced()) {
			this.IncreasePlayed();

			Dictionary<string, int> chckDict = this.CountObjOnPlanets();

			TO.DO++;

			TouchManager.LockFor(3.3f);
			bool correctOrbit = false;
			// Colours listed by ColorList.AllColors that have no objects get a 0 entry, so an
			// empty asteroid reads as zero instead of a missing key.
			foreach (string color in ColorList.AllColors()) {
				if (!chckDict.ContainsKey(color))
					chckDict.Add(color, 0);
			}

			if (this.mInstructionName == "PlanetsGame_ExtremeSubtask_MinOnBlueMaxOnGreen") {
				// Strict order Blue < Orange < Green, e.g. 1, 2, 3 passes but 2, 2, 2 fails.
				if (chckDict["Blue"] < chckDict["Orange"] && chckDict["Orange"] < chckDict["Green"]) {
					correctOrbit = true;
				}
			}
			else if (this.mInstructionName == "PlanetsGame_ExtremeSubtask_BlueGreenEqualMinOnOrange") {
				// Blue and green must match and orange must be lower, e.g. 3, 1, 3 passes; with
				// blue and green both 0 nothing can pass because orange cannot be negative.
				if (chckDict["Blue"] == chckDict["Green"] && chckDict["Orange"] < chckDict["Green"]) {
					correctOrbit = true;
				}
			}
			else
				Debug.Log("No relevant instruction detected.");

			if (correctOrbit) {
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
		TO.DO++;

		Transform[] transforms = GameObject.Find("asteroids").GetComponentsInChildren<Transform>();
		Dictionary<string, GameObject> positions = new Dictionary<string, GameObject>();
		int numOfAllObjects = 0;
		int numOfGreens = 0;
		int numOfOranges = 0;
		int numOfBlues = 0;

		// Keeps one transform per colour tag; Dictionary.Add throws if two transforms carry the
		// same colour.
		for (int i = 0; i < transforms.Length; i++) {
			if ((transforms[i].tag == "Green") || (transforms[i].tag == "Orange") || (transforms[i].tag == "Blue"))
				positions.Add(transforms[i].tag, transforms[i].gameObject);
		}

		if (this.mInstructionName == "PlanetsGame_ExtremeSubtask_MinOnBlueMaxOnGreen") {
			numOfAllObjects = this.mSpaceObjects.Length;

			// Each step adds to blue only if it stays below orange by one, else to orange if it
			// stays below green by one, else to green, e.g. 6 objects end as blue 1, orange 2,
			// green 3, and 7 objects as 1, 2, 4.
			while (numOfBlues + numOfOranges + numOfGreens < numOfAllObjects) {
				if (numOfBlues + 1 < numOfOranges)
					numOfBlues++;
				else if (numOfOranges + 1 < numOfGreens)
					numOfOranges++;
				else
					numOfGreens++;
			}
		

			// Green objects come first in the array, then orange, then blue; the parent tag is
			// also set so the counts match the placement.
			for (int j = 0; j < numOfGreens; j++) {
				Vector3 pos = positions["Green"].transform.position;
				this.mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, this.mSpaceObjects[j].transform.position.z);
				this.mSpaceObjects[j].transform.parent.tag = "Green";
			}

			for (int j = numOfGreens; j < numOfGreens + numOfOranges; j++) {
				Vector3 pos = positions["Orange"].transform.position;
				this.mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, this.mSpaceObjects[j].transform.position.z);
				this.mSpaceObjects[j].transform.parent.tag = "Orange";
			}

			for (int j = numOfGreens + numOfOranges; j < numOfAllObjects; j++) {
				Vector3 pos = positions["Blue"].transform.position;
				this.mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, this.mSpaceObjects[j].transform.position.z);
				this.mSpaceObjects[j].transform.parent.tag = "Blue";
			}
		}
		else if (this.mInstructionName == "PlanetsGame_ExtremeSubtask_BlueGreenEqualMinOnOrange") {
			// Half of the objects (rounded down) go to blue, the same number to green and the
			// remainder to orange, e.g. 7 gives 3, 3 and 1, while 6 gives 3, 3 and 0.
			numOfAllObjects = this.mSpaceObjects.Length / 2;
			for (int j = 0; j < numOfAllObjects; j++) {
				Vector3 pos = positions["Blue"].transform.position;
				this.mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, this.mSpaceObjects[j].transform.position.z);
			}
			for (int j = numOfAllObjects; j < 2 * numOfAllObjects; j++) {
				Vector3 pos = positions["Green"].transform.position;
				this.mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, this.mSpaceObjects[j].transform.position.z);
			}
			for (int j = numOfAllObjects * 2; j < this.mSpaceObjects.Length; j++) {
				Vector3 pos = positions["Orange"].transform.position;
				this.mSpaceObjects[j].transform.position = new Vector3(pos.x, pos.y, this.mSpaceObjects[j].transform.position.z);
			}

		}
		else {
			Debug.Log("No relevant instruction detected.");
		}


	}
}
