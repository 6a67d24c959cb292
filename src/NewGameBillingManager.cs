/*
 * Wraps InAppBilling for the store. init sets isInited once the library reports ready, and
 * purchase starts a purchase with OnPurchase as its callback. OnPurchase looks up GMNewStore on
 * the "GM" object, so the store must still be open when the result arrives.
 */
using UnityEngine;

// 인앱 결제 (GMNewStore) : 결제가 되면 상점의 지급 처리를 부름
public static class NewGameBillingManager {
	public static bool isInited = false;

	public static void init() {
		InAppBilling.Instance.Init(() => { isInited = true; });
	}

	public static void purchase(string _sku) {
		InAppBilling.Instance.Purchase(_sku, OnPurchase);
	}

	static void OnPurchase(string _sku, bool _paid) {
		GMNewStore _store = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewStore>();

		if(!_paid) {
			_store.LoadingPanel.SetActive(false);
			_store.MessageLB.text = "결제가 완료되지 않았습니다";
			_store.MessageBoxPanel.SetActive(true);
			return;
		}

		// Any sku starting with "onics" is paid out as onics, the two package skus must match
		// exactly, and any other paid sku does nothing.
		if(_sku.StartsWith("onics")) {
			_store.SaleOnicDBSave();
		} else if(_sku == "package001") {
			_store.PetPackageOepn001();
		} else if(_sku == "package002") {
			_store.PetPackageOepn002();
		}
	}
}
