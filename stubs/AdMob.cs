// Stand-in for the AdMob plug-in (AdmobAd, AdmobAdAgent): no ads are fetched; a loaded interstitial stays "on screen" until the host closes it.
using System;
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	bool ready;

	internal static void Reset() { instance = null; }
	public static AdmobAd Instance() { return instance ?? (instance = new AdmobAd()); }

	public bool InterstitialOnScreen { get; private set; }

	public void LoadInterstitialAd(bool isTest)
	{
		ready = true;
		AdmobAdAgent.ReceivedInterstitial();
	}
	public void ShowInterstitialAd()
	{
		if (!ready || InterstitialOnScreen) return;
		ready = false;
		InterstitialOnScreen = true;
		AdmobAdAgent.PresentedInterstitial();
	}
	// Host side: the player closes the shown interstitial.
	public void CloseInterstitial()
	{
		if (!InterstitialOnScreen) return;
		InterstitialOnScreen = false;
		AdmobAdAgent.DismissedInterstitial();
	}
}

#pragma warning disable 67 // events the stand-in never raises
public static class AdmobAdAgent
{
	public static event Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication;
	public static event Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;
	public static event Action OnReceiveAdInterstitial, OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial;
	public static event Action OnAdShown, OnAdHidden;

	internal static void ReceivedInterstitial() { OnReceiveAdInterstitial?.Invoke(); }
	internal static void PresentedInterstitial() { OnPresentScreenInterstitial?.Invoke(); }
	internal static void DismissedInterstitial() { OnDismissScreenInterstitial?.Invoke(); }

	// Keeps the first listener object across scene loads; later copies are destroyed.
	public static void RetainGameObject(ref bool found, GameObject go, GameObject[] others)
	{
		if (found) { UnityEngine.Object.Destroy(go); return; }
		found = true;
		UnityEngine.Object.DontDestroyOnLoad(go);
	}
}
