/*
 * Fills one row of the GMNewInventory list in one of two ways: ItemSetting for a weapon, or
 * ItemSetting2 for an item, material or key. _isWeapon records which of the two ran last, and
 * OnClick uses it to open either the weapon strengthening window or the sale window, passing the
 * values that setter kept. Awake looks up GMNewInventory on the object tagged "GM".
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewInventoryUnit : MonoBehaviour {
	#region public
	public UISprite ItemImg;
	public UILabel NameLB;
	public UILabel LevelLB;
	public UILabel CntLB;
	public GameObject UsedImg;
	#endregion
	#region private
	private GMNewInventory GMNewInventory;
	private ObscuredInt _kind;			// 무기 : 캐릭터(1~3) / 재료,아이템 : 1 아이템, 2 재료, 3 열쇠
	private ObscuredInt _itemID;
	private ObscuredInt _itemLevel;
	private ObscuredInt _userLevel;
	private ObscuredString _itemName;
	private ObscuredString _itemImgName;
	private ObscuredInt _itemCnt;
	private ObscuredInt _salePrice;
	private bool _isWeapon;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewInventoryUnit]";

	void Awake () {
		GMNewInventory = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewInventory>();
	}
	// 무기
	public void ItemSetting(int _tempCharID, int _tempWeaponID, int _tempWeaponLevel, ObscuredString _tempWeaponName, int _tempIsUsed,
	                        int _tempUserLevel, int _tempStrongHP, int _tempStrongDef, int _tempStrongAtk) {
		_isWeapon = true;
		// For a weapon, _kind holds the character ID, which is how the character reaches
		// SelectWeaponStrongWindowOpen.
		_kind = _tempCharID;
		_itemID = _tempWeaponID;
		_itemLevel = _tempWeaponLevel;
		_userLevel = _tempUserLevel;
		_itemName = _tempWeaponName;

		// Both IDs are padded to two digits; for example, character 2 with weapon 5 gives W_02_05.
		ItemImg.spriteName = string.Format("W_{0:0#}_{1:0#}", _tempCharID, _tempWeaponID);
		NameLB.text = _tempWeaponName;
		LevelLB.text = string.Format("Lv.{0}", _tempWeaponLevel);
		// For weapons, the count label shows the three strengthening bonuses instead, for example
		// HP+10 DEF+0 ATK+3.
		CntLB.text = string.Format("HP+{0} DEF+{1} ATK+{2}", _tempStrongHP, _tempStrongDef, _tempStrongAtk);
		// Only a value of 1 shows the in-use mark.
		UsedImg.SetActive(_tempIsUsed == 1);
	}
	// 재료, 아이템, 열쇠
	public void ItemSetting2(int _tempID, ObscuredString _tempName, ObscuredString _tempImgName, int _tempCnt, int _tempSalePrice,
	                         int _tempKind, string _tempMaterialKind) {
		_isWeapon = false;
		_kind = _tempKind;
		_itemID = _tempID;
		_itemName = _tempName;
		_itemImgName = _tempImgName;
		_itemCnt = _tempCnt;
		_salePrice = _tempSalePrice;

		ItemImg.spriteName = _tempImgName;
		NameLB.text = _tempName;
		// The level label and the in-use mark are blanked here, so only weapon rows show them.
		LevelLB.text = string.Empty;
		CntLB.text = string.Format("x{0}", _tempCnt);
		UsedImg.SetActive(false);
	}

	public void OnClick () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		// The branch follows whichever setter ran last on this row.
		if(_isWeapon) {
			GMNewInventory.SelectWeaponStrongWindowOpen(_kind, _itemID, _itemLevel, _userLevel);
		} else {
			GMNewInventory.ItemMaterialSaleOpen(_kind, _itemID, _itemName, _itemImgName, _itemCnt, _salePrice);
		}
	}
}
