/*
 * Shows one pet entry in the book list; when it is clicked, it plays a click sound and passes its
 * stored values to the scene's GMNewBook to show that pet's details, so PetSetting must run first
 * to fill them.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewBookPetUnit : MonoBehaviour {

    protected ObscuredString _thisTag = "NewBookPetUnit ";

    public UISprite PetImg;
    public UILabel PetLevelLB, PetKind2NameLB, PetNameLB;

    GMNewBook GMNewBook;

    ObscuredString _itemSelectedObjTag;
    ObscuredInt _petID;
    ObscuredString _petLevel, _petImgName, _petName, _petKind2Name;
    ObscuredString _petMoveKind;

    void Awake()
    {
        // Needs an object tagged GM that carries a GMNewBook to exist at Awake.
        GMNewBook = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewBook>();
    }

    public void PetSetting(ObscuredInt _tempPetID, ObscuredString _tempPetLevel, ObscuredString _tempPetKInd2Name, ObscuredString _tempPetImgName, ObscuredString _tempPetName, ObscuredString _tempPetMoveKind)
    {
        _petID = _tempPetID;
        _petLevel = _tempPetLevel;
        // Adds an _Img suffix, so Cat becomes Cat_Img, and OnClick passes this suffixed name on.
        _petImgName = string.Format("{0}_Img", _tempPetImgName);
        _petName = _tempPetName;
        _petMoveKind = _tempPetMoveKind;
        _petKind2Name = _tempPetKInd2Name;

        PetImg.spriteName = _petImgName;
        PetLevelLB.text = string.Format("{0}랭크", _petLevel);
        PetKind2NameLB.text = _petKind2Name;
        PetNameLB.text = _petName;

    }

    void OnClick()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        GMNewBook.OnePetInfo(_petID, _petImgName, _petLevel, _petName, _petKind2Name);
    }
}
