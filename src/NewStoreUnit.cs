/*
 * One store product row. ItemSetting keeps the product's kind, id, name, count, price and price
 * kind and fills the labels, and a click sends those stored values to GMNewStore.StoreItemSale.
 * Material-exchange products show a fixed material icon and text in place of the price, yet the
 * click still sends the stored price.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewStoreUnit : MonoBehaviour {
	#region public
	public UISprite ItemImg;
	public UILabel NameLB;
	public UILabel CntLB;
	public UILabel LevelLB;
	public UISprite PriceImg;
	public UILabel PriceLB;
	#endregion
	#region private
	private GMNewStore GMNewStore;
	private ObscuredString _storeKind;
	private ObscuredInt _storeKindID;
	private ObscuredString _storeName;
	private ObscuredInt _storeCnt;
	private ObscuredInt _storePrice;
	private ObscuredString _priceKind;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewStoreUnit]";

	void Awake () {
		GMNewStore = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewStore>();
	}
	// 상품 정보 등록 (_isMaterial : 무기를 재료로 교환하는 상품, _weaponName : 재료로 교환되는 무기 이름)
	public void ItemSetting(ObscuredString _tempKind, ObscuredInt _tempKindID, ObscuredString _tempName, ObscuredString _tempImgName,
	                        ObscuredInt _tempCnt, ObscuredString _tempPriceImg, ObscuredInt _tempPrice, ObscuredString _tempPriceKind,
	                        ObscuredInt _tempLevel, bool _isMaterial, ObscuredString _weaponName) {
		_storeKind = _tempKind;
		_storeKindID = _tempKindID;
		_storeName = _tempName;
		_storeCnt = _tempCnt;
		_storePrice = _tempPrice;
		_priceKind = _tempPriceKind;

		ItemImg.spriteName = _tempImgName;
		// A weapon name turns the label into two lines, so product "Bow" with weapon "Axe" gives
		// "Bow", a line break, then "(Axe)". A null or empty weapon name leaves just the product
		// name.
		NameLB.text = string.IsNullOrEmpty(_weaponName) ? (string)_tempName : string.Format("{0}\n({1})", _tempName, _weaponName);
		CntLB.text = string.Format("x{0}", _tempCnt);
		// The level is shown after a Lv. prefix, so 3 shows as "Lv.3".
		LevelLB.text = string.Format("Lv.{0}", _tempLevel);
		if(_isMaterial) {
			PriceImg.spriteName = "Store_Material";
			PriceLB.text = "재료 교환";
		} else {
			PriceImg.spriteName = _tempPriceImg;
			// The price gets thousands separators, so 1500 shows as "1,500" and 0 as "0".
			PriceLB.text = string.Format("{0:#,##0}", (int)_tempPrice);
		}
	}

	public void OnClick () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		GMNewStore.StoreItemSale(_storeKind, _storeKindID, _storeCnt, _storePrice, _priceKind, _storeName);
	}
}
