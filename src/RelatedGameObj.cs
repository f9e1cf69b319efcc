/*
 * Returns the objects of the first container matching both relation type and difficulty, or null
 * when none matches; the containers are serializable for editing in the inspector.
 */
using UnityEngine;
public class RelatedGameObj : FirstScript {
	public enum Type
	{
		None,
		SimilarPart,
		ColorVariation,
		Kind
	}

	public RelationContainer[] ListsOfRelatedObjects;

	public GameObject[] GetRelatedObjects(Type pRelatedBy, DifficultyLevel.Type pDifficultyType)
	{
		for (int i = 0; i < ListsOfRelatedObjects.Length; i++) {
			if(ListsOfRelatedObjects[i].RelatedBy == pRelatedBy
			   && ListsOfRelatedObjects[i].DifficultyType == pDifficultyType)
				return ListsOfRelatedObjects[i].RelatedObjects;
		}

		return null;
	}

	[System.Serializable]
	public class RelationContainer
	{
		public Type RelatedBy;
		public DifficultyLevel.Type DifficultyType;
		public GameObject[] RelatedObjects;
	}
}
