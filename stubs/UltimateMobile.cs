// Stand-ins for the Ultimate Mobile plug-in's services: no ad network, store or game service is
// reached. Ads and achievements are logged; billing answers unpaid and grants nothing.
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new() {
	private static T instance;

	/// <summary>
	/// Creates its object on first use and keeps it across levels.
	/// </summary>
	public static T Instance {
		get {
			if(!instance) {
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(instance);
			}
			return instance;
		}
	}
}

public static class UM_AdManager {
	private static readonly Dictionary<int, bool> banners = new Dictionary<int, bool>();
	private static int lastBanner;

	public static bool IsInited { get; private set; }

	public static void Init() {
		IsInited = true;
		Debug.Log("Ads: initialised");
	}

	/// <summary>
	/// The banner loads and shows at creation.
	/// </summary>
	public static int CreateAdBanner(TextAnchor anchor) {
		banners[++lastBanner] = true;
		Debug.Log("Ads: banner " + lastBanner + " created at " + anchor);
		return lastBanner;
	}

	public static bool IsBannerLoaded(int id) {
		return banners.ContainsKey(id);
	}

	public static bool IsBannerOnScreen(int id) {
		return IsBannerLoaded(id) && banners[id];
	}

	public static void ShowBanner(int id) {
		banners[id] = true;
		Debug.Log("Ads: banner " + id + " shown");
	}

	public static void HideBanner(int id) {
		banners[id] = false;
		Debug.Log("Ads: banner " + id + " hidden");
	}

	public static void RefreshBanner(int id) {
		Debug.Log("Ads: banner " + id + " refreshed");
	}

	public static void DestroyBanner(int id) {
		banners.Remove(id);
		Debug.Log("Ads: banner " + id + " destroyed");
	}

	public static void StartInterstitialAd() {
		Debug.Log("Ads: interstitial shown");
	}
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager> {
	public void Init() {
		Debug.Log("Billing: initialised");
	}

	public void Purchase(string productId) {
		Debug.Log("Billing: " + productId + " not paid");
	}

	public void RestorePurchases() {
		Debug.Log("Billing: nothing to restore");
	}
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager> {
	public void UnlockAchievement(string id) {
		Debug.Log("Achievement: " + id);
	}
}
