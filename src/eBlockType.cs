/*
 * Defines five difficulty levels, numbered zero for Beginner through four for SuperHard.
 */
using UnityEngine;
using NativeDialogModes;

public enum eBlockType
{
	Beginner,
	Easy,
	Medium,
	Hard,
	SuperHard
}
