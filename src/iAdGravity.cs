/*
 * Defines two vertical placements, where TOP is zero and so is the default value.
 */
using UnityEngine;

public enum iAdGravity
{
	TOP,
	BOTTOM
}
