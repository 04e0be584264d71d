// Stand-in for the ConsoliAds ad mediation plug-in. No ad network is reached: it prints the ad it
// would show. Placement 1 is the rewarded video, which plays to its end at once, unless the user
// closes it early.
using System;
using UnityEngine;

public class ConsoliAds
{
	static readonly ConsoliAds instance = new ConsoliAds ();

	public static ConsoliAds Instance { get { return instance; } }

	public static event Action onRewardedVideoAdCompletedEvent;

	/// <summary>While set, only rewarded videos are shown.</summary>
	public bool hideAds;

	/// <summary>While set, the user closes each rewarded video before its end: nothing is paid.</summary>
	public bool closeVideos;

	public string moreFunURL = "https://example.com/more-games";

	public void ShowAd (int sceneIndex)
	{
		if (sceneIndex == 1 && closeVideos) {
			Debug.Log ("ConsoliAds: rewarded video closed early");
		} else if (sceneIndex == 1) {
			Debug.Log ("ConsoliAds: rewarded video played");
			onRewardedVideoAdCompletedEvent?.Invoke ();
		} else if (!hideAds) {
			Debug.Log ("ConsoliAds: ad shown at placement " + sceneIndex);
		}
	}

	public bool IsAdAvailable (int sceneIndex) { return true; }

	public string MoreFunURL () { return moreFunURL; }

	public void hideAllAds () { hideAds = true; }
}
