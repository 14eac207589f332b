// Stand-in for the device services: local notifications and the native share sheet (Android, iOS).
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidLocalNotification
{
	public static readonly AndroidLocalNotification Instance = new AndroidLocalNotification();
	private readonly Dictionary<int, string> pending = new Dictionary<int, string>();
	private int lastId;

	public IEnumerable<int> Pending => pending.Keys;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		pending[++lastId] = message;
		Console.WriteLine("[AndroidLocalNotification] #" + lastId + " " + title + ": " + message + " in " + seconds + " s");
		return lastId;
	}

	public void CancelLocalNotification(int id)
	{
		Console.WriteLine("[AndroidLocalNotification] " + (pending.Remove(id) ? "cancelled #" + id : "no notification #" + id + " to cancel"));
	}
}

public class SocialNativeAndroid : MonoBehaviour
{
	public void PostScreenShot(Texture2D image)
	{
		Console.WriteLine("[SocialNativeAndroid] " + (image == null ? "no image to share" : "share " + image.width + "x" + image.height + " image"));
	}
}

public class SocialNativeIOS : MonoBehaviour
{
}
