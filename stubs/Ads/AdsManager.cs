// Stand-in for the ad plug-in's AdsManager: an ad stand-in that logs what was asked and shows nothing.
using UnityEngine;

public static class AdsManager
{
	public static void RemoveBannerAds() { Debug.Log("Ads: remove banner ads"); }

	public static void ShowNormalDeadAds() { Debug.Log("Ads: show normal dead ads"); }

	public static void ShowKillDeadAds() { Debug.Log("Ads: show kill dead ads"); }
}
