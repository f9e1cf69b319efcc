/*
 * Builds replacing subtasks from groups of model prefabs. Each container yields a seeded random
 * subset, and the non-empty subsets form groups. The groups are then either combined into sets
 * holding one model per group or merged. For every layout, one subtask is made per resulting path
 * array, with identifiers counted from zero across layouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Для локационных заданий, например подмена в одном или целом ряду
/// </summary>
public class ReplacingTaskDifficultySetting : ProtoDifficultySetting
{
	[Serializable]
	public class GameObjContainer
	{
		[UnityEngine.SerializeField]
		private GameObj[] gameObjects;

		public int RandGenSeed;
		public float Fraction = 1f;
		
		public GameObj[] GetGameObjects()
		{
			// Seeding with RandGenSeed makes the same seed always pick the same subset.
			Random rand = new Random(RandGenSeed);

			// Fraction at or below 0, at or above 1, or an empty or null array returns the array
			// itself, unchanged.
			if (Fraction > 0 && Fraction < 1 && gameObjects != null && gameObjects.Length > 0)
			{
				//generate for each item list of random index and check if its exist in result set
				int n = gameObjects.Length;
				float cnt = 0f;
				bool[] chooses = new bool[n];
				int startIdx;
				int idx;
				bool isFull = false;
				// Picks until the chosen share reaches Fraction, so the count rounds up: with 4
				// objects and Fraction 0.3, the shares 0 and 0.25 are both below it, so 2 objects
				// are picked.
				while (cnt / n < Fraction)
				{
					startIdx = idx = rand.Next(0, n);
					// find a empty slot forward
					while (chooses[idx])
					{
						// An index already taken moves on to the next free one, wrapping to 0 at
						// the end.
						idx = (idx + 1) % n;
						if (startIdx == idx)
						{
							// no more slot :-O
							isFull = true;
							break;
						}
					}
					chooses[idx] = true;
					++cnt;
					if (isFull) break;
				}
				List<GameObj> output = new List<GameObj>();
				// The output keeps the container's original order, not the order of picking.
				for (int i = 0; i < n; ++i)
					if (chooses[i]) output.Add(gameObjects[i]);
				return output.ToArray();
			}

			return gameObjects;
		}

	}
	public bool MakeCombinationsNotMerge = true;
	public Layout[] PossibleLayouts;

	public const bool TestFlag = false;

	public GameObjContainer[] ModelTypesToCombine;

	/// <summary>
	/// получает массивы объектов и собирает варианты отдельных множеств без повторения
	/// </summary>
	/// <param name="listArraysGOs"></param>
	/// <returns></returns>
	protected HashSet<HashSet<GameObj>> CombineGameObject(List<GameObj[]> listArraysGOs)
	{
		// No groups give no sets, which also ends the recursion.
		if (listArraysGOs.Count == 0)
		{
			return new HashSet<HashSet<GameObj>>();
		}

		// Works on a copy, so removing the first group leaves the caller's list intact.
		List<GameObj[]> listArraysGOs2 = new List<GameObj[]>();
		for (int i = 0; i < listArraysGOs.Count; i++)
		{
			listArraysGOs2.Add(listArraysGOs[i]);
		}
		HashSet<HashSet<GameObj>> listSets = new HashSet<HashSet<GameObj>>();
		GameObj[] first = listArraysGOs2[0];
		listArraysGOs2.Remove(first);
		for (int i = 0; i < first.Length; i++)
		{
			// This is recomputed for every element because the loop below adds into these sets;
			// one shared result would pile several elements of the first group into the same sets.
			HashSet<HashSet<GameObj>> listSets1 = CombineGameObject(listArraysGOs2);
			if (listSets1.Count == 0)
			{
				listSets1.Add(new HashSet<GameObj>());
			}
			foreach (HashSet<GameObj> set in listSets1)
			{
				set.Add(first[i]);
				bool unique = true;
				// The outer HashSet compares inner sets by reference, so duplicates are found with
				// SetEquals: groups [a,b] and [c] yield {a,c} and {b,c}, while [a] and [a] yield
				// just {a}.
				foreach (HashSet<GameObj> setSaved in listSets)
				{
					if (setSaved.SetEquals(set))
					{
						unique = false;
					}
				}
				if (unique)
				{
					listSets.Add(set);
				}
			}
		}
		return listSets;
	}

	protected List<string[]> ModelTypesPaths(HashSet<HashSet<GameObj>> setOfSets, int requiredNumberOfModels)
	{
		return new List<string[]>();
	}

	protected List<string[]> ModelTypesPathsMergeArrays(List<GameObj[]> pSelectedPrefabs)
	{
		HashSet<string> existingModelTypePaths = new HashSet<string>();
		List<string[]> itemSetsWithModelTypes = new List<string[]>();
		string[] itemSetWithModelTypes = null;
		itemSetWithModelTypes = new string[existingModelTypePaths.Count];
		int itemSetWithModelTypesIdx = 0;
		foreach (string existingModelTypePath in existingModelTypePaths)
		{
			itemSetWithModelTypes[itemSetWithModelTypesIdx] = existingModelTypePath;
			++itemSetWithModelTypesIdx;
		}
		itemSetsWithModelTypes.Add(itemSetWithModelTypes);

		return itemSetsWithModelTypes;
	}

	public override List<Subtask> GetInitiatedSubtasks()
	{
		List<Subtask> subtasks = base.GetInitiatedSubtasks();
		List<GameObj[]> gameObjsArraysList = GetArraysOfModels();
		List<string[]> modelShelfTypesPaths = null;

		if (MakeCombinationsNotMerge)
		{
			int reqModelsCnt = gameObjsArraysList.Count;
			HashSet<HashSet<GameObj>> foundSets = CombineGameObject(gameObjsArraysList);
			modelShelfTypesPaths = ModelTypesPaths(foundSets, reqModelsCnt);

		}
		else
		{
			modelShelfTypesPaths = ModelTypesPathsMergeArrays(gameObjsArraysList);
		}

		Layout tmpLayout = null;
		// The identifiers count on across the layouts, so each subtask keeps its own.
		SubtasksGeneratedCnt = 0;
		// Makes layouts times path arrays subtasks: 2 layouts and 3 path arrays give identifiers
		// ending 0 to 5.
		for (int j = 0; j < PossibleLayouts.Length; j++)
		{
			tmpLayout = PossibleLayouts[j];
			int pathsIdx = 0;

			while (pathsIdx < modelShelfTypesPaths.Count)
			{
				ReplacingSubtask subtask = GetInitiatedSubtask(modelShelfTypesPaths, pathsIdx);

				subtask.SettingIdentifier = SettingIdentificator + SubtasksGeneratedCnt.ToString();
				subtasks.Add(subtask);
				SubtasksGeneratedCnt++;
				pathsIdx++;
			}
		}
		return subtasks;
	}

	protected List<GameObj[]> GetArraysOfModels()
	{
		List<GameObj[]> gameObjsArraysList = new List<GameObj[]>();
		GameObj[] gameObjs;
		for (int i = 0; i < ModelTypesToCombine.Length; i++)
		{
			gameObjs = ModelTypesToCombine[i].GetGameObjects();
			// Empty selections are dropped, because an empty first group in CombineGameObject
			// would yield no sets at all.
			if (gameObjs != null && gameObjs.Length > 0)
			{
				gameObjsArraysList.Add(gameObjs);
			}
		}
		return gameObjsArraysList;
	}

	/// <summary>
	/// получает дефолтный сабтаск, наследник - расширяет
	/// </summary>
	/// 
	/// <returns></returns>
	protected virtual ReplacingSubtask GetInitiatedSubtask(List<string[]> pModelTypesPaths, int pIndex)
	{
		return new ReplacingSubtask();
	}
}
