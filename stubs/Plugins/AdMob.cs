// Stand-in for the AdMob Android plug-in: prints what it would request or show.
using UnityEngine;

public static class AdMobAndroid
{
	public static void requestInterstital(string id) { Debug.Log("AdMob: interstitial requested for " + id); }
	public static void displayInterstital() { Debug.Log("AdMob: interstitial shown"); }
}
