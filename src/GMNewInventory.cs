/*
 * Runs the inventory scene. It first asks the server whether this phone still owns the login, then
 * loads the player's currencies and fills one of seven tabs (three weapon lists, materials, items,
 * chest keys, pets) with unit prefabs, one per JSON row the server returns. Every request is a WWW
 * form post to a script under GMNewIntro.HTTP_IP_VerCheck that carries GMNewHome._googleID; each
 * coroutine shows LoadingPanel while it waits and hides it again on its handled paths. LoginCheck
 * must pass before the first MyInfo, which picks the opening tab from char_id. After that, tab
 * clicks reload lists, and sales and enhancement attempts post their change and then rerun MyInfo
 * plus the matching loader. Selection state, enhancement costs, probabilities and the unit sale
 * price are kept in fields shared by the UI callbacks and the coroutines, while the chosen sale
 * count lives in label text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using System.Security.Cryptography;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using LitJson;

using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Every public UI field below is a scene reference that must be assigned before Start runs, since
/// the coroutines use them without null checks. Panels are shown and hidden only through SetActive,
/// so a panel's active flag is the only record of whether it is open.
/// </summary>
public class GMNewInventory : MonoBehaviour
{
    public UILabel InventoryTitle;

    // common
    public UILabel ActionLB;
    public UILabel GoldLB;
    public UILabel FPointLB;
    public UILabel GamLB;

    // tab
    public GameObject[] TabSelectImg;
    /// <summary>
    /// TabSelectImg and TabContents are indexed in parallel by the tab index used throughout: 0 to
    /// 2 are the weapon lists, 3 is materials, 4 items, 5 chest keys and 6 pets. TabClick indexes
    /// up to 6, so both arrays need at least seven entries. TabInit walks TabSelectImg's length and
    /// indexes TabContents with the same counter, so TabContents may not be shorter.
    /// </summary>
    public GameObject[] TabContents;

    // Item
    public Transform InventoryItemScrollView; // Item Scroll
    /// <summary>
    /// Prefab for weapon, item and chest-key rows. It needs a NewInventoryUnit component and the
    /// "ItemUnit" tag, otherwise ItemDataDelete cannot find and clear it before a list is rebuilt.
    /// </summary>
    public GameObject InventoryItemUnit; // 캐릭터 or 장비 or 아이템
    /// <summary>
    /// Prefab for material rows whose image name is not one of the three names GetUserMaterial
    /// singles out. It also needs NewInventoryUnit and the "ItemUnit" tag.
    /// </summary>
    public GameObject InventoryMaterialUnit; // 재료
    /// <summary>
    /// Used only for material rows whose image name is M_073, M_074 or M_075; otherwise it is
    /// configured exactly like InventoryMaterialUnit.
    /// </summary>
    public GameObject InventoryMaterialUnit2; // 재료2 (종류증가로 별도 제작)
    /// <summary>
    /// Pet row prefab. It needs a NewInventoryPetUnit component and the "PetUnit" tag, which both
    /// ItemDataDelete2 and UserPetSelect search for.
    /// </summary>
    public GameObject InventoryPetUnit; // 팻

    // Sell Window
    public GameObject ItemSalePanel;
    public UISprite ItemImg;
    public UILabel ItemGoldLB;
    public UILabel ItemCntLB;
    /// <summary>
    /// Holds the chosen sale count as plain text. The arrow buttons and ItemSaleOkSave parse it
    /// back with Convert.ToInt32, so it must only ever contain a bare integer. That is why counts
    /// are written with ToString and not with the "#,##0" format used for gold.
    /// </summary>
    public UILabel ItemSaleCntLB;
    // Sell Message
    public GameObject ItemSaleMessagePanel;
    public UILabel ItemSaleMessageLB;

    // Sell Window
    public GameObject MaterialSalePanel;
    /// <summary>
    /// Only one of the two material sprites is visible at a time: ItemMaterialSaleOpen uses
    /// MaterialImg2 for material ids of 70 and above and MaterialImg1 for the rest.
    /// </summary>
    public UISprite MaterialImg1;
    public UISprite MaterialImg2;
    public UILabel MaterialGoldLB;
    public UILabel MaterialCntLB;
    /// <summary>
    /// Same role as ItemSaleCntLB but for materials; ClickMaterialSale* and MaterialSaleOkSave
    /// parse it as an integer.
    /// </summary>
    public UILabel MaterialSaleCntLB;
    // Sell Message
    public GameObject MaterialSaleMessagePanel;
    public UILabel MaterialSaleMessageLB;

    // Strong Window
    public GameObject StrongPanel;
    public GameObject WeaponUsedBG;
    public UILabel WeaponNameLB;
    public UISprite WeaponImg;
    public UILabel HPStrongLevelLB;
    public UILabel HPLB;
    public UILabel DefStrongLevelLB;
    public UILabel DefLB;
    public UILabel AtkStrongLevelLB;
    public UILabel AtkLB;
    public UISprite Skill1Img;
    public UISprite Skill2Img;
    public UISprite Skill3Img;
    public UISprite Skill4Img;
    public UILabel Skill1LB;
    public UILabel Skill2LB;
    public UILabel Skill3LB;
    public UILabel Skill4LB;
    // HP info
    public UILabel HPStrongGoldProbLB;
    public UILabel HPStrongGoldLB;
    public UILabel HPStrongOnicsProbLB;
    public UILabel HPStrongOnicsLB;

    // Def info
    public UILabel DefStrongGoldProbLB;
    public UILabel DefStrongGoldLB;
    public UILabel DefStrongOnicsProbLB;
    public UILabel DefStrongOnicsLB;

    // Attack info
    public UILabel AtkStrongGoldProbLB;
    public UILabel AtkStrongGoldLB;
    public UILabel AtkStrongOnicsProbLB;
    public UILabel AtkStrongOnicsLB;

    /// <summary>
    /// Shown for 1.5 seconds by UserStrongProcess, in red after a failed attempt and in yellow
    /// after a successful one.
    /// </summary>
    public GameObject StrongMessagePanel;
    public UILabel StrongMessageLB;

    // Error Message
    public GameObject MessageBoxPanel;
    public UILabel MessageLB;

        //중복접속 확인
    public GameObject ConnectionKillMessageBoxObj;

    public UILabel ConnectionKillMessageLB;


    // Loading
    public GameObject LoadingPanel;

    // 광고 관련
    public GameObject ADShowMessagePanel;
    public UILabel ADMessageLB;
    /// <summary>
    /// The ad-offer confirm button. RewardADWaitTime hides it for five seconds at scene start and
    /// again after every granted reward.
    /// </summary>
    public GameObject YesBtn;

    // 이전 씬
    public static ObscuredString _pssInventoryBeforeSceneName; // ok

    // 골드
    private ObscuredInt char_gold; // ok

    // 온닉스
    private ObscuredInt char_gam; // ok

    // 에너지
    private ObscuredInt char_action; // ok

    // F포인트
    private ObscuredInt char_fpoint; // ok

    // 선택한 캐릭터 아이디
    private ObscuredInt char_id; // ok

    // 선택한 무기 아이디
    private ObscuredInt weapon_id; // ok

    // 레벨
    private ObscuredInt level_id; // ok

    // 탭 넘버
    private ObscuredInt _tabNum; // ok

    // Action posit
    protected ObscuredInt _actionCnt; // ok

    // 선택 아이템 아이디
    private ObscuredInt _saleItemID; // ok

    // 선택 재료 아이디
    private ObscuredInt _saleMaterialID; // ok

    // 판매 임시금액
    private ObscuredInt _copySalePrice;

    // 선택된 캐릭터 ID
    private ObscuredInt _selectedCharID;

    // 선택된 무기 ID
    private ObscuredInt _selectedWeaponID;

    // 선택된 무기 레벨
    private ObscuredInt _selectedItemLevel;

    // 선택된 아이템 강화 레벨
    private ObscuredInt hp_strong_level;
    private ObscuredInt def_strong_level;
    private ObscuredInt atk_strong_level;

    // 다음단계에 필요한 강화 골드
    private ObscuredInt hp_strong_next_gold;
    private ObscuredInt hp_strong_next_onics;
    private ObscuredInt def_strong_next_gold;
    private ObscuredInt def_strong_next_onics;
    private ObscuredInt atk_strong_next_gold;
    private ObscuredInt atk_strong_next_onics;

    // 다음단계 강화 성공 확률
    private ObscuredDecimal hp_strong_next_gold_prob;
    private ObscuredDecimal hp_strong_next_onics_prob;
    private ObscuredDecimal def_strong_next_gold_prob;
    private ObscuredDecimal def_strong_next_onics_prob;
    private ObscuredDecimal atk_strong_next_gold_prob;
    private ObscuredDecimal atk_strong_next_onics_prob;

    // 다음단계 레벨
    private ObscuredInt _strongNextLevel;

    // 강화 종류 저장
    private ObscuredInt _strongKind;

    // 광고 스트림 체크
    private ObscuredBool _canShowAd;

    // 전TabName
    private ObscuredString _beforeTabName = (ObscuredString)string.Empty;

    /// <summary>
    /// Zeroes the sale and selection ids so the first MyInfo run takes the branch that opens the
    /// character's own tab, not the post-sale or selected-weapon branch.
    /// </summary>
    private void Awake()
    {
        _saleItemID = (ObscuredInt)0;
        _saleMaterialID = (ObscuredInt)0;
        _selectedCharID = (ObscuredInt)0;
        _selectedWeaponID = (ObscuredInt)0;
        _selectedItemLevel = (ObscuredInt)0;

        _canShowAd = (ObscuredBool)false;
    }

    /// <summary>
    /// Hides both sale panels and starts the login check and the ad button cooldown side by side;
    /// neither coroutine waits for the other.
    /// </summary>
    private void Start()
    {
        ItemSalePanel.SetActive(false);
        MaterialSalePanel.SetActive(false);

        StartCoroutine(LoginCheck());
        StartCoroutine(RewardADWaitTime());
    }

    /// <summary>
    /// Unity reports the Android back button as KeyCode.Escape, so the back key leaves the
    /// inventory the same way the on-screen back button does.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickBackBtn();
        }
    }

    /// <summary>
    /// 로그인 체크 : 패킷 유무
    /// </summary>
    IEnumerator LoginCheck()
    {
        LoadingPanel.SetActive(true);

        // Sends the account id and phone id. A resultVal of 1 from the first UserInfo row lets the
        // scene continue; any other value shows the duplicate-login box, and nothing else is
        // loaded afterwards.
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("phone_id", GMNewHome._phoneID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];
            ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());

            if (_resultVal != 1)
            {
                //구글아이디 있음 접속 차단
                ConnectionKillMessageLB.text = "Error Code : 00001\n\n동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
                ConnectionKillMessageBoxObj.SetActive(true);
                LoadingPanel.SetActive(false);
            }
            else
            {
                // The first MyInfo run is chained here, so no inventory data loads until the phone
                // check passes.
                InventoryTitle.text = "가방";
                LoadingPanel.SetActive(false);
                StartCoroutine(MyInfo());
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// My Info
    /// </summary>
    IEnumerator MyInfo()
    {
        LoadingPanel.SetActive(true);

        // 1. My Info
        WWWForm _form = new WWWForm();
        // Only the account id is sent; the first UserInfo row supplies character, weapon,
        // currencies, energy, F points and user level.
        _form.AddField("id", GMNewHome._googleID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            // My Info
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;
            // With zero rows the header labels keep whatever text they already had and no tab is
            // opened.
            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];
                char_id = Convert.ToInt32(_User["char_id"].ToString());
                weapon_id = Convert.ToInt32(_User["weapon_id"].ToString());
                char_gam = Convert.ToInt32(_User["gam"].ToString());
                char_gold = Convert.ToInt32(_User["gold"].ToString());
                char_action = Convert.ToInt32(_User["action"].ToString());
                ObscuredInt char_action_plus = Convert.ToInt32(_User["action_plus"].ToString());
                char_fpoint = Convert.ToInt32(_User["fpoint"].ToString());
                level_id = Convert.ToInt32(_User["level_id"].ToString());

                // Energy shown is the sum of the two server values. For example, action 30 plus
                // action_plus 5 displays "35", and "#,##0" turns 12345 into "12,345".
                _actionCnt = char_action + char_action_plus;
                ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
                FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
                GoldLB.text = string.Format("{0:#,##0}", char_gold);
                GamLB.text = string.Format("{0:#,##0}", char_gam);

                // 아이템 판매 또는 재료판매 후 호출이 아닐 경우
                if(_saleItemID == 0 && _saleMaterialID == 0)
                {
                    // 선택된 무기가 없을때
                    if (_selectedWeaponID == 0) 
                    {
                        // No weapon has been selected yet, so all tabs are hidden and the
                        // character's own weapon tab is opened.
                        TabInit(); // 전체 비활성

                        // char_id maps straight to a tab: char_id 2 selects index 1, and
                        // GetUserWeapon(1) then posts kind 2. _beforeTabName is not set here, so
                        // clicking this same tab afterwards still reloads it.
                        TabSelectImg[char_id - 1].SetActive(true); // 선택한 캐릭터 인벤토리 활성
                        TabContents[char_id - 1].SetActive(true);
                        _tabNum = char_id - 1;
                        LoadingPanel.SetActive(false);
                        StartCoroutine(GetUserWeapon(char_id - 1));
                    }
                    else
                    {
                        // After the enhancement panel has been used, the open tab's weapon rows
                        // are rebuilt so their levels and equip state match the server.
                        LoadingPanel.SetActive(false);
                        StartCoroutine(GetUserWeapon(_tabNum));
                    }
                }
                else
                {
                    // After a sale only the header is refreshed; ItemSaleOkSave or
                    // MaterialSaleOkSave reloads its own list.
                    LoadingPanel.SetActive(false);
                }
            }
            else
            {
                LoadingPanel.SetActive(false);
                Debug.Log("정보 없음");
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 탭 비활성
    /// </summary>
    void TabInit()
    {
        // Hides every tab highlight and every tab's contents, so exactly one tab is visible after
        // the caller activates its index.
        for (int i = 0; i < TabSelectImg.Length; i++)
        {
            TabSelectImg[i].SetActive(false);
            TabContents[i].SetActive(false);
        }
    }

    /// <summary>
    /// 탭 버튼 눌렀을때
    /// </summary>
    public void TabClick(GameObject TabName)
    {
        // Clicking the already open tab does nothing, with no sound and no reload.
        if(_beforeTabName != (ObscuredString)TabName.name)
        {
            PeltaTixSound.instance.ESE_COMM_CLICK.Play();
            TabInit(); // 전체 비활성

            // The clicked GameObject's name selects the tab, and every loader posts kind = index +
            // 1. For example, "Tab5" sets _tabNum 4 and GetUserItem sends kind 5.
            switch (TabName.name)
            {
                case "Tab1": // 인페르나

                    _tabNum = 0;
                    TabSelectImg[_tabNum].SetActive(true);
                    TabContents[_tabNum].SetActive(true);
                    StartCoroutine(GetUserWeapon(_tabNum));

                    break;

                case "Tab2": // 솔 레이

                    _tabNum = 1;
                    TabSelectImg[_tabNum].SetActive(true);
                    TabContents[_tabNum].SetActive(true);
                    StartCoroutine(GetUserWeapon(_tabNum));

                    break;

                case "Tab3": // 디스

                    _tabNum = 2;
                    TabSelectImg[_tabNum].SetActive(true);
                    TabContents[_tabNum].SetActive(true);
                    StartCoroutine(GetUserWeapon(_tabNum));

                    break;

                case "Tab4": // 재료

                    _tabNum = 3;
                    TabSelectImg[_tabNum].SetActive(true);
                    TabContents[_tabNum].SetActive(true);
                    StartCoroutine(GetUserMaterial(_tabNum));

                    break;

                case "Tab5": // 아이템

                    _tabNum = 4;
                    TabSelectImg[_tabNum].SetActive(true);
                    TabContents[_tabNum].SetActive(true);
                    StartCoroutine(GetUserItem(_tabNum));

                    break;

                case "Tab6": // 상자열쇠

                    _tabNum = 5;
                    TabSelectImg[_tabNum].SetActive(true);
                    TabContents[_tabNum].SetActive(true);
                    StartCoroutine(GetUserChestKey(_tabNum));

                    break;

                case "Tab7": // 팻

                    _tabNum = 6;
                    TabSelectImg[_tabNum].SetActive(true);
                    TabContents[_tabNum].SetActive(true);
                    StartCoroutine(GetUserPet("Z", _tabNum));

                    break;
            }
            // The name is stored even when it matched no case; TabInit has then hidden all tabs
            // and no list is loaded.
            _beforeTabName = TabName.name;
        }
    }

    /// <summary>
    /// 캐릭터 선택이 변경될때 Delete 
    /// </summary>
    void ItemDataDelete()
    {
        // FindGameObjectsWithTag returns only active objects. Rows under tabs that TabInit has
        // already hidden are therefore left alone, while rows in the active tab are cleared.
        // DestroyObject removes them at the end of the frame, not immediately.
        GameObject[] _UnitTable = GameObject.FindGameObjectsWithTag("ItemUnit");
        for (int i = 0; i < _UnitTable.Length; i++)
        {
            if (_UnitTable.Length > 0)
                DestroyObject(_UnitTable[i]);
        }
    }

    /// <summary>
    /// 무기(인벤토리 캐릭터 3종)
    /// </summary>
    IEnumerator GetUserWeapon(ObscuredInt _kind)
    {
        LoadingPanel.SetActive(true);
        ItemDataDelete();
        // Scrolls the list back to its start so the rebuilt rows are not shown at the old scroll
        // offset.
        InventoryItemScrollView.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        // The server uses the one-based kind, so tab index 0 to 2 becomes weapon kind 1 to 3.
        _form.AddField("kind", (int)_kind + 1);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserWeaponAndMaterialInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;
            // With an empty result the old rows are already cleared, so the tab is left empty and
            // only the loading panel is hidden.
            if (_count > 0)
            {
                for (int i = 0; i < _count; i++)
                {
                    JsonData _User = _UserInfo[i];
                    ObscuredInt _charID = Convert.ToInt32(_User["char_id"].ToString()); // 캐릭터 ID
                    ObscuredInt _weaponID = Convert.ToInt32(_User["weapon_id"].ToString()); // 무기 ID
                    ObscuredInt _isUsed = Convert.ToInt32(_User["isused"].ToString()); // 장착유무확인
                    ObscuredInt _weaponLevel = Convert.ToInt32(_User["weapon_canlevel"].ToString()); // 레벨
                    ObscuredString _weaponName = _User["weapon_name"].ToString(); // 이름
                    ObscuredInt _strongHP = Convert.ToInt32(_User["hp_strong_level"].ToString()); // 강화 HP
                    ObscuredInt _strongDef = Convert.ToInt32(_User["def_strong_level"].ToString()); // 강화 Def
                    ObscuredInt _strongAtk = Convert.ToInt32(_User["atk_strong_level"].ToString()); // 강화 Atk

                    // Assigning transform.parent keeps the world transform, so scale and local
                    // position are reset afterwards to let the grid place each row itself.
                    GameObject makeUnit = Instantiate(InventoryItemUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
                    // Names are zero-padded from the row index: i = 7 gives "Item007" and i = 12
                    // gives "Item012", which keeps text order equal to server order.
                    makeUnit.gameObject.name = string.Format("Item{0:000}", i);
                    makeUnit.transform.parent = TabContents[_kind].transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    NewInventoryUnit NewInventoryUnit = makeUnit.GetComponent<NewInventoryUnit>();
                    // The category passed is kind + 1 (1 to 3). The row also receives whether the
                    // weapon is equipped, the user's level and the three enhancement levels.
                    NewInventoryUnit.ItemSetting(_kind + 1, 
                                                (int)_weaponID, 
                                                (int)_weaponLevel, 
                                                _weaponName, 
                                                (int)_isUsed, 
                                                (int)level_id,
                                                (int)_strongHP,
                                                (int)_strongDef,
                                                (int)_strongAtk);
                } 
                // Reposition runs once, after all rows exist, so the grid lays them out in a
                // single pass.
                TabContents[(int)_kind].GetComponent<UIGrid>().Reposition();
                LoadingPanel.SetActive(false);
            }
            else
            {
                LoadingPanel.SetActive(false); // 아이템 없음
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 재료
    /// </summary>
    IEnumerator GetUserMaterial(ObscuredInt _kind)
    {
        LoadingPanel.SetActive(true);
        ItemDataDelete();
        InventoryItemScrollView.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("kind", (int)_kind + 1);

        // Materials use the same endpoint as weapons; the kind value (4 for tab index 3) selects
        // which list the server returns.
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserWeaponAndMaterialInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;
            if (_count > 0)
            {
                for (int i = 0; i < _count; i++)
                {
                    JsonData _User = _UserInfo[i];
                    ObscuredInt _materialID = Convert.ToInt32(_User["material_id"].ToString());
                    ObscuredString _materialName = _User["material_name"].ToString();
                    ObscuredString _materialImg = _User["material_imgname"].ToString();
                    ObscuredInt _materialCnt = Convert.ToInt32(_User["user_material_total_cnt"].ToString());
                    ObscuredInt _materialSalePrice = Convert.ToInt32(_User["material_sale_price"].ToString());
                    // The material_cansale value is passed on as text to the row.
                    ObscuredString _materialKind = _User["material_cansale"].ToString();

                    // 재료 1 ~ 3 : 하단에 위치 조정된(기존 그대로의 위치)
                    if (_materialImg == (ObscuredString)"M_073" || _materialImg == (ObscuredString)"M_074" || _materialImg == (ObscuredString)"M_075")
                    {
                        GameObject makeUnit = Instantiate(InventoryMaterialUnit2, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
                        makeUnit.gameObject.name = string.Format("Item{0:000}", i);
                        makeUnit.transform.parent = TabContents[_kind].transform;
                        makeUnit.transform.localScale = Vector3.one;
                        makeUnit.transform.localPosition = Vector3.zero;

                        NewInventoryUnit NewInventoryUnit = makeUnit.GetComponent<NewInventoryUnit>();
                        // The type code 2 marks the row as a material; GetUserItem passes 1 and
                        // GetUserChestKey passes 3, matching the kinds ItemMaterialSaleOpen
                        // distinguishes for 1 and 2.
                        NewInventoryUnit.ItemSetting2((int)_materialID,
                                                    (string)_materialName,
                                                    (string)_materialImg,
                                                    (int)_materialCnt,
                                                    (int)_materialSalePrice,
                                                    2,
                                                    (string)_materialKind);
                    }
                    else
                    {
                        GameObject makeUnit = Instantiate(InventoryMaterialUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
                        makeUnit.gameObject.name = string.Format("Item{0:000}", i);
                        makeUnit.transform.parent = TabContents[_kind].transform;
                        makeUnit.transform.localScale = Vector3.one;
                        makeUnit.transform.localPosition = Vector3.zero;

                        NewInventoryUnit NewInventoryUnit = makeUnit.GetComponent<NewInventoryUnit>();
                        NewInventoryUnit.ItemSetting2((int)_materialID,
                                                    (string)_materialName,
                                                    (string)_materialImg,
                                                    (int)_materialCnt,
                                                    (int)_materialSalePrice,
                                                    2,
                                                    (string)_materialKind);
                    }
                }
                TabContents[(int)_kind].GetComponent<UIGrid>().Reposition();
                LoadingPanel.SetActive(false);
            }
            else
            {
                LoadingPanel.SetActive(false);
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 아이템
    /// </summary>
    IEnumerator GetUserItem(ObscuredInt _kind)
    {
        LoadingPanel.SetActive(true);
        ItemDataDelete();
        InventoryItemScrollView.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("kind", (int)_kind + 1);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserWeaponAndMaterialInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;
            if (_count > 0)
            {
                for (int i = 0; i < _count; i++)
                {
                    JsonData _User = _UserInfo[i];
                    ObscuredInt _itemID = Convert.ToInt32(_User["item_id"].ToString());
                    ObscuredString _itemName = _User["item_name"].ToString();
                    ObscuredString _itemImg = _User["item_imgname"].ToString();
                    ObscuredInt _itemCnt = Convert.ToInt32(_User["item_total_cnt"].ToString());
                    ObscuredInt _itemSalePrice = Convert.ToInt32(_User["item_sale_price"].ToString());

                    GameObject makeUnit = Instantiate(InventoryItemUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
                    makeUnit.gameObject.name = string.Format("Item{0:000}", i);
                    makeUnit.transform.parent = TabContents[_kind].transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    NewInventoryUnit NewInventoryUnit = makeUnit.GetComponent<NewInventoryUnit>();
                    // Item rows carry type code 1 and an empty extra string.
                    NewInventoryUnit.ItemSetting2((int)_itemID,
                                                _itemName,
                                                _itemImg,
                                                (int)_itemCnt,
                                                (int)_itemSalePrice,
                                                1,
                                                string.Empty);
                }
                TabContents[(int)_kind].GetComponent<UIGrid>().Reposition();
                LoadingPanel.SetActive(false);
            }
            else
            {
                LoadingPanel.SetActive(false);
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 상자열쇠
    /// </summary>
    IEnumerator GetUserChestKey(ObscuredInt _kind)
    {
        LoadingPanel.SetActive(true);
        ItemDataDelete();
        InventoryItemScrollView.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("kind", (int)_kind + 1);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserWeaponAndMaterialInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;
            if (_count > 0)
            {
                for (int i = 0; i < _count; i++)
                {
                    JsonData _User = _UserInfo[i];
                    // key_kind is used as the row's id.
                    ObscuredInt _itemID = Convert.ToInt32(_User["key_kind"].ToString());
                    ObscuredString _itemName = _User["key_name"].ToString();
                    ObscuredString _itemImg = _User["key_imgname"].ToString();
                    ObscuredInt _itemCnt = Convert.ToInt32(_User["key_total_cnt"].ToString());
                    ObscuredInt _itemSalePrice = Convert.ToInt32(_User["key_sale_price"].ToString());

                    GameObject makeUnit = Instantiate(InventoryItemUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
                    // Key rows are named "Key000", "Key001" and so on instead of "Item…"; their
                    // tag, not their name, is what ItemDataDelete matches.
                    makeUnit.gameObject.name = string.Format("Key{0:000}", i);
                    makeUnit.transform.parent = TabContents[_kind].transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    NewInventoryUnit NewInventoryUnit = makeUnit.GetComponent<NewInventoryUnit>();
                    // Chest keys reuse the item prefab with type code 3.
                    NewInventoryUnit.ItemSetting2((int)_itemID,
                                                _itemName,
                                                _itemImg,
                                                (int)_itemCnt,
                                                (int)_itemSalePrice,
                                                3,
                                                string.Empty);
                }
                TabContents[(int)_kind].GetComponent<UIGrid>().Reposition();
                LoadingPanel.SetActive(false);
            }
            else
            {
                LoadingPanel.SetActive(false);
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 캐릭터(GMInventory) 강화하기 UI Call
    /// </summary>
    public void SelectWeaponStrongWindowOpen(ObscuredInt _charID, ObscuredInt _weaponID, ObscuredInt _itemLevel, ObscuredInt _userLevel)
    {
        // Public entry point for opening the enhancement panel for one weapon; the panel appears
        // only once GetWeaponStrong has the server's data.
        StartCoroutine(GetWeaponStrong(_charID, _weaponID, _itemLevel, _userLevel));
    }

    IEnumerator GetWeaponStrong(ObscuredInt _charID, ObscuredInt _weaponID, ObscuredInt _itemLevel, ObscuredInt _userLevel)
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        // Only the account, character and weapon ids are posted; the item and user levels are kept
        // locally for the later refresh.
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("char_id", _charID);
        _form.AddField("weapon_id", _weaponID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserWeaponStrongInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;
            if (_count > 0)
            {
                // Only the first row is read; the selection fields below change only when the
                // server returned at least one row, so a failed load keeps the previous selection.
                JsonData _User = _UserInfo[0];

                // 캐릭터, 무기, 무기레벨
                _selectedCharID = _charID;
                _selectedWeaponID = _weaponID;
                _selectedItemLevel = _itemLevel;

                // 현재 레벨
                hp_strong_level = Convert.ToInt32(_User["hp_strong_level"].ToString());
                def_strong_level = Convert.ToInt32(_User["def_strong_level"].ToString());
                atk_strong_level = Convert.ToInt32(_User["atk_strong_level"].ToString());

                // 강화 확률
                hp_strong_next_gold_prob = Convert.ToInt32(_User["hp_strong_next_gold_prob"].ToString());
                hp_strong_next_onics_prob = Convert.ToInt32(_User["hp_strong_next_onics_prob"].ToString());
                def_strong_next_gold_prob = Convert.ToInt32(_User["def_strong_next_gold_prob"].ToString());
                def_strong_next_onics_prob = Convert.ToInt32(_User["def_strong_next_onics_prob"].ToString());
                atk_strong_next_gold_prob = Convert.ToInt32(_User["atk_strong_next_gold_prob"].ToString());
                atk_strong_next_onics_prob = Convert.ToInt32(_User["atk_strong_next_onics_prob"].ToString());

                // 필요 골드
                hp_strong_next_gold = Convert.ToInt32(_User["hp_strong_next_gold"].ToString());
                hp_strong_next_onics = Convert.ToInt32(_User["hp_strong_next_onics"].ToString());
                def_strong_next_gold = Convert.ToInt32(_User["def_strong_next_gold"].ToString());
                def_strong_next_onics = Convert.ToInt32(_User["def_strong_next_onics"].ToString());
                atk_strong_next_gold = Convert.ToInt32(_User["atk_strong_next_gold"].ToString());
                atk_strong_next_onics = Convert.ToInt32(_User["atk_strong_next_onics"].ToString());

                // Set
                if (Convert.ToInt32(_User["wear_check"].ToString()) == 0) 
                {
                    WeaponUsedBG.SetActive(false);
                }
                else
                {
                    WeaponUsedBG.SetActive(true);
                }

                // Left
                WeaponNameLB.text = _User["weapon_name"].ToString();
                WeaponImg.spriteName = _User["weapon_img_name"].ToString();

                // Atk, Def, Hp ( 현재 레벨, 총합)
                HPStrongLevelLB.text = string.Format("+{0}", hp_strong_level);    
                HPLB.text = string.Format("{0:#,##0}", Convert.ToInt32(_User["strong_hp"].ToString()));

                DefStrongLevelLB.text = string.Format("+{0}", def_strong_level);  
                DefLB.text = string.Format("{0:#,##0}", Convert.ToInt32(_User["strong_def"].ToString()));

                AtkStrongLevelLB.text = string.Format("+{0}", atk_strong_level);
                // Attack and skill values are parsed as decimals, so fractional server values are
                // accepted and rounded by "#,##0"; for example 1234.6 shows as "1,235".
                AtkLB.text = string.Format("{0:#,##0}", Convert.ToDecimal(_User["strong_atk_n"].ToString()));

                // 스킬 아이콘
                Skill1Img.spriteName = string.Format("W_{0:0#}_{1:0#}_S1", _charID, _weaponID);
                Skill1LB.text = string.Format("{0:#,##0}", Convert.ToDecimal(_User["strong_atk_s1"].ToString()));

                Skill2Img.spriteName = string.Format("W_{0:0#}_{1:0#}_S2", _charID, _weaponID);
                Skill2LB.text = string.Format("{0:#,##0}", Convert.ToDecimal(_User["strong_atk_s2"].ToString()));

                Skill3Img.spriteName = string.Format("W_{0:0#}_{1:0#}_S3", _charID, _weaponID);
                Skill3LB.text = string.Format("{0:#,##0}", Convert.ToDecimal(_User["strong_atk_s3"].ToString()));

                Skill4Img.spriteName = string.Format("W_{0:0#}_{1:0#}_S4", _charID, _weaponID);
                Skill4LB.text = string.Format("{0:#,##0}", Convert.ToDecimal(_User["strong_atk_s4"].ToString()));

                // HP 정보
                if (hp_strong_level < 10)
                {
                    HPStrongGoldProbLB.text = string.Format("체력강화(골드):{0:#,##0}%", hp_strong_next_gold_prob);
                    HPStrongGoldLB.text = string.Format("{0:#,##0}", hp_strong_next_gold);
                }
                else
                {
                    HPStrongGoldProbLB.text = "체 력 강 화";
                    HPStrongGoldLB.text = "최 종 완 료";
                }

                if (hp_strong_level < 10)
                {
                    HPStrongOnicsProbLB.text = string.Format("체력강화(오닉스):{0:#,##0}%", hp_strong_next_onics_prob);
                    HPStrongOnicsLB.text = string.Format("{0:#,##0}", hp_strong_next_onics);
                }
                else
                {
                    HPStrongOnicsProbLB.text = "체 력 강 화";
                    HPStrongOnicsLB.text = "최 종 완 료";
                }

                // Def 정보
                if (def_strong_level < 10)
                {
                    DefStrongGoldProbLB.text = string.Format("방어강화(골드):{0:#,##0}%", def_strong_next_gold_prob);
                    DefStrongGoldLB.text = string.Format("{0:#,##0}", def_strong_next_gold);
                }
                else
                {
                    DefStrongGoldProbLB.text = "방 어 강 화";
                    DefStrongGoldLB.text = "최 종 완 료";
                }

                if (def_strong_level < 10)
                {
                    DefStrongOnicsProbLB.text = string.Format("방어강화(오닉스):{0:#,##0}%", def_strong_next_onics_prob);
                    DefStrongOnicsLB.text = string.Format("{0:#,##0}", def_strong_next_onics);
                }
                else
                {
                    DefStrongOnicsProbLB.text = "방 어 강 화";
                    DefStrongOnicsLB.text = "최 종 완 료";
                }

                // Atk 정보
                if (atk_strong_level < 10)
                {
                    AtkStrongGoldProbLB.text = string.Format("공격강화(골드):{0:#,##0}%", atk_strong_next_gold_prob);
                    AtkStrongGoldLB.text = string.Format("{0:#,##0}", atk_strong_next_gold);
                }
                else
                {
                    AtkStrongGoldProbLB.text = "공 격 강 화";
                    AtkStrongGoldLB.text = "최 종 완 료";
                }

                if (atk_strong_level < 10)
                {
                    AtkStrongOnicsProbLB.text = string.Format("공격강화(오닉스):{0:#,##0}%", atk_strong_next_onics_prob);
                    AtkStrongOnicsLB.text = string.Format("{0:#,##0}", atk_strong_next_onics);
                }
                else
                {
                    AtkStrongOnicsProbLB.text = "공 격 강 화";
                    AtkStrongOnicsLB.text = "최 종 완 료";
                }

                // The panel is activated only after every label is filled, so it never shows
                // partly updated values.
                StrongPanel.SetActive(true);
                LoadingPanel.SetActive(false);
            }
            else
            {
                // A successful response with no rows means the server has no enhancement data for
                // this weapon.
                Debug.Log("오류 : " + _www.error);
                MessageLB.text = "[10001] 무기에 대한 정보가 없습니다";
                MessageBoxPanel.SetActive(true);
                LoadingPanel.SetActive(false);
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 캐릭터의 아이템 착용!
    /// </summary>
    public void ClickWeaponWearSaveBtn()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        // Uses the character and weapon stored by the last successful GetWeaponStrong; without
        // one, both ids are still 0 from Awake.
        StartCoroutine(WesaponWearSave(_selectedCharID, _selectedWeaponID));
    }

    IEnumerator WesaponWearSave(ObscuredInt _charID, ObscuredInt _weaponID)
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("char_id", _charID);
        _form.AddField("weapon_id", _weaponID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserCharWeaponUpdate2_U.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            LoadingPanel.SetActive(false);
            // The response body is not read. Any non-error reply reloads the current tab so the
            // equip marks update, and the enhancement panel is closed.
            StartCoroutine(GetUserWeapon(_tabNum)); // 현재 선택된 캐릭터 정보로 다시 불러오기..

            StrongPanel.SetActive(false);
        }
        else
        {
            Debug.Log("선택된 캐릭터 무기 착용 실패");
            LoadingPanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    /// 캐릭터(GMInventory) 강화 시작지점!
    /// </summary>
    public void ClickStrongBtn(GameObject StrongBtn)
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // The button's GameObject name selects stat and currency; names must match exactly,
        // including the upper-case "ATK" prefix on the attack buttons.
        switch (StrongBtn.name)
        {
            case "HPStrongGoldBtn":

                // A stat already at level 10 or above cannot be enhanced further.
                if (hp_strong_level >= 10) { return; }

                // A gold shortfall opens the ad offer panel, while an onics shortfall below only
                // shows a message box.
                if (char_gold < hp_strong_next_gold)
                {
                    ADMessageLB.text = "보유한 골드가 부족합니다\n\n골드를 충전하시겠습니까?";
                    ADShowMessagePanel.SetActive(true);
                }
                else
                {
                    // Range(1, 101) with integers returns 1 to 100 inclusive. With a 30 percent
                    // chance, rolls 1 to 30 succeed and 31 to 100 fail. The roll is made here,
                    // before any request is sent.
                    if (UnityEngine.Random.Range(1, 101) <= hp_strong_next_gold_prob)
                    {
                        // First argument is the stat (1 HP, 2 Def, 3 Atk), second the currency (1
                        // gold, 2 onics).
                        StartCoroutine(UserStrongApply(1, 1));
                    }
                    else
                    {
                        // On failure the cost of this attempt is sent so the server can take it
                        // from the matching currency.
                        StartCoroutine(UserStrongFail(hp_strong_next_gold, 1));
                    }
                }
                break;

            case "HPStrongOnicsBtn":

                if (hp_strong_level >= 10) { return; }

                if (char_gam < hp_strong_next_onics)
                {
                    MessageLB.text = "보유한 오닉스가 부족합니다\n\n오닉스를 충전해 주세요";
                    MessageBoxPanel.SetActive(true);
                }
                else
                {
                    if (UnityEngine.Random.Range(1, 101) <= hp_strong_next_onics_prob)
                    {
                        StartCoroutine(UserStrongApply(1, 2));
                    }
                    else
                    {
                        StartCoroutine(UserStrongFail(hp_strong_next_onics, 2));
                    }
                }
                break;

            case "DefStrongGoldBtn":

                if (def_strong_level >= 10) { return; }

                if (char_gold < def_strong_next_gold)
                {
                    ADMessageLB.text = "보유한 골드가 부족합니다\n\n골드를 충전하시겠습니까?";
                    ADShowMessagePanel.SetActive(true);
                }
                else
                {
                    if (UnityEngine.Random.Range(1, 101) <= def_strong_next_gold_prob)
                    {
                        StartCoroutine(UserStrongApply(2, 1));
                    }
                    else
                    {
                        StartCoroutine(UserStrongFail(def_strong_next_gold, 1));
                    }
                }
                break;

            case "DefStrongOnicsBtn":

                if (def_strong_level >= 10) { return; }

                if (char_gam < def_strong_next_onics)
                {
                    MessageLB.text = "보유한 오닉스가 부족합니다\n\n오닉스를 충전해 주세요";
                    MessageBoxPanel.SetActive(true);
                }
                else
                {
                    if (UnityEngine.Random.Range(1, 101) <= def_strong_next_onics_prob)
                    {
                        StartCoroutine(UserStrongApply(2, 2));
                    }
                    else
                    {
                        StartCoroutine(UserStrongFail(def_strong_next_onics, 2));
                    }
                }
                break;

            case "ATKStrongGoldBtn":

                if (atk_strong_level >= 10) { return; }

                if (char_gold < atk_strong_next_gold)
                {
                    ADMessageLB.text = "보유한 골드가 부족합니다\n\n골드를 충전하시겠습니까?";
                    ADShowMessagePanel.SetActive(true);
                }
                else
                {
                    if (UnityEngine.Random.Range(1, 101) <= atk_strong_next_gold_prob)
                    {
                        StartCoroutine(UserStrongApply(3, 1));
                    }
                    else
                    {
                        StartCoroutine(UserStrongFail(atk_strong_next_gold, 1));
                    }
                }
                break;

            case "ATKStrongOnicsBtn":

                if (atk_strong_level >= 10) { return; }

                if (char_gam < atk_strong_next_onics)
                {
                    MessageLB.text = "보유한 오닉스가 부족합니다\n\n오닉스를 충전해 주세요";
                    MessageBoxPanel.SetActive(true);
                }
                else
                {
                    if (UnityEngine.Random.Range(1, 101) <= atk_strong_next_onics_prob)
                    {
                        StartCoroutine(UserStrongApply(3, 2));
                    }
                    else
                    {
                        StartCoroutine(UserStrongFail(atk_strong_next_onics, 2));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 광고 보기
    /// </summary>
    public void ClickRewardADShow()
    {
        LoadingPanel.SetActive(true);
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // The interstitial is shown immediately and the reward follows after a fixed delay, not
        // from an ad event.
        SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
        StartCoroutine(TimeDelayAndReward());
    }

    /// <summary>
    /// 광고 배너 -> 보상 딜레이
    /// </summary>
    /// <returns></returns>
    IEnumerator TimeDelayAndReward()
    {
        // After one second the next interstitial is loaded, the loading panel is cleared and the
        // reward request starts.
        yield return new WaitForSeconds(1f);
        SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
        LoadingPanel.SetActive(false);
        StartCoroutine(RewardADShow());
    }

    /// <summary>
    /// 광고 끝나면 보상.
    /// </summary>
    /// <returns></returns>
    IEnumerator RewardADShow()
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);

        // The server reply's first UserInfo row holds the gold amount granted.
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ADShowReward_US.asp", _form);
        yield return _www;

        if (_www.error == null && _www.isDone)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            JsonData _User = _UserInfo[0];
            ObscuredInt _rewardGold = Convert.ToInt32(_User["reward_gold"].ToString());

            // The reward is added locally as well as on the server; for example 1000 gold plus a
            // 200 reward shows "1,200" without waiting for MyInfo.
            GoldLB.text = string.Format("{0:#,##0}", char_gold + _rewardGold);
            char_gold += _rewardGold;

            YesBtn.SetActive(false);
            ADShowMessagePanel.SetActive(false);
            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(string.Format("{0:#,##0} 골드가 지급되었습니다", _rewardGold), 1);

            // Starts a new five-second cooldown before the ad offer's confirm button shows again.
            StartCoroutine(RewardADWaitTime());
        }
        else
        {
            Debug.Log("DB 연결 오류 : " + _www.error);
            ADShowMessagePanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
        }
        // The loading panel is hidden after either branch.
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// 보상광고 재시청 대기시간
    /// </summary>
    IEnumerator RewardADWaitTime()
    {
        // YesBtn stays hidden while the five-second wait runs and reappears when it ends.
        YesBtn.SetActive(false);
        yield return new WaitForSeconds(5f);
        YesBtn.SetActive(true);
    }

    /// <summary>
    /// 광고출력창 닫기
    /// </summary>
    public void ADShowMessagePanelClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        ADShowMessagePanel.SetActive(false);
    }

    /// <summary>
    /// 캐릭터(GMInventory) 강화 실패처리
    /// </summary>
    IEnumerator UserStrongFail(ObscuredInt _minus, ObscuredInt _isGoldOnics)
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("minus", _minus);
        // Also sends the amount to deduct, which ClickStrongBtn took from the gold or onics cost
        // of the failed stat.
        _form.AddField("isgoldonics", _isGoldOnics); // 골드(1), 온닉스(2) 구분

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserStrongFail_U.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            LoadingPanel.SetActive(false);
            // The panel is not reloaded after a failure; MyInfo refreshes char_gold and char_gam,
            // which the next ClickStrongBtn check reads.
            StartCoroutine(MyInfo());
            StartCoroutine(UserStrongProcess(true));
        }
        else
        {
            Debug.Log("선택된 캐릭터 강화 오류 : " + _www.error);
            LoadingPanel.SetActive(false);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
        }
    }

 
    /// <summary>
    /// 캐릭터(GMInventory) 강화 메시지 Show and Hide
    /// </summary>
    IEnumerator UserStrongProcess(ObscuredBool _isFail)
    {
        // The same message panel serves both outcomes; only its colour and text differ.
        if (_isFail)
        {
            StrongMessageLB.color = Color.red;
            StrongMessageLB.text = string.Format("강 화 실 패 !");
        }
        else
        {
            StrongMessageLB.color = Color.yellow;
            StrongMessageLB.text = string.Format("강 화 성 공 !");
        }

        StrongMessagePanel.SetActive(true);
        // Each call hides the panel 1.5 seconds after it showed it.
        yield return new WaitForSeconds(1.5f);
        StrongMessagePanel.SetActive(false);
    }

    /// <summary>
    /// 캐릭터(GMInventory) 강화 하기!
    /// </summary>
    IEnumerator UserStrongApply(ObscuredInt _strongKind, ObscuredInt _isGoldOnics)
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("char_id", _selectedCharID);
        _form.AddField("weapon_id", _selectedWeaponID);
        _form.AddField("strong_kind", _strongKind);

        // 다음 단계 Level 설정
        switch ((int)_strongKind)
        {
            case 1:
                _strongNextLevel = hp_strong_level + 1;
                break;

            case 2:
                _strongNextLevel = def_strong_level + 1;
                break;

            case 3:
                _strongNextLevel = atk_strong_level + 1;
                break;
        }
        _form.AddField("strong_level", _strongNextLevel);

        // Same currency code as UserStrongFail: 1 for gold, 2 for onics.
        _form.AddField("isgoldonics", _isGoldOnics); // 골드(1), 온닉스(2) 구분

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserStrongApply_UI.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            LoadingPanel.SetActive(false);
            // On success, MyInfo refreshes balances, GetWeaponStrong reloads the panel with the
            // new level, cost and chance, and the success message shows. All three run
            // concurrently.
            StartCoroutine(MyInfo());
            StartCoroutine(GetWeaponStrong(_selectedCharID, _selectedWeaponID, _selectedItemLevel, level_id));
            StartCoroutine(UserStrongProcess(false));
        }
        else
        {
            Debug.Log("선택된 캐릭터 강화 실패" + _www.error);
            LoadingPanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    /// 강화 Close
    /// </summary>
    public void WeaponStrongWindowsClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        StrongPanel.SetActive(false);
    }

    /// <summary>
    /// 판매하기 UI Setting
    /// </summary>
    public void ItemMaterialSaleOpen(ObscuredInt _kind, ObscuredInt _itemId, ObscuredString _name, ObscuredString _imgName, ObscuredInt _cnt, ObscuredInt _salePrice)
    {
        // Called with kind 1 for items and 2 for materials; other kinds only store the price. The
        // window opens with the full owned count selected, so for 5 owned at 120 each the gold
        // label reads "600".
        _copySalePrice = _salePrice;

        switch ((int)_kind)
        {
            case 1: // Item
                // Storing a nonzero id here also stops later MyInfo calls from reloading a tab.
                _saleItemID = _itemId;
                ItemImg.spriteName = _imgName;
                ItemGoldLB.text = string.Format("{0:#,##0}", (_cnt * _copySalePrice));
                ItemCntLB.text = _cnt.ToString();
                ItemSaleCntLB.text = _cnt.ToString();

                ItemSalePanel.SetActive(true);
                break;

            case 2: // Material
                _saleMaterialID = _itemId;
                // Material ids of 70 and above are drawn with MaterialImg2, lower ids with
                // MaterialImg1.
                if (_itemId >= 70) // 재료 70번 이상은 별도 렌더링
                {
                    MaterialImg1.gameObject.SetActive(false);
                    MaterialImg2.gameObject.SetActive(true);
                    MaterialImg2.spriteName = _imgName;
                }
                else
                {
                    MaterialImg1.gameObject.SetActive(true);
                    MaterialImg2.gameObject.SetActive(false);
                    MaterialImg1.spriteName = _imgName;
                }
                
                MaterialGoldLB.text = string.Format("{0:#,##0}", (_cnt * _copySalePrice));
                MaterialCntLB.text = _cnt.ToString();
                MaterialSaleCntLB.text = _cnt.ToString();

                MaterialSalePanel.SetActive(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Item 판매 갯수 ² 버튼
    /// </summary>
    public void ClickItemSaleRightBtn()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // The count climbs by one up to the owned total and wraps to 1 after it. With 3 owned: 1,
        // 2, 3, then back to 1.
        if (Convert.ToInt32(ItemCntLB.text) > Convert.ToInt32(ItemSaleCntLB.text))
        {
            ItemSaleCntLB.text = (Convert.ToInt32(ItemSaleCntLB.text) + 1).ToString();
        }
        else
        {
            ItemSaleCntLB.text = 1.ToString();
        }

        // Gold is recomputed from the label text and the stored unit price on each click.
        ItemGoldLB.text = string.Format("{0:#,##0}", Convert.ToInt32(ItemSaleCntLB.text) * _copySalePrice);
    }

    /// <summary>
    /// Item 판매 갯수 ¹ 버튼
    /// </summary>
    public void ClickItemSaleLeftBtn()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // The count drops by one down to 1 and then wraps to the owned total. With 3 owned: 3, 2,
        // 1, then back to 3.
        if (Convert.ToInt32(ItemSaleCntLB.text) == 1)
        {
            ItemSaleCntLB.text = ItemCntLB.text;
        }
        else
        {
            ItemSaleCntLB.text = (Convert.ToInt32(ItemSaleCntLB.text) - 1).ToString();
        }

        ItemGoldLB.text = string.Format("{0:#,##0}", Convert.ToInt32(ItemSaleCntLB.text) * _copySalePrice);
    }

    /// <summary>
    /// Material 판매 갯수 ² 버튼
    /// </summary>
    public void ClickMaterialSaleRightBtn()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Same wrap-around increment as the item window, applied to the material labels.
        if (Convert.ToInt32(MaterialCntLB.text) > Convert.ToInt32(MaterialSaleCntLB.text))
        {
            MaterialSaleCntLB.text = (Convert.ToInt32(MaterialSaleCntLB.text) + 1).ToString();
        }
        else
        {
            MaterialSaleCntLB.text = 1.ToString();
        }

        MaterialGoldLB.text = string.Format("{0:#,##0}", Convert.ToInt32(MaterialSaleCntLB.text) * _copySalePrice);
    }

    /// <summary>
    ///  Material 판매 갯수 ¹ 버튼
    /// </summary>
    public void ClickMaterialSaleLeftBtn()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Same wrap-around decrement as the item window, applied to the material labels.
        if (Convert.ToInt32(MaterialSaleCntLB.text) == 1)
        {
            MaterialSaleCntLB.text = MaterialCntLB.text;
        }
        else
        {
            MaterialSaleCntLB.text = (Convert.ToInt32(MaterialSaleCntLB.text) - 1).ToString();
        }

        MaterialGoldLB.text = string.Format("{0:#,##0}", Convert.ToInt32(MaterialSaleCntLB.text) * _copySalePrice);
    }

    #region YesNo Action

    /// <summary>
    /// Item 판매 판매 진행창 예 버튼
    /// </summary>
    public void ClickItemSaleWindowYes()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // 수량 선택이 없을시
        if (Convert.ToInt32(ItemSaleCntLB.text) == 0)
        {
            PeltaTixSound.instance.ESE_COMM_OPEN.Play();
            MessageLB.text = "판매할 아이템 갯수를 선택해주세요";
            MessageBoxPanel.SetActive(true);
        }
        else
        {
            // Passing the check opens a second confirm step; the sale is sent only from
            // ClickItemSaleMessageYes.
            ItemSaleMessageLB.text = "선택하신 아이템을 판매하시겠습니까 ?";
            ItemSaleMessagePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Item 판매 판매 확인창 예 버튼
    /// </summary>
    public void ClickItemSaleMessageYes()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        StartCoroutine(ItemSaleOkSave());
    }

    /// <summary>
    ///  Material 판매 판매 진행창 예 버튼
    /// </summary>
    public void ClickMaterialSaleWindowYes()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Same zero-count guard as the item window.
        if (Convert.ToInt32(MaterialSaleCntLB.text) == 0)
        {
            PeltaTixSound.instance.ESE_COMM_OPEN.Play();
            MessageLB.text = "판매할 재료 갯수를 선택해주세요";
            MessageBoxPanel.SetActive(true);
        }
        else
        {
            MaterialSaleMessageLB.text = "선택하신 재료를 판매하시겠습니까 ?";
            MaterialSaleMessagePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Material 판매 판매 확인창 예 버튼
    /// </summary>
    public void ClickMaterialSaleMessageYes()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        StartCoroutine(MaterialSaleOkSave());
    }

    /// <summary>
    /// Item, Material 판매 판매 진행창 아니오
    /// </summary>
    public void ClickSaleWindowNo()
    {
        // One close handler serves both sale windows by hiding both panels.
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        ItemSalePanel.SetActive(false);
        MaterialSalePanel.SetActive(false);
    }

    /// <summary>
    ///  Item, Material 판매 판매 확인창 아니오
    /// </summary>
    public void ClickSaleMessageNo()
    {
        // Hides both confirm panels and leaves the sale windows open.
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        ItemSaleMessagePanel.SetActive(false);
        MaterialSaleMessagePanel.SetActive(false);
    }

    #endregion

    /// <summary>
    /// 아이템 판매 저장
    /// </summary>
    IEnumerator ItemSaleOkSave()
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("item_id", _saleItemID);
        // The count sent is whatever the count label currently shows.
        _form.AddField("item_sale_cnt", Convert.ToInt32(ItemSaleCntLB.text));

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ItemSale_UD.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            LoadingPanel.SetActive(false);

            // The item list (tab index 4) is reloaded here directly, because MyInfo skips tab
            // loading once _saleItemID is set.
            StartCoroutine(MyInfo());
            StartCoroutine(GetUserItem(4));

            ItemSalePanel.SetActive(false);
            ItemSaleMessagePanel.SetActive(false);
            MessageLB.text = "아이템 판매가 완료되었습니다";
            MessageBoxPanel.SetActive(true);
        }
        else
        {
            Debug.Log("[GMNewInventory] ItemSaleOkSave() : 아이템 판매 DB 저장 실패");
            LoadingPanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    ///  재료 판매 저장
    /// </summary>
    IEnumerator MaterialSaleOkSave()
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("mateiral_id", _saleMaterialID);
        // The material id and count are sent under the field names exactly as spelled here.
        _form.AddField("mateiral_sale_cnt", Convert.ToInt32(MaterialSaleCntLB.text));

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_MaterialSale_UD.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            LoadingPanel.SetActive(false);

            StartCoroutine(MyInfo());
            // The materials list (tab index 3) is reloaded directly, for the same reason as after
            // an item sale.
            StartCoroutine(GetUserMaterial(3));

            MaterialSalePanel.SetActive(false);
            MaterialSaleMessagePanel.SetActive(false);
            MessageLB.text = "재료 판매가 완료되었습니다";
            MessageBoxPanel.SetActive(true);
        }
        else
        {
            Debug.Log("[GMNewInventory] MaterialSaleOkSave() : 재료 판매 DB 저장 실패");
            LoadingPanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    /// 팻(Pet) Clear
    /// </summary>
    void ItemDataDelete2()
    {
        // Clears active pet rows by the "PetUnit" tag; ItemDataDelete does not touch these rows.
        GameObject[] _UnitTable = GameObject.FindGameObjectsWithTag("PetUnit");
        for (int i = 0; i < _UnitTable.Length; i++)
        {
            if (_UnitTable.Length > 0)
                DestroyObject(_UnitTable[i]);
        }
    }

    /// <summary>
    /// 팻(Pet) Get
    /// </summary>
    IEnumerator GetUserPet(ObscuredString _petLevel, ObscuredInt _kind)
    {
        LoadingPanel.SetActive(true);
        ItemDataDelete2();
        InventoryItemScrollView.GetComponent<UIScrollView>().ResetPosition();


        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        // The pet_level filter comes from the caller; TabClick passes "Z".
        _form.AddField("pet_level", _petLevel);



        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPetInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;
            if (_count > 0)
            {
                for (int i = 0; i < _count; i++)
                {
                    JsonData _User = _UserInfo[i];
                    ObscuredInt _petID = Convert.ToInt32(_User["pet_id"].ToString()); //팻 ID
                    ObscuredString _petName = _User["pet_name"].ToString(); //팻 이름string
                    ObscuredString _petImgName = _User["pet_imgname"].ToString(); //팻 Img name
                    ObscuredString _petKind2Name = _User["pet_kind2_name"].ToString(); // 팻 level name
                    ObscuredString _petLv = _User["pet_level"].ToString(); // 팻 level string form
                    ObscuredString _petPresent = _User["pet_present"].ToString(); // 획득유무 Y : get / N : 비
                    ObscuredInt _petCount = Convert.ToInt32(_User["pet_count"].ToString()); // Get Count
                    ObscuredString _petMoveKind = _User["pet_move_kind"].ToString(); // GT:지상 SK:날기

                    GameObject makeUnit = Instantiate(InventoryPetUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
                    makeUnit.gameObject.name = string.Format("Pet{0:000}", i);
                    makeUnit.transform.parent = TabContents[_kind].transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    NewInventoryPetUnit NewInventoryPetUnit = makeUnit.GetComponent<NewInventoryPetUnit>();
                    // Each row gets the pet's id, level text, level name, present flag, count,
                    // image name, name and move kind.
                    NewInventoryPetUnit.PetSetting(_petID, _petLv, _petKind2Name, _petPresent, _petCount, _petImgName, _petName, _petMoveKind);

                }
                TabContents[(int)_kind].GetComponent<UIGrid>().Reposition();
            }
            else
            {
                Debug.Log("[GMNewPet] GetUserPetInfo() : 정보 없음");
            }
            // The loading panel is hidden whether or not any pets were returned.
            LoadingPanel.SetActive(false);
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }


    /// <summary>
    /// Pet Select
    /// </summary>
    public void UserPetSelect(ObscuredInt _tempPetID, ObscuredString _tempPetImgName, ObscuredString _tempPetMoveKind)
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Every active pet row is told the chosen id before the save request is sent.
        GameObject[] _UnitTable = GameObject.FindGameObjectsWithTag("PetUnit");
        for (int i = 0; i < _UnitTable.Length; i++)
        {
            if (_UnitTable.Length > 0)
                _UnitTable[i].GetComponent<NewInventoryPetUnit>().PetPresentHidden(_tempPetID);
        }

        StartCoroutine(UserPetSelectSave(_tempPetID, _tempPetImgName, _tempPetMoveKind));
    }

    /// <summary>
    /// Pet Select Save
    /// </summary>
    IEnumerator UserPetSelectSave(ObscuredInt _tempPetID, ObscuredString _tempPetImgName, ObscuredString _tempPetMoveKind)
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("pet_id", _tempPetID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPetSelectSave_U.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            // The home scene's static pet fields change only after the server accepts the choice.
            // The name is the image name with "_Img" removed, so "Cat_Img" becomes "Cat".
            GMNewHome._pssPetID = _tempPetID;
            GMNewHome._pssPetName = _tempPetImgName.ToString().Replace("_Img", string.Empty);
            GMNewHome._pssPetMoveKind = _tempPetMoveKind;

            //_petMoveKind 지상 / 날기
            //GT = 지상 , SK = 하늘

            LoadingPanel.SetActive(false);
        }
        else
        {
            Debug.Log("선택된 팻 장착 실패");
            LoadingPanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Top - + btn
    /// </summary>
    public void TopPlusBtnClick(GameObject PlusBtn)
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // The button name picks the target. The store buttons set the store tab (5 energy, 6 gold,
        // 7 crystal) and record this scene so the store can come back; the friend button loads its
        // scene without either.
        switch (PlusBtn.name)
        {
            case "PlusBG_01": // Action
                GMNewStore._psiStoreKind = 5;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;

            case "PlusBG_02": // Friend
                SceneManager.LoadSceneAsync("50_NewFriend");
                break;

            case "PlusBG_03": // Gold
                GMNewStore._psiStoreKind = 6;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;

            case "PlusBG_04": // Crystal
                GMNewStore._psiStoreKind = 7;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;
        }
    }

    /// <summary>
    /// 설정 버튼 누르면
    /// </summary>
    public void GotoSetting()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);
        // Records this scene so the settings scene knows where to return.
        GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("80_NewSetting");
    }

    /// <summary>
    /// 가방 종료하기..
    /// </summary>
    public void ClickBackBtn()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(false);
        // The stored previous scene is used only when it is neither empty nor null; otherwise the
        // home scene loads.
        if (_pssInventoryBeforeSceneName == (ObscuredString)string.Empty || _pssInventoryBeforeSceneName == (ObscuredString)null)
        {
            SceneManager.LoadSceneAsync("01_NewHomeScene");
        }
        else
        {
            SceneManager.LoadSceneAsync(_pssInventoryBeforeSceneName);
        }
    }

    /// <summary>
    /// 메세지창 닫기
    /// </summary>
    public void MessageBoxClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        MessageBoxPanel.SetActive(false);
    }

    /// <summary>
    /// 계정 중복으로 접속을 중단하고 중복 계정 이동
    /// </summary>
    public void ConnectionKillMessageClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        LoadingPanel.SetActive(false);

        ConnectionKillMessageBoxObj.SetActive(false);
        // Disconnects the Google Play session before quitting, so this duplicate session ends on
        // the device.
        SA_Singleton<GooglePlayConnection>.Instance.Disconnect();
        Application.Quit();
    }
}
