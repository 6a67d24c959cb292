/*
 * Drives the collection-book screen. Start first asks the server whether this phone is still the
 * active session for the account, and only then loads the player's currency values into the top
 * bar and opens the first tab. Top tabs 1 to 3 each fetch a weapon list and spawn one card per
 * row, and tab 4 fetches a pet list. Selecting a weapon fills five skill slots and records
 * _psCharID and _psWeaponID; the sub-tabs and the skill-preview button read these. Each request
 * coroutine hides LoadingPanel on both its success and error branches, and the scene buttons write
 * static fields of the target scene before loading it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

using LitJson;

public class GMNewBook : MonoBehaviour
{

    #region : ----- 변수/객체 선언 ------------------------------------------------------

    // :::::: GUI ::::::
    #region : ------------- GUI -------------
    [HideInInspector]
    public UILabel BookTitle;

    /// <summary>
    /// Top-bar labels that MyInfo fills with thousands-separated numbers; action shows the sum of
    /// base and bonus action.
    /// </summary>
    [HideInInspector]
    public UILabel ActionLB, GoldLB, FPointLB, GamLB;

    /// <summary>
    /// TabInit walks TabSelectImg and uses the same index into TabContents, so TabContents needs at
    /// least as many entries; TabClick uses indices 0 to 3.
    /// </summary>
    [HideInInspector]
    public GameObject[] TabSelectImg;

    public GameObject[] TabContents;

    /// <summary>
    /// Only indices 0 and 1 are used, one per sub-tab: weapon stats and materials.
    /// </summary>
    [HideInInspector]
    public GameObject[] TabSelectImg2;

    /// <summary>
    /// Only TabContents2[0] is used; it is the UIGrid parent for material cards.
    /// </summary>
    [HideInInspector]
    public GameObject[] TabContents2;

    /// <summary>
    /// Reset before both the weapon list and the pet list are rebuilt.
    /// </summary>
    public Transform BookItemScrollView;

    /// <summary>
    /// Reset before the material list is rebuilt.
    /// </summary>
    public Transform BookItemScrollView2;

    /// <summary>
    /// Each instance needs a NewBookUnit component. Instances are cleared later only if they carry
    /// the ItemUnit tag that ItemDataDelete searches for.
    /// </summary>
    public GameObject BookItemUnit;

    /// <summary>
    /// Both material prefabs need a NewMaterialUnit component and the MaterialUnit tag to be
    /// cleared by ItemDataDelete2; GetMaterialInfo picks MaterialUnit2 for three specific image
    /// names.
    /// </summary>
    public GameObject MaterialUnit;

    public GameObject MaterialUnit2;

    /// <summary>
    /// Needs a NewBookPetUnit component and the PetUnit tag for PetDataDelete to find it.
    /// </summary>
    public GameObject BookPetUnit;

    [HideInInspector]
    public UILabel HelpLB;

    [HideInInspector]
    public GameObject NewSkillUnit;

    /// <summary>
    /// SkillImg, SkillName and SkillDes each need at least five entries: slot 0 takes the "_n"
    /// fields and slots 1 to 4 take s1 to s4.
    /// </summary>
    public UISprite[] SkillImg;

    public UILabel[] SkillName;

    public UILabel[] SkillDes;

    /// <summary>
    /// Hidden in Awake and on every top-tab change; only WeaponInfo turns it on.
    /// </summary>
    public GameObject SkillDisplayBtn;

    [HideInInspector]
    public GameObject NewPetCombinDesc;

    [HideInInspector]
    public GameObject NewPetDetailInfo;

    [HideInInspector]
    public UISprite PetImg;

    [HideInInspector]
    public UILabel PetLevelLB, PetNameLB, PetKind2NameLB, PetFuncDescLB;

    /// <summary>
    /// Shared error box for failed requests, closed by MessageBoxClose.
    /// </summary>
    public GameObject MessageBoxPanel;
    public UILabel MessageLB;

    // 중복 로그인 팝업
    public GameObject ConnectionKillMessageBoxObj;
    /// <summary>
    /// Duplicate-session box; its button disconnects Google Play and quits the app.
    /// </summary>
    public UILabel ConnectionKillMessageLB;

    /// <summary>
    /// Each coroutine turns this on; one branch of every request path turns it off. Scene changes
    /// leave it on while the next scene loads.
    /// </summary>
    public GameObject LoadingPanel;
    #endregion

    // :::::: 내부 변수 ::::::
    #region : ------------- PRIVATE 변수 -------------
    ObscuredInt char_gold = 0;
    /// <summary>
    /// Filled from the user record in MyInfo.
    /// </summary>
    ObscuredInt char_gam = 0;
    ObscuredInt char_action = 0;
    ObscuredInt char_fpoint = 0;
    ObscuredInt char_id = 0;
    ObscuredInt weapon_id = 0;
    ObscuredInt level_id = 0;

    /// <summary>
    /// Currently selected weapon; 0 means none. GetWeaponInfo sets both ids after a successful
    /// lookup, and TabClick resets both to 0. Tab2Click and GotoSelectedPlayerSkill do nothing
    /// while either one is 0.
    /// </summary>
    ObscuredInt _psCharID = 0;
    ObscuredInt _psWeaponID = 0;

    /// <summary>
    /// Base action plus bonus action, as computed in MyInfo.
    /// </summary>
    protected ObscuredInt _actionCnt = 0;

    /// <summary>
    /// Name of the last clicked top tab. TabClick ignores a click on the same name. It starts
    /// empty, so the first click always goes through.
    /// </summary>
    private ObscuredString _beforeTabName = string.Empty;
    /// <summary>
    /// Name of the last clicked sub-tab. WeaponInfo sets it to "Tab1", so re-clicking Tab1 after a
    /// selection does not refetch.
    /// </summary>
    private ObscuredString _beforeTabName2 = string.Empty;
    #endregion

    // :::::: 중복 로그인 TEST ::::::
    #region : ------------- 중복 로그인 TEST -------------
    private static Dictionary<string, int> _loginTestTable1;

    private static Dictionary<string, int> _loginTestTable2;

    private static Dictionary<string, int> _loginTestTable3;
    #endregion

    // :::::: 도감 PUBLIC 변수 ::::::
    #region : ------------- PUBLIC 변수 -------------
    public static ObscuredString _pssBookBeforeScene = string.Empty;
    #endregion


    #endregion ▮

    #region : ----- 메인 메소드 ------------------------------------------------------
    /// <summary>
    /// 초기화
    /// </summary>
    void Awake()
    {
        // Nothing is selected yet, so the skill panel and preview button start hidden.
        NewSkillUnit.SetActive(false);
        SkillDisplayBtn.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // All other loading chains off this check: LoginCheck starts MyInfo, and MyInfo starts the
        // first weapon list.
        StartCoroutine(LoginCheck());
    }

    void Update()
    {
        // Escape also reports the Android back key, so it leaves the screen the same way the back
        // button does.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickBackBtn();
        }
    }
    #endregion ▮

    #region : ----- 서버 통신 ------------------------------------------------------
    #region :::::: 내정보 호출 ::::::
    #region : ------------- 개인정보 확인 -------------
    /// <summary>
    /// Asks the server whether this phone id still owns the Google id's session. Only a resultVal
    /// of 1 lets the screen load.
    /// </summary>
    IEnumerator LoginCheck()
    {
        // Loading UI ON
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        // Both ids come from statics on GMNewHome that earlier scenes must already have set.
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("phone_id", GMNewHome._phoneID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
        yield return _www;


        // 아이디 체크
        if (_www.error == null)
        {
            // Expects a body shaped like {"UserInfo":[{"resultVal":...}]}. It reads element 0
            // without checking the count.
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];
            ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());

            // 다른 계정으로 접속된 경우
            if (_resultVal != 1)
            {
                // Any resultVal other than 1 stops here. MyInfo never runs, so the page stays
                // empty behind the box, whose button quits the app.
                ConnectionKillMessageLB.text = "Error Code : 00001" + "\n\n" + "동일 계정으로 접속된 사용자가 있습니다" + "\n" + "접속을 중단합니다";
                ConnectionKillMessageBoxObj.SetActive(true);
            }
            // 동일 계정으로 접속된 경우
            else
            {
                // The title is set only once the session is confirmed.
                BookTitle.text = "도감";
                // 계정 정보 호출
                StartCoroutine(MyInfo());
            }

            // Loading UI OFF
            LoadingPanel.SetActive(false);
        }
        else
        {
            // Debug : 오류 구문 출력
            Debug.Log("오류 : " + _www.error);

            // On a network error MyInfo is not started, so only the message box and the empty page
            // remain.
            MessageLB.text = "[00002] " + "통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);

            // Loading UI OFF
            LoadingPanel.SetActive(false);
        }
    }
    #endregion

    #region : ------------- 나의정보 호출 -------------
    /// <summary>
    /// Loads the user record, shows its currency values, and opens top tab index 0 with its weapon
    /// list.
    /// </summary>
    IEnumerator MyInfo()
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {

            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            int _count = _UserInfo.Count;

            // An empty UserInfo array only logs; labels and tabs stay as they were.
            if (_count != 0)
            {
                // 정보 불러옴
                JsonData _User = _UserInfo[0];

                char_id = Convert.ToInt32(_User["char_id"].ToString());
                weapon_id = Convert.ToInt32(_User["weapon_id"].ToString());
                char_gam = Convert.ToInt32(_User["gam"].ToString());
                char_gold = Convert.ToInt32(_User["gold"].ToString());
                char_action = Convert.ToInt32(_User["action"].ToString());
                // The bonus action is local because it is only needed for the displayed sum.
                ObscuredInt char_action_plus = Convert.ToInt32(_User["action_plus"].ToString());
                char_fpoint = Convert.ToInt32(_User["fpoint"].ToString());

                level_id = Convert.ToInt32(_User["level_id"].ToString());

                // Example: action 30 and action_plus 5 give 35 on ActionLB.
                _actionCnt = char_action + char_action_plus;


                // "{0:#,##0}" adds group separators and keeps at least one digit, so 12345 shows
                // as "12,345" and 0 as "0".
                ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
                FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
                GoldLB.text = string.Format("{0:#,##0}", char_gold);
                GamLB.text = string.Format("{0:#,##0}", char_gam);

                // Opens tab index 0 directly without setting _beforeTabName. A later click on
                // "Tab1" therefore still passes TabClick's check and reloads the list.
                TabInit();
                TabSelectImg[0].SetActive(true);
                TabContents[0].SetActive(true);

                StartCoroutine(GetAllWeaponInfo(0));
            }
            else
            {
                Debug.Log("[GMNewBook] MyInfo() : 정보 없음");
            }

            LoadingPanel.SetActive(false);
        }
        else
        {
            // Debug : 오류 구문 출력
            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] " + "통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);

            LoadingPanel.SetActive(false);
        }
    }
    #endregion
    #endregion

    #region :::::: TAB 클릭 ::::::
    #region : ------------- 서브 타이틀 탭 클릭 -------------
    /// <summary>
    /// 모든 탭 초기화
    /// </summary>
    private void TabInit()
    {
        // Hides every tab highlight and its content panel. The spawned cards stay as children of
        // those panels.
        for (int _i = 0; _i < TabSelectImg.Length; _i++)
        {
            TabSelectImg[_i].SetActive(false);
            TabContents[_i].SetActive(false);
        }
    }

    /// <summary>
    /// 모든 탭2 초기화
    /// </summary>
    private void Tab2Init()
    {
        // Hides both sub-tab highlights, the material grid, the skill panel and both pet panels in
        // one step. This is why every tab switch clears any weapon or pet detail on screen.
        for (int _i = 0; _i < TabSelectImg2.Length; _i++)
        {
            TabSelectImg2[_i].SetActive(false);
        }

        TabContents2[0].SetActive(false);

        NewSkillUnit.SetActive(false);
        NewPetCombinDesc.SetActive(false);
        NewPetDetailInfo.SetActive(false);
    }

    /// <summary>
    /// 탭 클릭 이벤트
    /// </summary>
    /// <param name="TabName"></param>
    public void TabClick(GameObject TabName)
    {
        // 사운드 재생
        if (_beforeTabName != TabName.name)
        { 
        // Clicking the tab that is already open does nothing, not even the sound.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // 탭 초기화 클릭
        TabInit();
        Tab2Init();

        // Clears the weapon selection, so the sub-tabs and skill preview stay blocked until a
        // weapon in the new tab is picked.
        _psCharID = 0;
        _psWeaponID = 0;

        // Dispatches on the clicked GameObject's name. A name outside Tab1 to Tab4 leaves
        // everything hidden but is still stored as the last tab.
        switch (TabName.name)
        {
            case "Tab1":
                HelpLB.gameObject.SetActive(true);
                TabSelectImg[0].SetActive(true);
                TabContents[0].SetActive(true);
                // Tab index 0, 1 or 2 becomes _kind, which GetAllWeaponInfo turns into char_id 1,
                // 2 or 3.
                StartCoroutine(GetAllWeaponInfo(0));
                break;
            case "Tab2":
                HelpLB.gameObject.SetActive(true);
                TabSelectImg[1].SetActive(true);
                TabContents[1].SetActive(true);
                StartCoroutine(GetAllWeaponInfo(1));
                break;
            case "Tab3":
                HelpLB.gameObject.SetActive(true);
                TabSelectImg[2].SetActive(true);
                TabContents[2].SetActive(true);
                StartCoroutine(GetAllWeaponInfo(2));
                break;
            case "Tab4":
                // The help text is for weapon tabs only; the pet tab hides it.
                HelpLB.gameObject.SetActive(false);
                TabSelectImg[3].SetActive(true);
                TabContents[3].SetActive(true);
                StartCoroutine(GetAllPetInfo(3));
                // The combination description fills the pet tab until a pet is picked; OnePetInfo
                // hides it again.
                NewPetCombinDesc.SetActive(true);
                break;

        }

        // Stored only after the switch, so the same-tab check compares against the tab just shown.
        _beforeTabName = TabName.name;

        SkillDisplayBtn.SetActive(false);
        }
    }
    #endregion

    #region : ------------- 서브 타이틀 탭 클릭 -------------
    /// <summary>
    /// 탭 클릭 이벤트
    /// </summary>
    /// <param name="TabName"></param>
    public void Tab2Click(GameObject TabName)
    {
        // Help Label Off
        HelpLB.gameObject.SetActive(false);

        // 무기 정보 보기
        if (_psCharID != 0 && _psWeaponID != 0 && _beforeTabName2 != TabName.name)
        { 
        // The help label is already off even when this guard fails. The block runs only with a
        // selected weapon and a sub-tab different from the current one.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        // 탭 초기화
        Tab2Init();

        switch (TabName.name)
        {
            case "Tab1":
                TabSelectImg2[0].SetActive(true);
                    // Refetches the stats for the stored ids. On success GetWeaponInfo writes the
                    // same ids back.
                    StartCoroutine(GetWeaponInfo(_psCharID, _psWeaponID));
                break;
            case "Tab2":
                TabSelectImg2[1].SetActive(true);
                NewSkillUnit.SetActive(false);
                TabContents2[0].SetActive(true);
                    // The grid was shown just before this, so the material cards spawn under an
                    // active parent.
                    StartCoroutine(GetMaterialInfo(_psCharID, _psWeaponID));
                break;
        }

        // Stored only when the guard passed, so a blocked click does not change the current
        // sub-tab.
        _beforeTabName2 = TabName.name;
        }
    }
    #endregion
    #endregion

    #region :::::: 도감 정보 호출 ::::::
    /// <summary>
    /// 아이템 호출 데이터 삭제
    /// </summary>
    private void ItemDataDelete()
    {
        // FindGameObjectsWithTag searches the whole scene but returns only active objects. Only
        // cards under panels active at this moment are removed.
        GameObject[] _itemdata = GameObject.FindGameObjectsWithTag("ItemUnit");

        for (int _i = 0; _i < _itemdata.Length; _i++)
        {
            if (_itemdata.Length > 0)
            {
                // Unity defers the destruction to the end of the frame, so the cards still exist
                // until then.
                DestroyObject(_itemdata[_i]);
            }
        }
    }

    #region : ------------- 탭 1,2,3 도감 데이터 호출 -------------
    /// <summary>
    /// Rebuilds the weapon card grid for top tab _kind (0 to 2). That index chooses both the
    /// request's char_id and the TabContents parent.
    /// </summary>
    IEnumerator GetAllWeaponInfo(int _kind)
    {
        // 로딩 화면 ON
        LoadingPanel.SetActive(true);

        ItemDataDelete();
        // Puts the scroll view back at its start before new cards arrive.
        BookItemScrollView.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();
        // Example: _kind 2 (Tab3) sends char_id 3 and fills TabContents[2].
        _form.AddField("char_id", (_kind + 1));
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_WeaponInfo.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            // Zero rows only logs, so the tab stays empty after the earlier clear.
            ObscuredInt _count = _UserInfo.Count;

            if (_count > 0)
            {
                for (int _i = 0; _i < _count; _i++)
                {
                    JsonData _User = _UserInfo[_i];

                    ObscuredInt _charID = Convert.ToInt32(_User["char_id"].ToString());
                    ObscuredInt _weaponID = Convert.ToInt32(_User["weapon_id"].ToString());
                    ObscuredInt _weaponLevel = Convert.ToInt32(_User["weapon_canlevel"].ToString());
                    ObscuredString _weaponName = _User["weapon_name"].ToString();

                    // Each card is parented to the tab's content, then given scale one and local
                    // position zero. The grid places it afterwards.
                    GameObject makeUnit = Instantiate(BookItemUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
                    // "{0:000}" pads to three digits, so row 7 is named "Item007" and row 1234
                    // "Item1234".
                    makeUnit.gameObject.name = string.Format("Item{0:000}", _i);
                    makeUnit.transform.parent = TabContents[_kind].transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    NewBookUnit NewBookUnit = makeUnit.GetComponent<NewBookUnit>();

                    // The card receives the row's char id, weapon id, level and name.
                    NewBookUnit.ItemSetting(_charID, _weaponID, _weaponLevel, _weaponName);
                }
                // Repositioned once after all rows are added, not once per card.
                TabContents[_kind].GetComponent<UIGrid>().Reposition();
            }
            else
            {
                Debug.Log("[GMNewBook] GetAllWeaponInfo() : 정보 없음");
            }

            LoadingPanel.SetActive(false);
        }
        else
        {
            // Debug : 오류 구문 출력
            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] " + "통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);

            LoadingPanel.SetActive(false);
        }
    }
    #endregion

    #region : ------------- 탭 4 도감 데이터 호출 -------------
    /// <summary>
    /// 펫 도감 데이터 삭제
    /// </summary>
    private void PetDataDelete()
    {
        // Same clearing pattern as ItemDataDelete but for objects tagged PetUnit, again only
        // active ones.
        GameObject[] _itemdata = GameObject.FindGameObjectsWithTag("PetUnit");

        for (int _i = 0; _i < _itemdata.Length; _i++)
        {
            if (_itemdata.Length > 0)
            {
                DestroyObject(_itemdata[_i]);
            }
        }
    }

    /// <summary>
    /// Rebuilds the pet grid under TabContents[_kind]. TabClick passes 3.
    /// </summary>
    IEnumerator GetAllPetInfo(int _kind)
    {
        // 로딩 화면 ON
        LoadingPanel.SetActive(true);

        PetDataDelete();
        // The pet list shares the weapon scroll view, so it is reset the same way.
        BookItemScrollView.GetComponent<UIScrollView>().ResetPosition();

        // No form is attached, so the WWW request is a GET with no parameters and returns every
        // pet.
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_AllPetInto_S.asp");
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;

            if (_count > 0)
            {
                for (int _i = 0; _i < _count; _i++)
                {
                    JsonData _User = _UserInfo[_i];

                    ObscuredInt _petID = Convert.ToInt32(_User["pet_id"].ToString());
                    ObscuredString _petName = _User["pet_name"].ToString();
                    ObscuredString _petImgName = _User["pet_imgname"].ToString();
                    ObscuredString _petKind2Name = _User["pet_kind2_name"].ToString();
                    // Level and move kind stay strings; they are passed on as text.
                    ObscuredString _petLv = _User["pet_level"].ToString();
                    ObscuredString _petMoveKind = _User["pet_move_kind"].ToString();

                    GameObject makeUnit = Instantiate(BookPetUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
                    makeUnit.gameObject.name = string.Format("Pet{0:000}", _i);
                    makeUnit.transform.parent = TabContents[_kind].transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    NewBookPetUnit NewBookPetUnit = makeUnit.GetComponent<NewBookPetUnit>();

                    // Arguments go in a different order from the reads above: id, level, type
                    // name, image, name, move kind.
                    NewBookPetUnit.PetSetting(_petID, _petLv, _petKind2Name, _petImgName, _petName, _petMoveKind);
                }

                TabContents[_kind].GetComponent<UIGrid>().Reposition();
            }
            else
            {
                Debug.Log("[GMNewBook] GetAllPetInfo() : 정보 없음");
            }

            LoadingPanel.SetActive(false);
        }
        else
        {
            // Debug : 오류 구문 출력
            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] " + "통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);

            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 펫 상세 설명 Default 화면
    /// </summary>
    private void PetDetailInfoDelete()
    {
        // Returns the detail panel to its label prefixes with no values, so nothing from the
        // previous pet shows while the next one loads.
        PetImg.spriteName = string.Empty;
        PetLevelLB.text = string.Format("* 등급 : ");
        PetNameLB.text = string.Format("* 이름 : ");
        PetKind2NameLB.text = string.Format("* 유형 : ");
        PetFuncDescLB.text = string.Empty;
    }

    /// <summary>
    /// ▶ 외부 호출 : 펫 정보 보기
    /// </summary>
    /// <param name="_petID"></param>
    /// <param name="_petImgName"></param>
    /// <param name="_petLevel"></param>
    /// <param name="_petName"></param>
    /// <param name="_petKind2Name"></param>
    public void OnePetInfo(ObscuredInt _petID, ObscuredString _petImgName, ObscuredString _petLevel, ObscuredString _petName, ObscuredString _petKind2Name)
    {
        // Loading UI ON
        LoadingPanel.SetActive(true);

        // 펫 설명 OFF
        NewPetCombinDesc.SetActive(false);

        // 데이터 Default
        PetDetailInfoDelete();

        // Image, level, name and type come from the caller. Only the function text is fetched, and
        // the detail panel stays hidden unless that fetch returns a row.
        PetImg.spriteName = _petImgName;
        // Example: a level of "3" reads "* 등급 : 3랭크".
        PetLevelLB.text = string.Format("* 등급 : {0}랭크", _petLevel);
        PetNameLB.text = string.Format("* 이름 : {0}", _petName);
        PetKind2NameLB.text = string.Format("* 유형 : {0}", _petKind2Name);

        // LoadingPanel was turned on above; PetFuncInfo turns it off on both of its branches.
        StartCoroutine(PetFuncInfo(_petID));
    }

    /// <summary>
    /// Fetches the pet's three function descriptions and shows the detail panel. It relies on
    /// OnePetInfo having shown the loading panel.
    /// </summary>
    IEnumerator PetFuncInfo(ObscuredInt _petID)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("pet_id", _petID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_OnePetFuncInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;

            if (_count > 0)
            {
                JsonData _User = _UserInfo[0];

                // The three description fields are joined with newlines, so the label always has
                // three lines, some possibly empty.
                PetFuncDescLB.text = string.Format("{0}", _User["func_desc"].ToString());
                PetFuncDescLB.text += string.Format("\n{0}", _User["func_desc2"].ToString());
                PetFuncDescLB.text += string.Format("\n{0}", _User["func_desc3"].ToString());

                // With zero rows this line is not reached. The labels are filled, but the detail
                // panel and combination description both stay hidden.
                NewPetDetailInfo.SetActive(true);
            }
            else
            {
                Debug.Log("[GMNewBook] PetFuncInfo() : 정보 없음");
            }

            LoadingPanel.SetActive(false);
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] " + "통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);

            LoadingPanel.SetActive(false);
        }
    }
    #endregion

    #region : ------------- 서브 타이틀 탭 -------------
    /// <summary>
    /// ▶ 외부 호출 : 무기 정보 보기
    /// </summary>
    /// <param name="_charID"></param>
    /// <param name="_weaponID"></param>
    public void WeaponInfo(ObscuredInt _charID, ObscuredInt _weaponID)
    {
        // Help Label Off
        HelpLB.gameObject.SetActive(false);

        // 탭1 초기화 및 ON
        Tab2Init();
        // Sub-tab 1 is marked as current, so Tab2Click ignores a click on Tab1 and only Tab2
        // switches.
        TabSelectImg2[0].SetActive(true);
        _beforeTabName2 = "Tab1";

        // 정보 구문
        StartCoroutine(GetWeaponInfo(_charID, _weaponID));

        // 스킬 미리보기 ON
        SkillDisplayBtn.SetActive(true);
    }

    /// <summary>
    /// Loads one weapon's five skill slots. Each slot has an attack value, name, range flag, image
    /// and cooldown.
    /// </summary>
    IEnumerator GetWeaponInfo(ObscuredInt _charID, ObscuredInt _weaponID)
    {
        // 로딩 화면 ON
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("char_id", _charID);
        _form.AddField("weapon_id", _weaponID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_OneWeaponInfo.asp", _form);
        yield return _www;

        // Every field read below must be present and the numeric ones must parse as integers.
        if (_www.error == null && _www.isDone)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;

            if (_count > 0)
            {
                JsonData _User = _UserInfo[0];

                ObscuredInt weapon_att_n = Convert.ToInt32(_User["weapon_att_n"].ToString());
                ObscuredInt weapon_att_s1 = Convert.ToInt32(_User["weapon_att_s1"].ToString());
                ObscuredInt weapon_att_s2 = Convert.ToInt32(_User["weapon_att_s2"].ToString());
                ObscuredInt weapon_att_s3 = Convert.ToInt32(_User["weapon_att_s3"].ToString());
                ObscuredInt weapon_att_s4 = Convert.ToInt32(_User["weapon_att_s4"].ToString());

                ObscuredString weapon_att_n_name = _User["weapon_att_n_name"].ToString();
                ObscuredString weapon_att_s1_name = _User["weapon_att_s1_name"].ToString();
                ObscuredString weapon_att_s2_name = _User["weapon_att_s2_name"].ToString();
                ObscuredString weapon_att_s3_name = _User["weapon_att_s3_name"].ToString();
                ObscuredString weapon_att_s4_name = _User["weapon_att_s4_name"].ToString();

                ObscuredString weapon_att_n_range = _User["weapon_att_n_range"].ToString();
                ObscuredString weapon_att_s1_range = _User["weapon_att_s1_range"].ToString();
                ObscuredString weapon_att_s2_range = _User["weapon_att_s2_range"].ToString();
                ObscuredString weapon_att_s3_range = _User["weapon_att_s3_range"].ToString();
                ObscuredString weapon_att_s4_range = _User["weapon_att_s4_range"].ToString();

                ObscuredString weapon_att_n_img = _User["weapon_att_n_img"].ToString();
                ObscuredString weapon_att_s1_img = _User["weapon_att_s1_img"].ToString();
                ObscuredString weapon_att_s2_img = _User["weapon_att_s2_img"].ToString();
                ObscuredString weapon_att_s3_img = _User["weapon_att_s3_img"].ToString();
                ObscuredString weapon_att_s4_img = _User["weapon_att_s4_img"].ToString();

                ObscuredInt weapon_att_n_time = Convert.ToInt32(_User["weapon_att_n_time"].ToString());
                ObscuredInt weapon_att_s1_time = Convert.ToInt32(_User["weapon_att_s1_time"].ToString());
                ObscuredInt weapon_att_s2_time = Convert.ToInt32(_User["weapon_att_s2_time"].ToString());
                ObscuredInt weapon_att_s3_time = Convert.ToInt32(_User["weapon_att_s3_time"].ToString());
                ObscuredInt weapon_att_s4_time = Convert.ToInt32(_User["weapon_att_s4_time"].ToString());

                // The five image fields fill SkillImg in slot order 0 to 4, and the names fill
                // SkillName the same way.
                SkillImg[0].GetComponent<UISprite>().spriteName = weapon_att_n_img;
                SkillImg[1].GetComponent<UISprite>().spriteName = weapon_att_s1_img;
                SkillImg[2].GetComponent<UISprite>().spriteName = weapon_att_s2_img;
                SkillImg[3].GetComponent<UISprite>().spriteName = weapon_att_s3_img;
                SkillImg[4].GetComponent<UISprite>().spriteName = weapon_att_s4_img;

                SkillName[0].text = weapon_att_n_name;
                SkillName[1].text = weapon_att_s1_name;
                SkillName[2].text = weapon_att_s2_name;
                SkillName[3].text = weapon_att_s3_name;
                SkillName[4].text = weapon_att_s4_name;

                // Only the exact string "y" counts as area attack; any other value, including "Y"
                // or empty, shows single-target.
                if (weapon_att_n_range == "y")
                {
                    // Example: attack 120, "y" and cooldown 5 give three lines: "공격력 : 120", "공격범위
                    // : 광역 공격", "공격쿨타임 : 5초".
                    SkillDes[0].text = "공격력 : " + weapon_att_n.ToString() + "\n" + "공격범위 : 광역 공격" + "\n" + "공격쿨타임 : " + weapon_att_n_time.ToString() + "초";
                }
                else
                {
                    SkillDes[0].text = "공격력 : " + weapon_att_n.ToString() + "\n" + "공격범위 : 단일 공격" + "\n" + "공격쿨타임 : " + weapon_att_n_time.ToString() + "초";
                }
                

                if (weapon_att_s1_range == "y")
                {
                    SkillDes[1].text = "공격력 : " + weapon_att_s1.ToString() + "\n" + "공격범위 : 광역 공격" + "\n" + "공격쿨타임 : " + weapon_att_s1_time.ToString() + "초";
                }
                else
                {
                    SkillDes[1].text = "공격력 : " + weapon_att_s1.ToString() + "\n" + "공격범위 : 단일 공격" + "\n" + "공격쿨타임 : " + weapon_att_s1_time.ToString() + "초";
                }
                

                if (weapon_att_s2_range == "y")
                {
                    SkillDes[2].text = "공격력 : " + weapon_att_s2.ToString() + "\n" + "공격범위 : 광역 공격" + "\n" + "공격쿨타임 : " + weapon_att_s2_time.ToString() + "초";
                }
                else
                {
                    SkillDes[2].text = "공격력 : " + weapon_att_s2.ToString() + "\n" + "공격범위 : 단일 공격" + "\n" + "공격쿨타임 : " + weapon_att_s2_time.ToString() + "초";
                }
                

                if (weapon_att_s3_range == "y")
                {
                    SkillDes[3].text = "공격력 : " + weapon_att_s3.ToString() + "\n" + "공격범위 : 광역 공격" + "\n" + "공격쿨타임 : " + weapon_att_s3_time.ToString() + "초";
                }
                else
                {
                    SkillDes[3].text = "공격력 : " + weapon_att_s3.ToString() + "\n" + "공격범위 : 단일 공격" + "\n" + "공격쿨타임 : " + weapon_att_s3_time.ToString() + "초";
                }
                

                if (weapon_att_s4_range == "y")
                {
                    SkillDes[4].text = "공격력 : " + weapon_att_s4.ToString() + "\n" + "공격범위 : 광역 공격" + "\n" + "공격쿨타임 : " + weapon_att_s4_time.ToString() + "초";
                }
                else
                {
                    SkillDes[4].text = "공격력 : " + weapon_att_s4.ToString() + "\n" + "공격범위 : 단일 공격" + "\n" + "공격쿨타임 : " + weapon_att_s4_time.ToString() + "초";
                }                

                // The skill panel appears only after all five slots are filled.
                NewSkillUnit.SetActive(true);

                // 스킬 미리보기 버튼 정보 저장
                _psCharID = _charID;
                // Set only when a row came back. An empty or failed lookup leaves the ids as they
                // were: 0 after a tab change, or the previously selected weapon.
                _psWeaponID = _weaponID;
            }
            else
            {
                Debug.Log("[GMNewBook] GetWeaponInfo() : 정보 없음");
            }

            LoadingPanel.SetActive(false);
        }
        else
        {
            // Debug : 오류 구문 출력
            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] " + "통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);

            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 아이템 호출 데이터 삭제
    /// </summary>
    private void ItemDataDelete2()
    {
        // Clears material cards, found by the MaterialUnit tag and only while active.
        GameObject[] _itemdata = GameObject.FindGameObjectsWithTag("MaterialUnit");

        for (int _i = 0; _i < _itemdata.Length; _i++)
        {
            if (_itemdata.Length > 0)
            {
                DestroyObject(_itemdata[_i]);
            }
        }
    }

    /// <summary>
    /// Rebuilds the material list for one weapon under TabContents2[0].
    /// </summary>
    IEnumerator GetMaterialInfo(int _charID, int _weaponID)
    {
        // 로딩 화면 ON
        LoadingPanel.SetActive(true);

        ItemDataDelete2();
        // Material cards use the second scroll view, separate from the weapon and pet lists.
        BookItemScrollView2.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();
        _form.AddField("char_id", _charID);
        _form.AddField("weapon_id", _weaponID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_WeaponMaterialInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;

            if (_count > 0)
            {
                for (int _i = 0; _i < _count; _i++)
                {
                    JsonData _User = _UserInfo[_i];

                    ObscuredString _name = _User["material_name"].ToString();
                    ObscuredString _imgName = _User["material_imgname"].ToString();
                    ObscuredInt _cnt = Convert.ToInt32(_User["material_cnt"].ToString());
                    // Passed on as the last argument to ItemSetting.
                    ObscuredString _mateiralKind = _User["material_cansale"].ToString();

                    // Rows with one of these three image names use the MaterialUnit2 prefab. Both
                    // branches otherwise build and set up the card the same way.
                    if (_imgName == "M_073" || _imgName == "M_074" || _imgName == "M_075")
                    {

                        GameObject makeUnit = Instantiate(MaterialUnit2, TabContents2[0].transform.position, Quaternion.identity) as GameObject;
                        // Named "Material000", "Material001" and so on by row index, whichever
                        // prefab is used.
                        makeUnit.gameObject.name = string.Format("Material{0:000}", _i);
                        makeUnit.transform.parent = TabContents2[0].transform;
                        makeUnit.transform.localScale = Vector3.one;
                        makeUnit.transform.localPosition = Vector3.zero;

                        NewMaterialUnit NewMaterialUnit = makeUnit.GetComponent<NewMaterialUnit>();

                        NewMaterialUnit.ItemSetting(_name, _cnt, _imgName, _mateiralKind);

                    }
                    else
                    {
                        GameObject makeUnit = Instantiate(MaterialUnit, TabContents2[0].transform.position, Quaternion.identity) as GameObject;
                        makeUnit.gameObject.name = string.Format("Material{0:000}", _i);
                        makeUnit.transform.parent = TabContents2[0].transform;
                        makeUnit.transform.localScale = Vector3.one;
                        makeUnit.transform.localPosition = Vector3.zero;

                        NewMaterialUnit NewMaterialUnit = makeUnit.GetComponent<NewMaterialUnit>();

                        NewMaterialUnit.ItemSetting(_name, _cnt, _imgName, _mateiralKind);
                    }
                }

                // Laid out once after every row is added.
                TabContents2[0].GetComponent<UIGrid>().Reposition();
            }
            else
            {
                Debug.Log("[GMNewBook] GetMaterialInfo() : 정보 없음");
            }

            LoadingPanel.SetActive(false);
        }
        else
        {
            // Debug : 오류 구문 출력
            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] " + "통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);

            LoadingPanel.SetActive(false);
        }
    }
    #endregion
    #endregion
    #endregion

    #region : ------------- 버튼 메서드 ------------------------------------------------------
    /// <summary>
    /// 탑 버튼영역 클릭 이벤트
    /// </summary>
    /// <param name="PlusBtn"></param>
    public void TopPlusBtnClick(GameObject PlusBtn)
    {
        // Each top-bar plus button is dispatched by its GameObject name.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        switch (PlusBtn.name)
        {
            // Three buttons open the store with kinds 5, 6 and 7 and record this scene as the
            // return target; PlusBG_02 goes to the friend scene without setting any return field.
            case "PlusBG_01":
                GMNewStore._psiStoreKind = 5;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore"); // 상점 씬 호출
                break;
            case "PlusBG_02":
                SceneManager.LoadSceneAsync("50_NewFriend"); // 커뮤니티 씬 호출
                break;
            case "PlusBG_03":
                GMNewStore._psiStoreKind = 6;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore"); // 상점 씬 호출
                break;
            case "PlusBG_04":
                GMNewStore._psiStoreKind = 7;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore"); // 상점 씬 호출
                break;
        }
    }

    /// <summary>
    /// 설정 버튼 클릭 이벤트
    /// </summary>
    public void GotoSetting()
    {
        // The setting scene is told to return here through its static before the load starts.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // 로딩 화면 ON
        LoadingPanel.SetActive(true);

        GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("80_NewSetting");
    }

    /// <summary>
    /// 선택된 플레이어 스킬보기 클릭 이벤트
    /// </summary>
    public void GotoSelectedPlayerSkill()
    {
        // Check 변수 0 체크
        if (_psCharID != 0 && _psWeaponID != 0)
        { 
        // The skill preview opens only after a weapon's stats have loaded, which is what leaves
        // both ids non-zero. The selected ids are handed to the preview scene, which puts up that player.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // 로딩 화면 ON
        LoadingPanel.SetActive(true);

        // 스킬 미리보기 화면 호출
        GMNewBookSkill._pssCharID = _psCharID;
        // The ids are copied into static fields because the preview scene reads them after this
        // scene is unloaded.
        GMNewBookSkill._pssWeaponID = _psWeaponID;
        SceneManager.LoadSceneAsync("24_NewBookSkill");
    }
}

    /// <summary>
    ///  도감 Back 버튼
    /// </summary>
    public void ClickBackBtn()
    {
        // Returns to the scene named in _pssBookBeforeScene.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // 로딩 화면 ON
        LoadingPanel.SetActive(true);

        // 이전씬이 비었을 경우 홈 지정
        if (_pssBookBeforeScene == string.Empty | _pssBookBeforeScene == null)
        {
            // The fallback is written back into the static, so later back presses also go home
            // until another scene sets it.
            _pssBookBeforeScene = "01_NewHomeScene";
        }
        // LoadSceneAsync starts the load without waiting; the loading panel stays up until this
        // scene is replaced.
        SceneManager.LoadSceneAsync(_pssBookBeforeScene);
    }

    /// <summary>
    /// 메시지 박스 NO 버튼
    /// </summary>
    public void MessageBoxClose()
    {
        // Only hides the error box; the failed request is not retried.
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        MessageBoxPanel.SetActive(false);
    }

    /// <summary>
    /// 중복 로그인 YES 버튼
    /// </summary>
    public void ConnectionKillMessageClose()
    {
        // Closing this box always ends the session: Google Play is disconnected, then the app
        // quits.
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        ConnectionKillMessageBoxObj.SetActive(false);

        // Google Play Game 로그 아웃
        SA_Singleton<GooglePlayConnection>.Instance.Disconnect();
        // In the Unity editor Application.Quit has no effect, so the app only closes in a built
        // player.
        Application.Quit();
    }
    #endregion ▮
}
