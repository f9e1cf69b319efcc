/*
 * Concept variants of the planets subtask build on this class: it swaps each reference object in
 * the loaded layout for a draggable object carrying ConceptPlanetsObject, and then reads the
 * results back. Those objects' trigger callbacks raise and lower the on-planet count here and
 * write the colour tag onto their parent. CountObjOnPlanets turns those parent tags into
 * per-colour totals that subclasses compare in Evaluate.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConceptPlanetsSubtask : PlanetsSubtask {

	public ConceptPlanetsSubtask() : base() { }

	public override void AttachScript(GameObject pGO) {
		pGO.AddComponent<ConceptPlanetsObject>();
	}

	protected override void ReplaceProxies() {
		this.mSpaceObjects = GameObject.FindGameObjectsWithTag("RefPlanetsObject");
		int spaceObjectsCnt = this.mSpaceObjects.Length;
		GameObject tempGO = null;
		// Runs after CreateLayout has instantiated the layout, because the "RefPlanetsObject"
		// references are searched for in the scene; with none found the loop does nothing and
		// mSpaceObjects is empty.
		for (int i = 0; i < spaceObjectsCnt; i++) {
			tempGO = this.InstantiateObject();
			ReplacingSubtask.AdjustToRefObject(tempGO.transform, this.mSpaceObjects[i].transform);
			tempGO.tag = "PlanetsObject";
			// Unity only sends trigger messages when a Rigidbody is involved, so one is added if
			// needed and made kinematic so physics never moves the object.
			if (tempGO.GetComponent<Rigidbody>() == null) tempGO.AddComponent<Rigidbody>();
			tempGO.rigidbody.isKinematic = true;
			tempGO.rigidbody.useGravity = false;


			// Sharing the reference's parent matters: ConceptPlanetsObject writes the asteroid
			// colour onto this parent, and CountObjOnPlanets reads it back from there.
			tempGO.transform.parent = this.mSpaceObjects[i].transform.parent;
			if (this.mSpaceObjects[i].GetComponent<EllipseMove>() != null) {
				EllipseMove ellipse = tempGO.AddComponent<EllipseMove>();
				ellipse.PrepareEllipseMove();
			}

			foreach (Collider col in tempGO.GetComponentsInChildren<Collider>()) col.isTrigger = true;

			// Destroy only takes effect at the end of the frame, so the tag is cleared first to
			// keep any tag search in the same frame from finding the old reference.
			this.mSpaceObjects[i].tag = "Untagged";
			GameObject.Destroy(this.mSpaceObjects[i].gameObject);
			this.mSpaceObjects[i] = tempGO;
		}
	}

	/// <summary>
	/// Unlike the base version, which raises skill only once successes reach the loaded object
	/// count, every success here raises skill.
	/// </summary>
	public override void IncreaseSuccessful() {
		this.mSuccessful++;
		this.IncreaseSkill();
	}

	public void IncreaseObjOnPlanetsCnt() { this.mObjOnPlanetsCnt++; }
	public void DecreaseObjOnPlanetsCnt() { this.mObjOnPlanetsCnt--; }

	protected override void FirstTouch() {
		base.FirstTouch();
		GameObject[] objects = GameObject.FindGameObjectsWithTag("PlanetsObject");
		foreach (GameObject go in objects) {
			GameObject.Destroy(go.GetComponent<EllipseMove>());
			// Stops the orbit motion and stores where each object was at that moment as its orbit
			// spot.
			go.GetComponent<ConceptPlanetsObject>().MOrbitSpot = go.transform.position;
		}
	}

	/// <summary>
	/// Groups objects by their parent's tag, e.g. parents tagged Green, Green, Orange give {Green:
	/// 2, Orange: 1}; untouched parents count under "Untagged", and a null array gives an empty
	/// dictionary.
	/// </summary>
	protected Dictionary<string, int> CountObjOnPlanets() {
		Dictionary<string, int> chckDict = new Dictionary<string, int>();
		if (this.mSpaceObjects != null)
			foreach (GameObject go in this.mSpaceObjects) {
				if (!chckDict.ContainsKey(go.transform.parent.tag))
					chckDict.Add(go.transform.parent.tag, 1);
				else
					chckDict[go.transform.parent.tag]++;
			}

		return chckDict;
	}
}
