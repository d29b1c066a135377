// Stand-in for Unity's ad service: always supported and ready; Show plays no advert, it puts a line
// on the host's screen and reports the advert finished at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported
		{
			get { return true; }
		}

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.shown.Add("advert: " + placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}
