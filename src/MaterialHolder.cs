using UnityEngine;

/// <summary>
/// Holds the colors.
/// </summary>
[AddComponentMenu("Scripts/Lists/Material Holder")]
public class MaterialHolder : Singleton<MaterialHolder> {

	// list of all materials used for each color
	public Material Black;
	public Material BlueOutline;
	public Material BlueLightOutline;
	public Material GrayDarkOutline;
	public Material GreenOutline;
	public Material OrangeOutline;
	public Material WhiteOutline;
	public Material YellowOutline;

	/// <summary>
	/// Gets the color.
	/// </summary>
	/// <returns>The color.</returns>
	/// <param name="pColorName">P color name.</param>
	public Material GetColor(string pColorName){
		// Names not listed below, null included, fall back to the blue outline rather than
		// returning null, so callers always get a material.
		switch (pColorName){
		
		case "Black": 		return Black; 
			
			
		case "Blue":	return BlueOutline;
		case "BlueLight":	return BlueLightOutline;
		
		case "Green":		return GreenOutline;
		case "GrayDark":	return GrayDarkOutline;
		case "Orange":		return OrangeOutline;
			
		case "White":		return WhiteOutline;	
		case "Yellow":	return YellowOutline;	
			
		// Shares BlueOutline with the "Blue" case, so an unknown name and "Blue" look the same.
		default:			return BlueOutline; 
		}
	}

	

}
