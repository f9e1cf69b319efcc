using UnityEngine;

public class GameModelGenerator : FirstScript
{
	public class LevelFolder
	{
		public GameObject[] Templates;
		public int GeneratedCnt;
		public int RotationCnt;
		public int NumberOfTypes;
		public bool Rotating = false;
		public LevelFolder(GameObject[] pTemplates, bool pRotating = false)
		{
			Rotating = pRotating;
			Templates = pTemplates;
			NumberOfTypes = pTemplates.Length;
		}


		// get Next Template pTemplate
		public GameObject GetTemplate()
		{
			// Cycles through the templates; NumberOfTypes of 0 throws DivideByZeroException.
			return Templates[GeneratedCnt % NumberOfTypes];
		}

		/// <summary>
		/// Increases the generated cnt, and tells you, if there is another step
		/// left in rotation.
		/// </summary>
		/// <returns><c>true</c>, if generated cnt was increased, <c>false</c> otherwise.</returns>
		public bool IncreaseGeneratedCountOverflows()
		{
			if (Rotating)
			{
				RotationCnt++;
				// With rotation, each template is used four times (0, 90, 180, 270 degrees) before
				// moving to the next one.
				if(RotationCnt % 4 != 0) // if it can't evenly be devided by 4
				{
					return false;
				}
				// else it will be increased by the standard algo
				RotationCnt = 0;
			}
			GeneratedCnt++;

			// when there is
			if (GeneratedCnt >= NumberOfTypes)
			{
				GeneratedCnt = 0;
				return true; // we are through all of them!
			}
			return false;
		}
	}

	

	/// <summary>
	/// How generated model be named.
	/// </summary>
	public string NameTemplate;

	/// <summary>
	/// First number of number, that is added onto the name to
	/// be sure, if we have the same name, there will be not
	/// newer file with the same name, but rather new file with
	/// a new number.
	/// </summary>
	[HideInInspector]
	public int InitNumber;

	// maximal number of generated models
	[HideInInspector]
	public int PermutationLimitNumber = int.MaxValue;

	/// <summary>
	/// Possibilities: Building / Path
	/// </summary>
	public ModelType ModelType;

	/// <summary>
	/// The path to root folder with templates for a specific model type.
	/// </summary>
	public string PathToRoot;

	/// <summary>
	/// Data representing a future model. You must say, it's name of subfolder,
	/// where there are templates, and, if you have enabled rotation for all
	/// templates in folder.
	/// </summary>
	public ModelLevelSeed[] FutureLevels;

    /// <summary>
    /// The output folder path.
    /// </summary>
	public string OutputFolderPath = "assets/resources";

    /// <summary>
    /// Will the Generateds save themselves? or _YOU_will_do_it
    /// Insidious feature!!!!!!! :D
    /// </summary>
    public bool SaveToFolder;

    /// <summary>
    /// GENERATE!!!
    /// </summary>
	public bool GenerateNOW;

    /// <summary>
    /// Folders, that contain templates for level(its level, or floor) defined by
    /// desired model.
    /// </summary>
	private LevelFolder[] mAllFolders;

	/// <summary>
	/// Current folder.
	/// </summary>
	public LevelFolder CurrentFolder
	{
		get
		{ 
			return mAllFolders [mCurrentFolderIndex];
		}
	}

	/// <summary>
	/// The index of actually generating folder.
	/// </summary>
	private int mCurrentFolderIndex;

	#region Colision checking

	// this statics should hold last bounds
	// so that we could know, if some place is not busy
	// AND NOT CONTROLING COLLISIONREGION ON MODELS
	// GENERATING THEM A BIT func APART.
	private static int shift = 1;
	/// <summary>
	/// Static, so the offset carries over between Generate runs and keeps new models to the right
	/// of older ones.
	/// </summary>
	private static float lastXBound = 1; // for now not neccessary to use ALL BOUNDS

	#endregion

    void Update()
    {
        // one way invoke method
        if(GenerateNOW)
        {
            Generate();
            GenerateNOW = false;
        }
    }

	public void Generate ()
	{
		// Folders are reloaded each run so that template changes in Resources are picked up.
		mAllFolders = LoadLevelTemplatesInFolders(FutureLevels);
		int levelsCnt = FutureLevels.Length;
		GameObject[] models = new GameObject[levelsCnt];
		int i = 0;
		int iteration = 0;
		// Total combinations, e.g. 3 templates plus 2 rotating templates gives 3 * 2 * 4 = 24
		// models.
		int maxLimit = CalculatePossibilities(mAllFolders);

        // while not buildCnt
		while (iteration < maxLimit)
		{
			i = 0; // reset from last time
			// for every level model
			// take correct model from folders
			for (; i < levelsCnt; i++)
			{
				models[i] = mAllFolders[i].GetTemplate();
			}
			// do the compose
			// This build compose every array of met optional templates
			ComposeModel(NameTemplate + iteration, models, mAllFolders);
			// next iteration step
			iteration++;
			// The break comes before the increment, so the counters never advance past the last
			// combination and no folder index runs off the end.
			if (iteration >= maxLimit) // if it's the end, quit
			{
				break;
			}

			// if overflows, finish quit
			while (CurrentFolder.IncreaseGeneratedCountOverflows())
			{
				mCurrentFolderIndex++;
			}
			// The next increment always starts again at the first folder.
			mCurrentFolderIndex = 0; // reset
		}
	}

    /// <summary>
    /// Loads level templates in directories.
    /// </summary>
    /// <returns>The level templates in directories.</returns>
    /// <param name="pFutureLevels">P future levels.</param>
	private LevelFolder[] LoadLevelTemplatesInFolders (ModelLevelSeed[] pFutureLevels)
	{
		LevelFolder[] allLevels = new LevelFolder[pFutureLevels.Length];

		int i = 0;
		foreach (ModelLevelSeed levelTypePathName in pFutureLevels)
		{
			allLevels [i] = new LevelFolder (Resources.LoadAll<GameObject> (PathToRoot + "/" + levelTypePathName.PathToLevelType),
                                             levelTypePathName.DoDifferentRotations);
			i++;
		}

		return allLevels;
	}

    /// <summary>
    /// Counts how many possibilities there are.
    /// </summary>
    /// <returns>The possibilities.</returns>
    /// <param name="pAllLevels">P all levels.</param>
	private int CalculatePossibilities (LevelFolder[] pAllLevels)
	{
		// Starts at 1 so it works as a product; an empty folder list gives one model with no
		// levels.
		int possibilities = 1;
		int cnt = 0;
		foreach (LevelFolder folder in pAllLevels)
		{
			cnt = folder.NumberOfTypes;

			if (folder.Rotating)
			{
				cnt *= 4;
			}

			// int multiplication can overflow when there are many large folders.
			possibilities *= cnt;
		}
		return possibilities;
	}

    /// <summary>
    /// Composes the model.
    /// </summary>
    /// <returns>The model.</returns>
    /// <param name="pName">P name.</param>
    /// <param name="pModelLevels">P model levels.</param>
    /// <param name="pLevelData">P level data.</param>
	private GameObject ComposeModel (string pName, GameObject[] pModelLevels, LevelFolder[] pLevelData)
	{
		// Initializing root gameobject with GameModel and BuildingModel component
		Transform root = new GameObject (pName).transform;
		GameModel modelData = root.gameObject.AddComponent<GameModel> ();
		modelData.ModelType = this.ModelType;
        // Levels of GameModel. Every level should be only template or floor
		modelData.levels = new Transform[pModelLevels.Length];

        // Bounding box calculations
        Vector3 minBounds = Vector3.zero;
        Collider lastCollider = null;

		// Building our model using templates
		// (Building Template __ Building Floor)
		for (int i = 0; i < pModelLevels.Length; i++)
		{
			// Instantiated copies are named after their templates so the level names stay
			// readable.
			GameObject childGo = Instantiate(pModelLevels [i]) as GameObject;
			childGo.name = pModelLevels[i].name;
			Transform child = childGo.transform;
            child.parent = root;
			modelData.levels [i] = child;

			// if this level have rotation
			if (pLevelData [i].Rotating)
			{
				// RotationCnt runs 0 to 3, so the rotation is 0, 90, 180 or 270 degrees.
				float rotation = pLevelData[i].RotationCnt * 90;
				child.Rotate (new Vector3 (0, pLevelData[i].RotationCnt * 90, 0));
				childGo.name = childGo.name + "_rot" + rotation;
			}

			// this is a stack, so if I'm not a first piece
			if (i > 0)
			{
				// then I have to stand on the ground of my previous instance
				Vector3 newPosition = child.position;
				// Each level sits on the top of the last collider seen; if no earlier level had a
				// collider, it stays where it stands.
				if (lastCollider != null)
				{
					newPosition.y = lastCollider.bounds.max.y;
				}
				child.position = newPosition;
			}
			else if(childGo.collider != null)
			{
				// Only the first level's minimum is used, as the base corner of the selection box.
				minBounds = childGo.collider.bounds.min; // BOUNDS!!
			}

			if(childGo.collider != null)
			{
				lastCollider = childGo.collider;
			}
		}

        BoxCollider selectCollider = root.gameObject.AddComponent<BoxCollider>();
        // Spans from the base of the first level to the top of the highest collided level; empty
        // when no level has a collider.
        Vector3 size = lastCollider != null ? lastCollider.bounds.max - minBounds : Vector3.zero;
        // Centred at half height so the box rests on the root origin.
        Vector3 center = new Vector3(0, size.y * 0.5f, 0);
        selectCollider.size = size;
        selectCollider.center = center;
       

        if(SaveToFolder)
        {
        }
        else
        {
            // This component handles the save per model when SaveToFolder is off.
            ChooseToGenerate saver = root.gameObject.AddComponent<ChooseToGenerate>();
            saver.OutputFolderPath = OutputFolderPath;
        }

        selectCollider.enabled = false;
        

		if (lastCollider != null)
		{
            // Move it right the lastGenerated building
			Bounds bounds = lastCollider.bounds;
			// Models are placed further along X for each one, scaled by the previous model's width
			// plus a 30% gap.
			root.position = new Vector3 (root.position.x + lastXBound * 1.3f * shift,
										 root.position.y,
										 root.position.z);
			lastXBound = bounds.max.x;
            // A floor of 1 keeps the spacing from collapsing for small or negative bounds.
            if (lastXBound < 1) lastXBound = 1;
			shift++;
		}
		return root.gameObject;
	}
}

/// <summary>
/// Seed for proper level model. With this, a generator can compose many possibilities of
/// complex models.
/// </summary>
[System.Serializable]
public class ModelLevelSeed 
{
    /// <summary>
    /// The path to level subfolder. This subfolder contains
    /// GameObjects(Models) with which the generator will work.
    /// </summary>
    public string PathToLevelType;
    /// <summary>
    /// Should the templates be rotated during generation(always for every template).
    /// It means instance will be made for every 90 deegris rotation around axis Y.
    /// </summary>
    public bool DoDifferentRotations = false;
}
