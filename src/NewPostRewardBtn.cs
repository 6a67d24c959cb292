/*
 * Claim button inside a mail row. It keeps the mail id given by BtnSetting and, on a click, plays
 * the click sound and calls GMNewPost.PostReward with that id.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewPostRewardBtn : MonoBehaviour {
	#region private
	private GMNewPost GMNewPost;
	private ObscuredInt _postID;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewPostRewardBtn]";

	void Awake () {
		GMNewPost = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewPost>();
	}

	public void BtnSetting(ObscuredInt _tempPostID){
		_postID = _tempPostID;
	}

	// 보상 받기
	public void OnClick(){
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		GMNewPost.PostReward(_postID);
	}
}
