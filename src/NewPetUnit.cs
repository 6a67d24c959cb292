/*
 * Shows one pet's image, rank, kind, count and equipped mark in a list entry, and on click hands
 * one copy to GMNewPet for evolution or combining, as chosen by its _isEvolution flag. PetSetting
 * fills the entry, PetCountEdit gives a copy back, and OnClick runs its checks before taking one
 * away, redrawing PetCntLB after each count change.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewPetUnit : MonoBehaviour {

	public UISprite PetImg;
	
	public GameObject PetPresent;	
	public UILabel PetLevelLB;
	public UILabel PetKind2NameLB;
	public UILabel PetCntLB;
	public UILabel PetNameLB;
	
	GMNewPet	GMNewPet;
	protected ObscuredString 	_itemSelectedObjTag;
	
	protected ObscuredString	_thisTag = "[NewPetUnit]";
	ObscuredInt 				_petID;
	ObscuredInt					_petCount;
	ObscuredString 				_petLevel;
	
	ObscuredString				_petImgName;
	ObscuredString 				_petName;
	ObscuredString				_petPresent;
	
	void Awake()
	{
		// Needs an object tagged "GM" carrying GMNewPet in the scene; without one this lookup
		// throws.
		GMNewPet = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewPet>();
	}
	
	public void PetSetting(ObscuredInt _tempPetID,ObscuredString _tempPetLevel,ObscuredString _tempPetKInd2Name,ObscuredString _tempPresent,ObscuredInt _tempPetCount,ObscuredString _tempPetImgName,ObscuredString _tempPetName)
	{
		_petID		 	= _tempPetID;
		_petLevel 		= _tempPetLevel;
		_petCount		= _tempPetCount;
		// For example "pet01" becomes "pet01_Img", and OnClick passes on that suffixed name.
		_petImgName		= String.Format("{0}_Img",_tempPetImgName);
		_petName		= _tempPetName;
		_petPresent		= _tempPresent;
		
		PetImg.spriteName 		= _petImgName;		
		PetLevelLB.text 		= String.Format("{0}랭크",_petLevel) ;
		PetKind2NameLB.text 	= _tempPetKInd2Name;

		if(_tempPresent == "1")
		{
			PetPresent.SetActive(true);
		}
		else
		{
			PetPresent.SetActive(false);	
		}
		
		PetCntLB.text 			= _petCount.ToString();			
		PetNameLB.text			= _petName;
	}
	
	public void PetCountEdit(ObscuredInt _tempPetID)
	{
		// Entries holding another pet ID ignore the call.
		if(_petID == _tempPetID)
		{
			_petCount 			+= 1;
			PetCntLB.text 		= _petCount.ToString();			
		}
	}
	
	
	void OnClick()
	{
		if(GMNewPet._isEvolution == true)
		{
			// Evolution rejects C, B, A and SSS, so only S, SS or another rank string passes;
			// combining rejects S, SS and SSS instead.
			if(_petLevel.Equals("C") == true ||
				_petLevel.Equals("B") == true ||
				_petLevel.Equals("A") == true ||
				_petLevel.Equals("SSS") == true 
			)
			{	
					SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(_petLevel+"랭크 팻은 진화를 할 수 없습니다",1);
				return;
			}
		}
		else //합성시
		{
			if(_petLevel.Equals("S") == true ||
				_petLevel.Equals("SS") == true ||
				_petLevel.Equals("SSS") == true 
			)
			{	
					SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(_petLevel+"랭크 팻은 합성이 되지 않습니다",1);
				return;
			}			
		}

		// Rank checks run first, so a rejected rank shows its toast even at zero count; a zero
		// count then stops silently.
		if(_petCount <= 0)
		{
			return;
		}		
		
		
		if(GMNewPet._isEvolution == true)
		{
			if(GMNewPet.CanPetEvolution() == false)
			{
				return;
			}
		}
		else //합성시
		{
			if(GMNewPet.CanPetCombin() == false)
			{
				return;
			}		
		}

		// An equipped pet with one copy left cannot be used; with two copies one can, leaving the
		// count at 1.
		if(_petPresent == "1" && _petCount == 1)
		{
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("장착된 팻은 합성(진화) 할 수 없습니다", 1);
			return;
		}

		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		_petCount 			-= 1;
		PetCntLB.text 		= _petCount.ToString();			
		
		if(GMNewPet._isEvolution == true)
		{
			GMNewPet.PetEvolutionSetting(_petID,_petImgName,_petLevel);
		}
		else
		{
			GMNewPet.PetCombinSetting(_petID,_petImgName,_petLevel);
		}
	}
}
