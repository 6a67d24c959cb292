/*
 * Fills one entry of the GMNewBook weapon list. ItemSetting keeps the character and weapon IDs and
 * fills the sprite, level and name, and a click hands those IDs to GMNewBook.WeaponInfo. Awake
 * looks up GMNewBook on the object tagged "GM", so that object must exist when the unit wakes.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewBookUnit : MonoBehaviour {
	#region public
	public UISprite WeaponImg;
	public UILabel LevelLB;
	public UILabel NameLB;
	#endregion
	#region private
	private GMNewBook GMNewBook;
	private ObscuredInt _charID;
	private ObscuredInt _weaponID;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewBookUnit]";

	void Awake () {
		GMNewBook = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewBook>();
	}
	// 도감 무기 등록
	public void ItemSetting(ObscuredInt _tempCharID, ObscuredInt _tempWeaponID, ObscuredInt _tempWeaponLevel, ObscuredString _tempWeaponName){
		_charID = _tempCharID;
		_weaponID = _tempWeaponID;

		// Both IDs are padded to two digits; for example, character 1 with weapon 12 gives
		// W_01_12.
		WeaponImg.spriteName = string.Format("W_{0:0#}_{1:0#}", (int)_tempCharID, (int)_tempWeaponID);
		LevelLB.text = string.Format("Lv.{0}", _tempWeaponLevel);
		NameLB.text = _tempWeaponName;
	}

	public void OnClick(){
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		GMNewBook.WeaponInfo(_charID, _weaponID);
	}
}
