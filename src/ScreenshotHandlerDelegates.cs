/*
 * Declares delegate shapes for loading an object by path and type, and for mapping one string to
 * another.
 */
using UnityEngine;
using System;
using NativeDialogModes;

public delegate UnityEngine.Object LoadAssetDelegate(string path, Type type);
public delegate string PathFromGUIDDelegate(string path);
