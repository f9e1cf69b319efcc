/*
 * Game model made of stacked level transforms, with a 3x3 grid of blocked cells set in the
 * Inspector through three MultiDimensionalBool columns. Awake turns those columns into the taken
 * matrix and disables the levels' colliders. Copy clones the model, and CutGutsOut destroys its
 * level objects.
 */
using UnityEngine;

[System.Serializable]
public class MultiDimensionalBool
{
    //first column of the array (bottom -> up)
    public bool boolArray;
    //second column
    public bool boolArray1;
    //third column
    public bool boolArray2;
}

public class GameModel : GameObj
{
    public const bool TestFlag = false;

	public Transform[] levels;

    public ModelType ModelType;

    public bool[,] taken;

    public MultiDimensionalBool[] LandLocationBoolArray;

    public Transform TopLevel
    {
        // The last entry of levels is treated as the top level.
        get { return levels[levels.Length - 1]; }
    }
	
	void Awake()
	{
        taken = new bool[3, 3];


        // A missing array, or one not three long, is replaced by a default with only the centre
        // cell, taken[1,1], marked.
        if (LandLocationBoolArray == null || LandLocationBoolArray.Length != 3)
        {
            LandLocationBoolArray = new MultiDimensionalBool[3];
            for(int i = 0; i < 3; ++i)
            {
                LandLocationBoolArray[i] = new MultiDimensionalBool();
            }
            LandLocationBoolArray[1].boolArray1 = true;
        }

        // Each column's fields are stored in reverse: its third field becomes index 0 and its
        // first field index 2. For example, LandLocationBoolArray[2].boolArray sets taken[2,2].
        taken[0, 0] = LandLocationBoolArray[0].boolArray2;
        taken[0, 1] = LandLocationBoolArray[0].boolArray1;
        taken[0, 2] = LandLocationBoolArray[0].boolArray;
        taken[1, 0] = LandLocationBoolArray[1].boolArray2;
        taken[1, 1] = LandLocationBoolArray[1].boolArray1;
        taken[1, 2] = LandLocationBoolArray[1].boolArray;
        taken[2, 0] = LandLocationBoolArray[2].boolArray2;
        taken[2, 1] = LandLocationBoolArray[2].boolArray1;
        taken[2, 2] = LandLocationBoolArray[2].boolArray;

		SetEnableInnerColliders(false);
	}
    /// <summary>
    /// Rotates the taken matrix at 90°.
    /// </summary>
    void RotateMatrix()
    {
        bool [,] matrix = new bool[3,3];
        for (int x = 0; x < 3; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                matrix[x, y] = taken[3 - y - 1, x];
            }
        }
        Console.Log("New matrix"+ taken[0, 0] + " " + taken[0, 1] + " " + taken[0, 2] + "/n"
                                + taken[1, 0] + " " + taken[1, 1] + " " + taken[1, 2] + "/n"
                                + taken[2, 0] + " " + taken[2, 1] + " " + taken[2, 2] + "/n");
        taken = matrix;
    }

	public virtual void SetEnableInnerColliders(bool pEnable)
	{
		// Null level entries and levels without a collider are skipped.
		if (levels != null)
		{
			for (int i = 0; i < levels.Length; i++)
			{
				if (levels[i] != null && levels[i].collider != null)
					levels[i].collider.enabled = pEnable;
			}
		}
	}

    /// <summary>
    /// Deletes model's guts.
    /// </summary>
    public override void CutGutsOut()
    {
        foreach (Transform t in levels)
        {
            Destroy(t.gameObject);
        }
    }
    
    public GameModel Copy(string pName = "")
    {
        // Instantiate clones the whole object with its children, and the clone keeps Unity's
        // "(Clone)" name unless pName is given.
        GameModel copy = Instantiate(this) as GameModel;
        
        if (pName != string.Empty)
        {
            copy.name = pName;

        }
        return copy;
    }
}
