/*
 * Copies one mail's title, subtitle and remaining-time strings into its labels unchanged and keeps
 * the mail id. It has no click handling of its own.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 우편 한 통 (보상 버튼은 자식의 NewPostRewardBtn)
public class NewPostUnit : MonoBehaviour {
	#region public
	public UILabel TitleLB;
	public UILabel SubTitleLB;
	public UILabel RemainTimeLB;
	#endregion
	#region private
	private ObscuredInt _postID;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewPostUnit]";

	public void ItemSetting(ObscuredInt _tempPostID, ObscuredString _tempTitle, ObscuredString _tempSubTitle, ObscuredString _tempRemainTime){
		_postID = _tempPostID;

		TitleLB.text = _tempTitle;
		SubTitleLB.text = _tempSubTitle;
		RemainTimeLB.text = _tempRemainTime;
	}
}
