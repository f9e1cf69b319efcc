/*
 * Describes one XML-serializable accessory slot; the Transform and Accessory references are left
 * out of the XML, and the slot counts as used whenever an Accessory is attached.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Accessory container.
/// </summary>
[System.Serializable]
public class AccessoryContainer
{
	#region Properties
	
	public bool IsSlotUsed
    {
        get
        {
            return Accessory != null;
        }
    }
	
	#endregion
	
	[HideInInspector] public bool IsSlotUsedFlag;
	public AccessoryType Type;
	public string Layer;
	[HideInInspector] public string MaterialName;
	
	[XmlIgnore] public Transform Transformation;
	[XmlIgnore] [HideInInspector] public Accessory Accessory;
}
