/*
 * Manages the shop panel's item list. Start initializes the in-app purchase manager and hides the
 * remove-ads or double-coin items the player already owns. The Buy methods pass a product id to
 * UM_InAppPurchaseManager.
 */
using UnityEngine;

public class ShopPanelController : PanelBaseController {
	public UIScrollView scrollView;
	
	public UIGrid grid;
	
	public GameObject doubleCoinItem, removeAdsItem;

	// Use this for initialization
	void Start () {
		UM_InAppPurchaseManager.Instance.Init();
		// Reposition lays the grid out again so no gap is left where the hidden item was.
		if(GameConfig.isAdRemoved) {
			removeAdsItem.SetActive(false);
			grid.Reposition();
		}
		
		if(GameConfig.isDoubleCoin) {
			doubleCoinItem.SetActive(false);
			grid.Reposition();
		}

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetScrollViewSize() {
		UIPanel panel = scrollView.GetComponent<UIPanel>();
		Vector4 size = panel.baseClipRegion;
	}
	
	public void HideRemoveAdsItem() {
		Debug.Log("HideRemoveAdsItem");
		removeAdsItem.SetActive(false);
		grid.Reposition();
	}
	
	public void HideDoubleCoinItem() {
		doubleCoinItem.SetActive(false);
		grid.Reposition();
	}
	
	public void RestoreInApp() {
		UM_InAppPurchaseManager.Instance.RestorePurchases();
	}
	
	#region Shop method
	
	/// <summary>
	/// The string is the product id passed to the purchase manager, so it must match the id
	/// registered for this pack.
	/// </summary>
	public void Buy10000CoinPack() {
		UM_InAppPurchaseManager.Instance.Purchase("10000");
	}
	
	public void Buy50000CoinPack() {
		UM_InAppPurchaseManager.Instance.Purchase("50000");
	}
	
	public void Buy150000CoinPack() {
		UM_InAppPurchaseManager.Instance.Purchase("150000");
	}
	
	public void Buy400000CoinPack() {
		UM_InAppPurchaseManager.Instance.Purchase("400000");
	}
	
	public void BuyDoubleCoin() {
		UM_InAppPurchaseManager.Instance.Purchase("DoubleCoin");
	}
	
	public void BuyRemoveAds() {
		UM_InAppPurchaseManager.Instance.Purchase("RemoveAds");
	}
	
	#endregion
}
