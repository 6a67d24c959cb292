/*
 * Friend list button that stores a friend ID. On click it plays the click sound and asks the
 * GM-tagged GMNewFriend to open that friend's weapon info, passing 1.
 */
using UnityEngine;

public class NewFriendInfoBtn : MonoBehaviour {
	#region private
	private GMNewFriend GMNewFriend;
	private string _friendID;
	#endregion
	// tag for debugging
	protected string _thisTag = "NewFriendInfoBtn ";

	void Awake () {
		GMNewFriend = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewFriend>();
	}
		
	public void BtnSetting(string _tempID){ // 버튼에 할당될 정보
		_friendID = _tempID;
	}
	//----------------------------------------------------------------------------
	// 리스트선택 없음, 리스트선택 있음
	void OnClick(){
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		GMNewFriend.FriendWeaponInfoOpen (_friendID, 1);
	}

}
