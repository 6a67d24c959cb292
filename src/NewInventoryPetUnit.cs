/*
 * Fills one pet entry of the GMNewInventory list. PetSetting keeps the ID, count, image name and
 * move kind and fills the labels. PetPresentHidden lets the inventory keep the equipped mark only
 * on the unit whose ID matches, and a click passes the kept values to
 * GMNewInventory.UserPetSelect.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewInventoryPetUnit : MonoBehaviour {

	public UISprite PetImg;
	public GameObject PetPresent;
	public UILabel PetLevelLB;
	public UILabel PetKind2NameLB;
	public UILabel PetCntLB;
	public UILabel PetNameLB;

	GMNewInventory GMNewInventory;

	protected ObscuredString	_thisTag = "[NewInventoryPetUnit]";
	ObscuredInt					_petID;
	ObscuredInt					_petCount;
	ObscuredString				_petImgName;
	ObscuredString				_petMoveKind;

	void Awake()
	{
		GMNewInventory = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewInventory>();
	}

	public void PetSetting(ObscuredInt _tempPetID, ObscuredString _tempPetLevel, ObscuredString _tempPetKind2Name, ObscuredString _tempPresent,
	                       ObscuredInt _tempPetCount, ObscuredString _tempPetImgName, ObscuredString _tempPetName, ObscuredString _tempPetMoveKind)
	{
		_petID			= _tempPetID;
		_petCount		= _tempPetCount;
		// The sprite name is the given image name plus "_Img", for example "abc" gives "abc_Img";
		// the same string is later passed to UserPetSelect.
		_petImgName		= String.Format("{0}_Img", _tempPetImgName);
		_petMoveKind	= _tempPetMoveKind;

		PetImg.spriteName		= _petImgName;
		PetLevelLB.text			= String.Format("{0}랭크", _tempPetLevel);
		PetKind2NameLB.text		= _tempPetKind2Name;
		// Any value other than "1" hides the mark.
		PetPresent.SetActive(_tempPresent == "1");	// "1" : 장착중
		PetCntLB.text			= _petCount.ToString();
		PetNameLB.text			= _tempPetName;
	}

	// 장착한 팻만 표시를 남기고 나머지는 감춤
	public void PetPresentHidden(ObscuredInt _tempPetID)
	{
		PetPresent.SetActive(_petID == _tempPetID);
	}

	public void OnClick()
	{
		// With a count of zero or less the click does nothing, so a pet that has run out cannot be
		// selected.
		if(_petCount <= 0)
		{
			return;
		}
		GMNewInventory.UserPetSelect(_petID, _petImgName, _petMoveKind);
	}
}
