/*
 * Fills one material row's sprite, name and count label, with the count prefixed by x (5 shows as
 * "x5"), and keeps the material kind passed in with it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 도감 무기에 필요한 재료 하나
public class NewMaterialUnit : MonoBehaviour {
	#region public
	public UISprite MaterialImg;
	public UILabel NameLB;
	public UILabel CntLB;
	#endregion
	#region private
	private ObscuredString _materialKind;	// 재료 판매가능 여부
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewMaterialUnit]";

	public void ItemSetting(ObscuredString _tempName, ObscuredInt _tempCnt, ObscuredString _tempImgName, ObscuredString _tempMaterialKind){
		_materialKind = _tempMaterialKind;

		MaterialImg.spriteName = _tempImgName;
		NameLB.text = _tempName;
		CntLB.text = string.Format("x{0}", _tempCnt);
	}
}
