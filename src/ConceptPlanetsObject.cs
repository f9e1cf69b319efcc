using UnityEngine;

[AddComponentMenu("Scripts/Games/Planets/Concept Planets Object")]
public class ConceptPlanetsObject : PlanetsObject {

	public const string ASTEROIDS_TAG = "Asteroid1";
	public const string PLANETS_OBJECT_TAG = "PlanetsObject";

	protected override void Start() {
		base.Start();

		// After one second the object is turned off and on again, so trigger enter events fire for
		// overlaps that already exist.
		this.Invoke("Refresh", 1);
	}

	public void Refresh() {
		this.gameObject.SetActive(false);
		this.gameObject.SetActive(true);
	}

	public void OnTriggerEnter(Collider pOther) {
		// Contact with another object is handled in OnTriggerStay, not counted here.
		if (pOther.transform.tag == PLANETS_OBJECT_TAG) return;

		if (pOther.transform.parent.tag == ASTEROIDS_TAG) {
			// mCounted keeps one object from being counted twice while it touches several asteroid
			// colliders.
			if (!this.mCounted) {
				this.mCounted = true;
				((ConceptPlanetsSubtask)Singleton<PlanetsGame>.INSTANCE.CurrentTask.CurrentSubtask).IncreaseObjOnPlanetsCnt();
			}
			this.NearAsteroid = true;
			// The object's parent takes the asteroid colour tag, which CountObjOnPlanets reads
			// later.
			this.transform.parent.tag = pOther.tag;
		}
	}

	public void OnTriggerStay(Collider pOther) {
		// Follow while click
		if (this.mFollow) {
			if (pOther.transform.tag == PLANETS_OBJECT_TAG) return;

			if (pOther.transform.parent.tag == ASTEROIDS_TAG) {
				this.NearAsteroid = true;
			}
		}
		// We're back on orbit
		else {
			if (pOther.transform.tag == PLANETS_OBJECT_TAG) {
				this.mBackToOrbitTimer = 2f;

				// Overlapping released objects push apart along the offset between them; an exact
				// overlap gets a random direction so they can still separate.
				float xDiff = this.transform.position.x - pOther.transform.position.x;
				if (Mathf.Abs(xDiff) < 0.0000001f) {
					xDiff = Rand.Float();
					if (Rand.Bool()) xDiff *= -1;
				}
				// Scales the offset up to at least 100 and then divides by 100. For example 0.0345
				// becomes 345, which gives 3.45.
				while (Mathf.Abs(xDiff) < 100)
					xDiff *= 10;
				xDiff = Mathf.Round(xDiff) / 100;

				float yDiff = this.transform.position.y - pOther.transform.position.y;
				if (Mathf.Abs(yDiff) < 0.0000001f) {
					yDiff = Rand.Float();
					if (Rand.Bool()) yDiff *= -1;
				}
				while (Mathf.Abs(yDiff) < 100)
					yDiff *= 10;
				yDiff = Mathf.Round(yDiff) / 100;

				this.transform.position += new Vector3(xDiff * this.gameObject.collider.bounds.extents.x * 0.01f, yDiff * this.gameObject.collider.bounds.extents.y * 0.01f, 0);
			}
			else if (pOther.transform.parent.tag == ASTEROIDS_TAG) {
				// Still on an asteroid after leaving another of its colliders: counted again.
				if (!this.mCounted) {
					this.mCounted = true;
					((ConceptPlanetsSubtask)Singleton<PlanetsGame>.INSTANCE.CurrentTask.CurrentSubtask).IncreaseObjOnPlanetsCnt();
				}
				this.NearAsteroid = true;
				this.transform.parent.tag = pOther.tag;
			}
		}
	}

	/// <summary>
	/// Leaving any asteroid clears the colour tag and the count; while the object still touches
	/// another asteroid, OnTriggerStay sets both again.
	/// </summary>
	public void OnTriggerExit(Collider pOther) {
		if (pOther.transform.tag != PLANETS_OBJECT_TAG) {
			// ConceptSubtask has to increase cnt when OBJ and Planet parent are tagged
			if (this.mCounted) {
				this.mCounted = false;
				((ConceptPlanetsSubtask)Singleton<PlanetsGame>.INSTANCE.CurrentTask.CurrentSubtask).DecreaseObjOnPlanetsCnt();
			}
			this.NearAsteroid = false;
			this.transform.parent.tag = "Untagged";
		}
	}

}
