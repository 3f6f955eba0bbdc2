// Stand-in for the Vungle ads SDK: no ad is shown; playAd reports the start at once and a completed (or skipped) view on a later frame.
using System;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
	public double TimeWatched { get; set; }
	public double TotalDuration { get; set; }
	public bool WasCallToActionClicked { get; set; }
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
#pragma warning disable 0067 // the stand-in has no playable-state changes or SDK log lines to report
	public static event Action<bool> adPlayableEvent;
	public static event Action<string> onLogEvent;
#pragma warning restore 0067
	// Whether the viewer skips the ads before their end.
	public static bool viewerSkips;

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
		Debug.Log("Vungle.init: " + androidAppId);
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		if (onAdStartedEvent != null)
		{
			onAdStartedEvent();
		}
		NextFrame.Call("VungleAdPlayer", () =>
		{
			if (onAdFinishedEvent != null)
			{
				onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = !viewerSkips });
			}
		});
	}
}
