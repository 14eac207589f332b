// Stand-in for the Everyplay video recording service: records, keeps the last recording and plays it.
using System;

public static class Everyplay
{
	private static bool hasRecording;

	public static bool IsRecordingSupported() => true;

	public static void StartRecording() => Console.WriteLine("[Everyplay] recording started");

	public static void StopRecording()
	{
		hasRecording = true;
		Console.WriteLine("[Everyplay] recording stopped");
	}

	public static void ShowSharingModal() => Console.WriteLine("[Everyplay] sharing modal shown");

	public static void PlayLastRecording() => Console.WriteLine(hasRecording ? "[Everyplay] playing last recording" : "[Everyplay] no recording to play");

	public static void Show() => Console.WriteLine("[Everyplay] opened");
}
