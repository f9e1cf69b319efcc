using UnityEngine;

[AddComponentMenu("Scripts/Games/Planets/Try Interpol")]
public class TryInterpol : FirstScript {
	public float mSpeed = 0.3f;
	private float mTimer = 0;

	public GameObject E;
	public GameObject F;

	// Use this for initialization
	void Start() { }

	// Update is called once per frame
	void Update() {
		// Wrapping at 1 makes the object loop from E to F over and over; with mSpeed 0.3 one pass
		// takes about 3.3 seconds.
		if (this.mTimer > 1) this.mTimer--;

		this.mTimer += Time.deltaTime * this.mSpeed;
		this.transform.position = Vector3.Lerp(this.E.transform.position, this.F.transform.position, this.mTimer);
	}
}
