/*
 * Recolours a play-field tile by swapping its renderer material, which is looked up by name
 * through MaterialHolder when a string is given. Nothing changes when no MaterialHolder instance
 * exists.
 */
using UnityEngine;

public class OptionHighlighting: FirstScript
{
	PlayField mPlayField;
	
	void Start () 
	{
		mPlayField = GetComponent<PlayField>();
	}
	
	public void ChangeColorCurrent(Vector2 pField, string pColor)
	{
		if(Singleton<MaterialHolder>.INSTANCE != null)
			ChangeColorCurrent(pField, Singleton<MaterialHolder>.INSTANCE.GetColor(pColor));
	}
	
	public void ChangeColorCurrent(Vector2 pField, Material pColor)
	{
		mPlayField.Atoms[(int)pField.x, (int)pField.y].tile.renderer.material = pColor;
	}
}
