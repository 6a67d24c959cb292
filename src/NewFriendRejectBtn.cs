using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewFriendRejectBtn : MonoBehaviour {
	#region private
	private GMNewFriend GMNewFriend;
	private string _friendID;
	private int _friendKind; // 0:리스트선택없음, 1:친구신청 리스트선택, 2:받음버튼선택, 3:친구요청리스트, 4:자신의지목친구요청
	private int _kind; // 0:Activete on, 1:Activete off
	#endregion
	// tag for debugging
	protected string _thisTag = "NewFriendRejectBtn ";

	void Awake () {
		// An object tagged GM with GMNewFriend must exist when Awake runs.
		GMNewFriend = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewFriend>();
	}
		
	public void BtnSetting(string _tempID, int _tempFriendKind, int _tempKind){ // 버튼에 할당될 정보
		_friendID = _tempID;
		_friendKind = _tempFriendKind;
		_kind = _tempKind;
	}

	//----------------------------------------------------------------------------
	// 리스트선택 없음, 리스트선택 있음
	void OnClick(){
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		// This is the same call as NewFriendBtn, so reject or accept is decided only by the kinds
		// given to BtnSetting.
		GMNewFriend.FriendKindSave(_friendID, _friendKind, _kind);
	}

}
