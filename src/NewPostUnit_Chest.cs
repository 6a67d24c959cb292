/*
 * Fills the same three labels as a plain mail row and also keeps the mail kind. NewPostUnit_Key
 * derives from this class and adds nothing, so key mails use exactly this setup.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 보물상자 우편 (열기 버튼은 자식의 NewPostChestRewardBtn), 열쇠 우편
public class NewPostUnit_Chest : MonoBehaviour {
	#region public
	public UILabel TitleLB;
	public UILabel SubTitleLB;
	public UILabel RemainTimeLB;
	#endregion
	#region private
	private ObscuredInt _postID;
	private ObscuredString _postKind;	// 5 : 아이템, 6/7 : 재료
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewPostUnit_Chest]";

	public void ItemSetting(ObscuredInt _tempPostID, ObscuredString _tempPostKind, ObscuredString _tempTitle, ObscuredString _tempSubTitle, ObscuredString _tempRemainTime){
		_postID = _tempPostID;
		_postKind = _tempPostKind;

		TitleLB.text = _tempTitle;
		SubTitleLB.text = _tempSubTitle;
		RemainTimeLB.text = _tempRemainTime;
	}
}
