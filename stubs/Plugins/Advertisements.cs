// Stand-in for the Unity Ads plugin (UnityEngine.Advertisements). No ad network here: Initialize with a
// game id makes it initialized, and Show answers at once, Finished when initialized and Failed when not.
// isSupported is a plain flag, true by default; only a test's own call turns it off.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported = true;
		public static bool allowPrecache;
		static bool initialized;

		// Nothing is initialized on a platform ads don't support.
		public static bool isInitialized { get { return initialized && isSupported; } }

		public static void Initialize (string appId, bool testMode)
		{
			initialized = !string.IsNullOrEmpty (appId);
		}

		public static void Show (string zoneId, ShowOptions options)
		{
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log ("Advertisement: ad " + result);
			if (options != null && options.resultCallback != null) options.resultCallback (result);
		}
	}
}
