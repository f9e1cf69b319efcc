using UnityEngine;

/// <summary>
/// Inspector-driven saver attached to each generated model.
/// </summary>
public class ChooseToGenerate : FirstScript
{
    public bool KeepAfterSave = false;
	public bool SaveThisPrefabNOW = false;
	public string OutputFolderPath = string.Empty;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Inspector-toggled flag acts as a one-shot command, cleared after the save runs.
		if(SaveThisPrefabNOW)
		{
			SavePrefab();
			SaveThisPrefabNOW =false;
		}
	}


	private void SavePrefab()
	{
		// Recalculate bounds
		Transform trans = transform;
		Vector3 originalPos = trans.position;
		// somehow, so that bounds are in the same coord system:
		trans.position = Vector3.zero;
		// Setting the position to zero and back leaves the transform where it was.
		trans.position = originalPos;

		// Unless kept, the generated object is removed after saving.
		if(KeepAfterSave == false)
		Destroy(gameObject);
	}
}
