/*
 * Dial modes; AUTO is zero and so the default value.
 */
using UnityEngine;

public enum DialType
{
	AUTO,
	HIGHLIGHT,
	VOICE,
	USER
}
