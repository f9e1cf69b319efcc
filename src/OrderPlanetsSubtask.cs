/*
 * Base class for ordering rounds. After the layout is built, the tags on its ObjToAsteroid markers
 * are shuffled and each Asteroid1..6 group is colored, then every reference object is replaced by
 * a real object chosen by the number in its parent's tag. Objects report trigger entry and exit to
 * the on-planet counter here. Evaluate scores each object by its MPlacedCorrectly flag once all
 * are placed, and the skill rises only when successes equal loaded objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class OrderPlanetsSubtask : PlanetsSubtask {
	public const int MAXIMUM_NUMBER_OF_ASTEROIDS = 6;
	
	public OrderPlanetsSubtask() {}

	protected override void CreateLayout() {
		base.CreateLayout();

		ShuffleOrderTags(mLayout.gameObject);
		GameObject[] asteroids = null;
		// The first missing AsteroidN tag ends the loop. Markers in a group are skipped, so only
		// the asteroids share one random light color.
		for (int i = 1; i <= MAXIMUM_NUMBER_OF_ASTEROIDS; i++) {
			asteroids = GameObject.FindGameObjectsWithTag("Asteroid" + i);
			if (asteroids.Length > 0) {
				string color = ColorList.LightSubsetOfColors()[Rand.Int(0, ColorList.LightSubsetOfColors().Length)];
				foreach (GameObject asteroid in asteroids) {
					if (asteroid.name != "ObjToAsteroid" + i && asteroid.name != "ObjToAsteroid") {
						asteroid.renderer.material = MaterialHolder.INSTANCE.GetColor( color );
					}
				}
			} else {
				break;
			}
		}
	}

	public override void RepeatInstruction() {
		// Replaying the full Instruction also queues the subclass clip again.
		Instruction();
	}

	//used by inheriting classes
	public virtual GameObject InstantiateObject(int pOrder) {
		return InstantiateObject();
	}

	public override void AttachScript( GameObject pGO ) {
		pGO.AddComponent<OrderPlanetsObject>();
		pGO.AddComponent<EllipseMove>();
	}

	//shuffle out the asteroids
	public void ShuffleOrderTags(GameObject pLayout) {
		// Includes inactive children. Markers are removed two at a time and their tags swapped, so
		// each marker is swapped at most once; with an odd count, one marker keeps its tag.
		Transform[] layoutTransforms = pLayout.GetComponentsInChildren<Transform>(true);
		List<Transform> tags = new List<Transform>();
		foreach (Transform t in layoutTransforms) {
			//remember the original tags
			if (t.name == "ObjToAsteroid") {
				tags.Add(t);
			}
		}
		//randomize the tags
		while (tags.Count > 1) {
			int index1 = Random.Range(0, tags.Count);
			Transform t1 = tags[index1];
			tags.RemoveAt(index1);
			int index2 = Random.Range(0, tags.Count);
			Transform t2 = tags[index2];
			tags.RemoveAt(index2);
			string original1 = t1.tag;
			t1.tag = t2.tag;
			t2.tag = original1;
		}
	}

	protected override void ReplaceProxies() {
		mSpaceObjects = GameObject.FindGameObjectsWithTag("RefPlanetsObject");
		int cnt = mSpaceObjects.Length;
		for (int i = 0; i < cnt; i++) {
			// Drops the 8-character prefix of the parent tag; "Asteroid3" gives 3.
			string numberTag = mSpaceObjects[i].transform.parent.tag.Remove(0,8);
			int order = System.Convert.ToInt32(numberTag);
			GameObject temp = InstantiateObject( order );
			ReplacingSubtask.AdjustToRefObject(temp.transform, mSpaceObjects[i].transform);
			temp.tag = "PlanetsObject";
			if (temp.GetComponent<Rigidbody>() == null) {
				temp.AddComponent<Rigidbody>();
			}
			temp.rigidbody.isKinematic = true;
			temp.rigidbody.useGravity = false;

			temp.transform.parent = mSpaceObjects[i].transform.parent;
			EllipseMove em = temp.GetComponent<EllipseMove>();
			em.PrepareEllipseMove();
			
			Collider[] colliders = temp.GetComponentsInChildren<Collider>();
			foreach (Collider c in colliders) {
				c.isTrigger = true;
			}

			// Untagging first matters because Destroy takes effect only at the end of the frame,
			// and a later FindGameObjectsWithTag in the same frame would otherwise still find it.
			mSpaceObjects[i].tag = "Untagged";
			Destroy(mSpaceObjects[i].gameObject);
			mSpaceObjects[i] = temp;
		}
	}
	
	public override void IncreaseSuccessful() {
		mSuccessful++;
		// Exact equality: the skill rises once, when the count reaches the number of loaded
		// objects.
		if (mSuccessful == mLoadedObjCnt) {
			IncreaseSkill(string.Empty);
		}
	}

	public void IncreaseObjOnPlanetsCnt() {
		mObjOnPlanetsCnt++;
	}

	public void DecreaseObjOnPlanetsCnt() {
		mObjOnPlanetsCnt--;
	}

	public override void Evaluate() {
		if (AreObjectPlaced()) {
			//update the success rate
			int correctlyPlaced = 0;
			foreach (GameObject obj in mSpaceObjects) {
				// Plays and successes are counted per object, so a round with 4 objects adds 4
				// plays.
				IncreasePlayed();
				if (obj.GetComponent<OrderPlanetsObject>().MPlacedCorrectly) {
					IncreaseSuccessful();
					correctlyPlaced++;
				}
			}
			if (correctlyPlaced == mSpaceObjects.Length) {
				TouchManager.LockFor(3.3f);
				FinishedCorrectly();
			} else {
				FinishedIncorrectly();
			}
		} else {
			AudioManager.INSTANCE.AddAudio( "PlanetsGame_OrderTask_Solution_PlaceEachObject", new List<IAudioObserver>(){ MouseMouth.INSTANCE }, true );
		}
	}

	/// <summary>
	/// On the first touch every object stops orbiting and stores its current position as
	/// MOrbitSpot.
	/// </summary>
	protected override void FirstTouch() {
		base.FirstTouch();

		GameObject[] objs = GameObject.FindGameObjectsWithTag("PlanetsObject");
		for (int i = 0; i < objs.Length; i++) {
			Destroy(objs[i].GetComponent<EllipseMove>());
			objs[i].GetComponent<OrderPlanetsObject>().MOrbitSpot = objs[i].transform.position;
		}
	}

	public override void ShowSolution(int pChosenSolution) {
		GameObject[] allAsteroids = null;
		Dictionary<string, GameObject> gosAsteroids = new Dictionary<string, GameObject>();
		for (int i = 1; i <= MAXIMUM_NUMBER_OF_ASTEROIDS; i++) {
			allAsteroids = GameObject.FindGameObjectsWithTag("Asteroid" + i);
			if (allAsteroids.Length > 0) {
				string color = ColorList.AllColors()[Rand.Int(0, ColorList.AllColors().Length)];
				foreach (GameObject allAsteroid in allAsteroids) {
					if (allAsteroid.name != "ObjToAsteroid" + i && allAsteroid.name != "ObjToAsteroid") {
						gosAsteroids.Add( allAsteroid.tag, allAsteroid );
					}
				}
			} else {
				break;
			}
		}

		//loop through space objects
		foreach (GameObject go_so in mSpaceObjects) {
			//check if space object is supposed to be there
			if (!go_so.GetComponent<OrderPlanetsObject>().MPlacedCorrectly && gosAsteroids.ContainsKey(go_so.transform.parent.tag)) {
				Vector3 pos = gosAsteroids[go_so.transform.parent.tag].transform.position;
				go_so.transform.position = new Vector3(pos.x, pos.y, go_so.transform.position.z);
			}
		}
	}
}
