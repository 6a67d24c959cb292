/*
 * Shows one entry of the item selection list and, when clicked, passes the item's id, image name,
 * name and count to the GMNewItemSelect on the object tagged GM. ItemSetting has to run before any
 * click, because OnClick sends only the values it stored.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 아이템 선택 창의 아이템 하나 (GMNewItemSelect)
public class NewItemUint : MonoBehaviour {
	#region public
	public UISprite ItemImg;
	public UILabel NameLB;
	public UILabel CntLB;
	#endregion
	#region private
	private GMNewItemSelect GMNewItemSelect;
	private int _itemID;
	private ObscuredString _itemImgName;
	private ObscuredString _itemName;
	private int _itemCnt;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewItemUint]";

	void Awake () {
		GMNewItemSelect = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewItemSelect>();
	}

	public void ItemSetting(int _tempItemID, ObscuredString _tempImgName, ObscuredString _tempName, int _tempTotalCnt){
		_itemID = _tempItemID;
		_itemImgName = _tempImgName;
		_itemName = _tempName;
		_itemCnt = _tempTotalCnt;

		ItemImg.spriteName = _tempImgName;
		NameLB.text = _tempName;
		// The count is prefixed with x, so 3 shows as "x3".
		CntLB.text = string.Format("x{0}", _tempTotalCnt);
	}

	public void OnClick(){
		GMNewItemSelect.ItemSelected(_itemID, _itemImgName, _itemName, _itemCnt);
	}
}
