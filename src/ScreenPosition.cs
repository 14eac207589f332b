/*
 * Defines nine screen anchor positions and the video ad types, with None first so that it is the
 * zero default.
 */
using UnityEngine;

public enum ScreenPosition { UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight }

public enum eVideoAdType{
	None,
	Unity,
	ChartboostRewardVideoAd,
	ChartboostVideoAd
}
