// Stand-in for Unity's ad service (UnityEngine.Advertisements). No ad is shown: an ad is ready,
// and when the frame ends, after Show has returned, the callback gets the result a test set
// (Finished by default).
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
			if (options == null || options.resultCallback == null) return;
			ShowResult result = nextResult;
			Action closed = null;
			closed = () => { Host.frameEnded -= closed; options.resultCallback(result); };
			Host.frameEnded += closed;
		}
	}
}
