/*
 * Sets up one Panorama round. It fills default settings when no content is set, builds the layout
 * at the top row spot, and then draws a random row pattern sized to the layout's proxies. At End,
 * the row length and pattern are recorded before the base subtask ends.
 */
using UnityEngine;


public class PanoramaSubtask : ReplacingSubtask
{
	//MODELS
	public string[] modelsTypes = new string[]
	{ // kolekce resourcu pro modely - jde o obdelniky s houses - urcuje rozlisitalnost modelu
      //                                 v ramci jednoho panoramatu
        "common/buildings/house_0",
        "common/buildings/house_1",
	};
	
	public int MaxNumberOfDifferent = 4;
	
	//DESIGN
	public int[] RowPattern;	
	
	public override void Start ()
	{
		base.Start (); //spawn &set some models with Mover
		
		if(!IsContentSet)
			DefaultSetting();

		CreateLayout();
		// Must run after CreateLayout, because the pattern length comes from the layout's proxy
		// count.
		RowPattern = SelectRowPattern(Layout.proxies.Length, modelsTypes.Length);
	}
	
	protected override void CreateLayout ()
	{
		base.CreateLayout();
        Layout.transform.position = Singleton<PanoramaGame>.INSTANCE.topRowSpot.position;
	}
	
	public override void DefaultSetting ()
	{
		base.DefaultSetting ();
		
		// Uses the 8 object row layout only when no path was set.
		if(layoutResPath == string.Empty) //or is initiated before (shouldnt)
		{
			layoutResPath = "panorama/layout/objectsInRow_8";
		}

        // Overwrites any inspector value with the two house resources, so this setting yields two
        // model types.
        modelsTypes = new string[]
        { // kolekce resourcu pro modely - jde o obdelniky s houses - urcuje rozlisitalnost modelu
          //                                 v ramci jednoho panoramatu
            "common/buildings/house_0",
            "common/buildings/house_1",
        };
	}

	public static char[] GenerateAbstractRowPattern(int pPatternLength, int pMaxNumberOfDifferent = 4)
	{
		// The 15 letters cap both the pattern length and the number of distinct types.
		char[] allTypes = new char[]{'a','b','c','d','e','f','g','h','i','j','k','l','m','n','o'};

		if(pPatternLength > allTypes.Length)
			pPatternLength = allTypes.Length;

		int numberOfTypesIWillUse = allTypes.Length;
		// A limit of 0 or below, or one of 15 or more, means all 15 letters may be used.
		if(pMaxNumberOfDifferent > 0 && pMaxNumberOfDifferent < allTypes.Length)
			numberOfTypesIWillUse = pMaxNumberOfDifferent;

		char[] patternAbstract = new char[pPatternLength];

		//PatternCreation
		int rand = 0;
		bool allSame = true;
		int lastRand = rand;
		for (int i = 0; i < pPatternLength; i++) 
		{
			rand = Rand.Int(0, pPatternLength);
			// The random draw is folded into the allowed type range by the modulo.
			rand = rand % numberOfTypesIWillUse;

			patternAbstract[i] = allTypes[rand];

			if(i > 0 && allSame == true && rand != lastRand)
				allSame = false;
			lastRand = rand;

		}

		// A pattern longer than one whose letters all came out equal gets one position set to the
		// next letter, wrapping around. For example, with 4 types, "cccc" gets one 'd'.
		if(pPatternLength > 1 && allSame == true)
		{
			rand = Rand.Int(0, pPatternLength);

			lastRand = (lastRand + 1) % numberOfTypesIWillUse;
			patternAbstract[rand] = allTypes[lastRand];
		}

		return patternAbstract;
	}

	//practical
	protected virtual int[] SelectRowPattern(int pRowLength, int pTypeCnt)
	{
		// The letter pattern is turned into an int array by RowSubtask.MaterializeAbstractPattern,
		// given the number of model types.
		return RowSubtask.MaterializeAbstractPattern(GenerateAbstractRowPattern(pRowLength, MaxNumberOfDifferent), pTypeCnt);
	}

	public override void End ()
	{
		AddInfo("rowLength", Layout.instances.Length.ToString());
		AddInfo("rowPattern",Stats.ArrayForStats(RowPattern));

		base.End ();
	}
}
