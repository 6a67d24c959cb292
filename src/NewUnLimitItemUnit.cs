/*
 * Shows one item in the challenge mode item list. ItemSetting stores the id, image name, name and
 * count and displays the image, the name and the count prefixed by x. A click hands the stored
 * values to GMNewUnLimitStageRank.ItemSelected, which Awake looks up on the object tagged GM.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 도전모험 아이템 선택 창의 아이템 하나 (GMNewUnLimitStageRank)
public class NewUnLimitItemUnit : MonoBehaviour {
	#region public
	public UISprite ItemImg;
	public UILabel NameLB;
	public UILabel CntLB;
	#endregion
	#region private
	private GMNewUnLimitStageRank GMNewUnLimitStageRank;
	private ObscuredInt _itemID;
	private ObscuredString _itemImgName;
	private ObscuredString _itemName;
	private ObscuredInt _itemCnt;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewUnLimitItemUnit]";

	void Awake () {
		GMNewUnLimitStageRank = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewUnLimitStageRank>();
	}

	public void ItemSetting(ObscuredInt _tempItemID, ObscuredString _tempImgName, ObscuredString _tempName, ObscuredInt _tempTotalCnt){
		_itemID = _tempItemID;
		_itemImgName = _tempImgName;
		_itemName = _tempName;
		_itemCnt = _tempTotalCnt;

		ItemImg.spriteName = _tempImgName;
		NameLB.text = _tempName;
		CntLB.text = string.Format("x{0}", _tempTotalCnt);
	}

	/// <summary>
	/// Unlike the store, mission and stage buttons, this click plays no sound before calling the
	/// GM.
	/// </summary>
	public void OnClick(){
		GMNewUnLimitStageRank.ItemSelected(_itemID, _itemImgName, _itemName, _itemCnt);
	}
}
