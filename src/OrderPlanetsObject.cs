/*
 * Tracks, for each placed object, whether it sits on an asteroid and whether that asteroid's tag
 * matches its parent's tag, keeping the current OrderPlanetsSubtask's on-planet count in step
 * through trigger callbacks. mCounted lets each object add at most one to the count while on an
 * asteroid and removes it on exit. Overlapping objects are nudged apart while mFollow is off.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Games/Planets/Order Planets Object")]
public class OrderPlanetsObject : PlanetsObject {
	bool mPlacedCorrectly = false;

	public bool MPlacedCorrectly {
		get {
			return mPlacedCorrectly;
		}
	}

	public void OnTriggerEnter(Collider pOther) {
		if (pOther.transform.tag == "PlanetsObject") {
			//do nothing
		} else if (pOther.transform.tag == this.transform.parent.tag) {
			if (!mCounted) {
				mCounted = true;
				((OrderPlanetsSubtask)PlanetsGame.INSTANCE.CurrentTask.CurrentSubtask).IncreaseObjOnPlanetsCnt();
			}
			mPlacedCorrectly = NearAsteroid = true;
		} else {
			if (!mCounted) {
				mCounted = true;
				((OrderPlanetsSubtask)PlanetsGame.INSTANCE.CurrentTask.CurrentSubtask).IncreaseObjOnPlanetsCnt();
			}
			NearAsteroid = true;
			mPlacedCorrectly = false;
		}
	}

	public void OnTriggerStay(Collider pOther) {
		if (mFollow) {
			if (pOther.transform.tag == "PlanetsObject") {
				//do nothing
			} else if (pOther.transform.tag == this.transform.parent.tag) {
				mPlacedCorrectly = NearAsteroid = true;
			} else {
				NearAsteroid = true;
				mPlacedCorrectly = false;
			}
		} else {
			// Still on an asteroid after leaving another collider: counted again.
			if (pOther.transform.tag != "PlanetsObject" && !mCounted) {
				mCounted = true;
				((OrderPlanetsSubtask)PlanetsGame.INSTANCE.CurrentTask.CurrentSubtask).IncreaseObjOnPlanetsCnt();
			}
			if (pOther.transform.tag == "PlanetsObject") {
				mBackToOrbitTimer = 2;
				// Small offsets are multiplied by ten until they reach at least 100, then rounded
				// and divided by 100, which keeps the sign and a magnitude of at least 1; 0.37
				// becomes 370 and then 3.7.
				float difference_x = this.transform.position.x - pOther.transform.position.x;
				// Identical positions get a random size and sign so the push still has a
				// direction.
				if (Mathf.Abs(difference_x) < 1e-07f) {
					difference_x = Rand.Float();
					if (Rand.Bool()) {
						difference_x *= -1;
					}
				}
				while (Mathf.Abs(difference_x) < 100) {
					difference_x *= 10f;
				}
				difference_x = Mathf.Round(difference_x) / 100f;
				float difference_y = this.transform.position.y - pOther.transform.position.y;
				if (Mathf.Abs(difference_y) < 1e-07f) {
					difference_y = Rand.Float();
					if (Rand.Bool()) {
						difference_y *= -1;
					}
				}
				while (Mathf.Abs(difference_y) < 100) {
					difference_y *= 10f;
				}
				difference_y = Mathf.Round(difference_y) / 100f;
				// Pushes away from the other object by that factor times 1% of the collider's
				// half-size on each axis.
				this.transform.position = this.transform.position + new Vector3(difference_x * this.gameObject.collider.bounds.extents.x * 0.01f, difference_y * this.gameObject.collider.bounds.extents.y * 0.01f, 0);
			} else if (pOther.transform.tag == this.transform.parent.tag) {
				mPlacedCorrectly = NearAsteroid = true;
			} else {
				NearAsteroid = true;
				mPlacedCorrectly = false;
			}
		}
	}

	public void OnTriggerExit(Collider pOther) {
		// Only leaving a non-object collider undoes the count and clears both flags.
		if (pOther.transform.tag != "PlanetsObject") {
			if (mCounted) {
				mCounted = false;
				((OrderPlanetsSubtask)PlanetsGame.INSTANCE.CurrentTask.CurrentSubtask).DecreaseObjOnPlanetsCnt();
			}

			mPlacedCorrectly = NearAsteroid = false;
		}
	}

	public void OnCollisionEnter(Collision col) {
		Debug.Log("colliding with " + col.gameObject.name);
	}
}
