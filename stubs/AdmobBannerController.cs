// Stand-in for the AdMob plugin's AdmobBannerController (no ad service here): a plain object, always at hand
// through Instance; ShowInterstitial only logs.
using UnityEngine;

public class AdmobBannerController
{
	public static AdmobBannerController Instance { get; } = new AdmobBannerController();

	public void ShowInterstitial() => Debug.Log("AdMob interstitial");
}
