using UnityEngine;

/// <summary>
/// The store page and the interstitial ad.
/// </summary>
public static class ManagerGoogle {

	public static void f_AssessYourGoogle(){
		Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
	}

	public static void f_InterShow(){
		AdService.ShowInterstitial();
	}

	/// <summary>
	/// 1 in _isAdMob means ads are on, so the interstitial is destroyed before quitting.
	/// </summary>
	public static void f_InterQuit(int _isAdMob){
		if(_isAdMob == 1){
			AdService.DestroyInterstitial();
		}
		Application.Quit();
	}
}
