// Stand-in for Unity Ads (UnityEngine.Advertisements): a rewarded video is always ready and, once shown,
// finishes on the next frame, unless a test chooses another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>O resultado dos proximos videos; so um teste o muda.</summary>
		public static ShowResult resultado;

		public static bool IsReady (string placementId) { return true; }

		public static void Show (string placementId, ShowOptions showOptions)
		{
			ShowResult r = resultado;
			Motor.Adiar (0, () => {
				Console.WriteLine ("ad: " + placementId + " shown, " + r);
				if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback (r);
			});
		}
	}
}
