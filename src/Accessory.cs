using UnityEngine;

/// <summary>
/// Accessory.
/// </summary>
public class Accessory : FirstScript, ITouchable
{
	private Transform trans;
	public Transform Trans
	{
		get
		{
			if (trans == null)
			{
				// Caches the Transform on first access.
				trans = transform;
			}
			return trans;
		}
	}
	
	/// <summary>
	/// Accessory callback
	/// </summary>
	public delegate void AccessoryAction(Accessory pAccessory);
	
	/// <summary>
	/// Type of the accessory.
	/// </summary>
	public AccessoryType Type;
	
	public Renderer[] ForChangingColor;
	
	public Puppy Owner;
	
	public AccessoryAction OnTouchBeganAction;
	public AccessoryAction OnTouchMovedAction;
	public AccessoryAction OnTouchEndedAction;
	
	/// <summary>
	/// Sets the material for accessory.
	/// </summary>
	/// <param name='pMaterial'>
	/// P material.
	/// </param>
	public void SetMaterial(Material pMaterial)
	{
		// Needs ForChangingColor set; unlike the getter below, this does not check for null.
		for (int i=0;i<ForChangingColor.Length;i++)
			ForChangingColor[i].material = pMaterial;
	}
	
	/// <summary>
	/// Currents the material of color able parts.
	/// </summary>
	/// <returns>
	/// The material of color able parts.
	/// </returns>
	public Material CurrentMaterialOfColorableParts()
	{
		// The first part's material stands for all colourable parts; null when there are none.
		if (ForChangingColor != null && ForChangingColor.Length >0)
			return ForChangingColor[0].material;
		
		return null;
	}
	
	/// <summary>
	/// The on touch began.
	/// </summary>
	public void OnTouchBegan()
	{
		if (OnTouchBeganAction != null)
			OnTouchBeganAction(this);
	}
	
	/// <summary>
	/// The on touch moved.
	/// </summary>
	public void OnTouchMoved()
	{
		if (OnTouchMovedAction != null)
			OnTouchMovedAction(this);
	}
	
	/// <summary>
	/// The on touch ended.
	/// </summary>
	public void OnTouchEnded()
	{
		if (OnTouchEndedAction != null)
			OnTouchEndedAction(this);
	}
}
