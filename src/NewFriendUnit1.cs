/*
 * Fills one friend list row. ItemSetting maps character ID 1–3 to a Play_Char sprite, shows the
 * level as "Lv. " plus the given text, and shows the name.
 */
using UnityEngine;

public class NewFriendUnit1 : MonoBehaviour {
	#region public
	public GameObject Img;
	public UILabel LevelLB;
	public UILabel NameLB;
	#endregion
	#region private
	private GMNewFriend GMNewFriend;
	private string _friendID;
	private string _friendImgName;
	#endregion
	// tag for debugging
	protected string _thisTag = "NewFriendUnit1 ";

	void Awake () {
		GMNewFriend = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewFriend>();
	}
	// ItemList를 등록해주는 부분
	public void ItemSetting(string _tempFriendID, int _tempFriendCharID, string _tempFriendLevel, string _temFriendName){
		_friendID = _tempFriendID;
		// Any other ID leaves _friendImgName unchanged, so the sprite keeps its previous name, or
		// null on the first call.
		switch(_tempFriendCharID){
		case 1:
			_friendImgName = "Play_Char_01";
			break;
		case 2:
			_friendImgName = "Play_Char_02";
			break;
		case 3:
			_friendImgName = "Play_Char_03";
			break;
		}
		Img.GetComponent<UISprite>().spriteName = _friendImgName;
		LevelLB.text = "Lv. " + _tempFriendLevel;
		NameLB.text = _temFriendName;
	}
}
