// Stand-in for Unity's ad service (UnityEngine.Advertisements). No ad is shown: an ad is ready,
// and Show reports the result a test set (Finished by default) through the callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult nextResult = ShowResult.Finished;
		public static bool IsReady() { return ready; }
		public static void Show(string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback(nextResult);
		}
	}
}
