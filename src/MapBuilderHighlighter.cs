/*
 * Recolors the tile of every atom in a mapSize-by-mapSize grid. Red marks atoms that hold a model.
 * Both resets turn tiles white, but UnHighLightOptions spares red tiles, so taken atoms stay
 * marked.
 */
using UnityEngine;

public class MapBuilderHighlighter {

	public static void HighlightTaken(FlatArrayTO2D<Atom> atoms, int mapSize)
	{
		for (int i = 0; i < mapSize; i++)
		{
			for (int j = 0; j < mapSize; j++)
			{
				if(atoms[i,j].Model != null)
				{
					atoms[i,j].tile.renderer.material.color = Color.red;
				}
			}
		}
	}

	public static void UnHighLightOptions(FlatArrayTO2D<Atom> atoms, int mapSize)
	{
		for (int i = 0; i < mapSize; i++)
		{
			for (int j = 0; j < mapSize; j++)
			{
				if(atoms[i,j].tile.renderer.material.color != Color.red)
				{
					atoms[i,j].tile.renderer.material.color = Color.white;
				}
			}
		}
	}

	public static void UnHighLightAll(FlatArrayTO2D<Atom> atoms, int mapSize)
	{
		for (int i = 0; i < mapSize; i++)
		{
			for (int j = 0; j < mapSize; j++)
			{
				atoms[i,j].tile.renderer.material.color = Color.white;
			}
		}
	}
}
