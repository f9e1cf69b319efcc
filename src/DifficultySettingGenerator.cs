/*
 * Turns the enabled ProtoDifficultySetting components into one serialized subtask list when
 * GenerateNOW is ticked. Generate gathers the subtasks of each enabled setting and wraps them in
 * an ArrayOfSubtasks. It writes that to a folder built from the game and task types, in a file
 * named after the subtask type and the difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class DifficultySettingGenerator : FirstScript
{

    public GameType GameType;

    public TaskType TaskType;

    public SubtaskType SubtaskType;

    public DifficultyLevel.Type DifficultyType;
    
	public ProtoDifficultySetting[] ProtoSettings;

    // command string
    public bool GenerateNOW;

	// Use this for initialization
	void Start ()
	{
	
	}

	public string PathToRootSaveFolder = "Assets/resources/gameSetting/";
	public string Extention = ".xml";

    // Update is called once per frame
    void Update ()
    {
        if(GenerateNOW)
        {
            // The flag is cleared before Generate runs, so a failing generation is not retried on
            // every later frame.
            GenerateNOW = false;
            Generate();
        }
	}

	private void Generate()
	{
		string fileName = SubtaskType.ToString() + "_" + DifficultyType.ToString();
		Console.Log ("Generating: " + fileName, true);
		List<Subtask> allSubtasks = new List<Subtask> ();

		for (int i = 0; i < ProtoSettings.Length; i++)
		{
			if(ProtoSettings[i].ShouldUseForGenerating)
			{
				allSubtasks.AddRange(ProtoSettings[i].GetInitiatedSubtasks ());

				Console.Log ("Subtask Generated Cnt: " + ProtoSettings [i].SubtasksGeneratedCnt
					+ " identificator: " + ProtoSettings [i].SettingIdentificator, true);
			}
		}
		ArrayOfSubtasks arraySubtasks = new ArrayOfSubtasks (allSubtasks);

		string fullPath = PathToRootSaveFolder + GameType.ToString () + "/" + TaskType + "/";
		DataManager.CreateDirectory (fullPath, false);
		arraySubtasks.Serialize (fullPath + fileName + Extention);
	}
}
