// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized; a shown video finishes at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		private static bool initialized;

		public static bool isSupported => true;
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode) => initialized = true;

		/// <summary>
		/// Unlike Unity Ads, this reports ready without any ad loaded.
		/// </summary>
		public static bool isReady() => initialized;

		public static void Show(string zone, ShowOptions options)
		{
			Console.WriteLine("[Advertisement] video shown" + (zone == null ? "" : " at " + zone));
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
