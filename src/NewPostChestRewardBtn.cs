/*
 * Open button inside a chest mail row. BtnSetting records the mail id and kind, and a click plays
 * the click sound and passes both to GMNewPost.PostChestReward.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewPostChestRewardBtn : MonoBehaviour {
	#region private
	private GMNewPost GMNewPost;
	private ObscuredInt _postID;
	private ObscuredString _postKind;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewPostChestRewardBtn]";

	void Awake () {
		GMNewPost = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewPost>();
	}

	public void BtnSetting(ObscuredInt _tempPostID, ObscuredString _tempPostKind){
		_postID = _tempPostID;
		_postKind = _tempPostKind;
	}

	// 보물상자 열기 화면으로
	public void OnClick(){
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		GMNewPost.PostChestReward(_postID, _postKind);
	}
}
