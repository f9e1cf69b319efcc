/*
 * Accessory kinds, numbered from zero, with sunGlasses as the default value.
 */
using UnityEngine;

public enum AccessoryType
{
	sunGlasses,
	bowknot,
	beard,
	cylinder,
	butterflyWings
}
