// Stand-in for Unity Ads: there is no ad network here, so a shown ad answers Failed.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		// Set by a test alone: the answer to the next Show, in place of Failed.
		public static ShowResult? nextResult;

		public static void Show(string zoneId, ShowOptions options) {
			ShowResult result = nextResult ?? ShowResult.Failed;
			nextResult = null;
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}
