/*
 * Groups the settings for opening an on-screen keyboard: a Unity keyboard type, five flags and an
 * integer.
 */
using UnityEngine;

public struct KEYBOARD_INFO
{
	public TouchScreenKeyboardType type;
	public bool autoCorrect;
	public bool multiline;
	public bool secure;
	public bool alert;
	public bool hideInput;
	public int insert;
}
