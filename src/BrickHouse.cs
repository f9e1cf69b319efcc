using System.Collections.Generic;

/// <summary>
/// Brick house.
/// </summary>
public class BrickHouse
{
	public int[] BrickColorId;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="BrickHouse"/> class.
	/// </summary>
	public BrickHouse()
	{}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="BrickHouse"/> class.
	/// </summary>
	/// <param name='pBricks'>
	/// P bricks.
	/// </param>
	/// <param name='pColors'>
	/// P colors.
	/// </param>
	public BrickHouse(Brick[] pBricks, ColorCan[] pColors)
	{
		Dictionary<string, int> dict = new Dictionary<string, int>();
		for (int i=0;i<pColors.Length;i++)
		{
			// Both the asset name and Unity's " (Instance)" name for a copied material map to the
			// can index. Two cans sharing a material name make Add throw.
			dict.Add(pColors[i].ColorMaterial.name, i);
			dict.Add(pColors[i].ColorMaterial.name + " (Instance)", i);
		}
		
		BrickColorId = new int[pBricks.Length];
		
		string matName=null;
		for (int i=0;i<pBricks.Length;i++)
		{
			matName = pBricks[i].renderer.material.name;
			if (dict.ContainsKey(matName))
				BrickColorId[i] = dict[matName];
			else
				Console.Log("Color " + matName + " not found between color cans.", true);
		}
	}
	
	
	/// <summary>
	/// Paints the these bricks.
	/// </summary>
	/// <param name='pBricks'>
	/// P bricks.
	/// </param>
	/// <param name='pColors'>
	/// P colors.
	/// </param>
	public void PaintTheseBricks(Brick[] pBricks, ColorCan[] pColors)
	{
		if (BrickColorId != null)
		{
			// Bricks and stored ids are paired by index up to the shorter length, so a changed
			// brick count still loads.
			var count = pBricks.Length < BrickColorId.Length ? pBricks.Length : BrickColorId.Length;
			for (int i=0;i<count;i++)
			{
				// Stored indices past the can list are skipped, leaving that brick as it is.
				if (BrickColorId[i] < pColors.Length)
					pBricks[i].renderer.material = pColors[BrickColorId[i]].ColorMaterial;
			}
		}
	}
}
