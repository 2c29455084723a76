// Stand-in for Unity Ads: ready once initialized; showing an ad is only reported.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported
		{
			get { return Application.platform == RuntimePlatform.Android; }
		}

		public static void Initialize (string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady ()
		{
			return initialized;
		}

		public static void Show ()
		{
			Debug.Log ("Unity Ads: ad shown");
		}
	}
}
