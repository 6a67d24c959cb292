/*
 * Runs a pet management screen with two modes: combination, which uses four slots, and evolution,
 * which uses two. Each server step is an HTTP form post whose JSON reply holds a "UserInfo" array.
 * On start the phone ID is checked, then the player's currencies are loaded, then the pets of one
 * rank tab are fetched and one unit object per pet is built into a grid. Putting a pet into a paid
 * slot takes gold off the local balance at once and adds to a running total for that mode.
 * Removing that pet or switching modes gives the gold back. The process coroutines play effects,
 * pick the target rank, post the slots and total gold to the server and show the pet it returns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

/// <summary>
/// Scene controller for the pet screen. The public NGUI labels, sprites and panels are assigned in
/// the inspector and grouped by the combination and evolution screens they serve.
/// </summary>
public class GMNewPet : MonoBehaviour {

	// Title 를 쓰기 위한 변수 정의
	public UILabel Title;

	// 행동력,골드,에프포인트 표시 라벨
	public UILabel ActionLB;
	public UILabel GoldLB;
	public UILabel FPointLB;
    /// <summary>
    /// All four currency labels are filled from MyInfo with thousands separators. Gold is also
    /// rewritten whenever slots charge or refund it.
    /// </summary>
    public UILabel GamLB;
	
	// 탭 선택시 표시되는 이미지 오브젝트
	public GameObject[] TabSelectImg;
	/// <summary>
	/// Index 0 is the combination content panel and index 1 the evolution panel. TabClick2 keeps
	/// exactly one of them active.
	/// </summary>
	public GameObject[] Tab_Contents;
    /// <summary>
    /// Highlights for the two mode tabs. TabSelectImg holds the seven rank-tab highlights, indexed
    /// in the same order as the Tab1 to Tab7 names.
    /// </summary>
    public GameObject[] TabSelectImg2;

    // 팻 탭 컨텐츠
    public Transform Tab_Contents_Panel;

    /// <summary>
    /// Parent for the instantiated pet units. Its UIGrid is repositioned once after each list is
    /// built.
    /// </summary>
    public GameObject Tab_Contents_Grid;
    /// <summary>
    /// ItemDataDelete and both count-return methods find the clones by the "PetUnit" tag and read
    /// their NewPetUnit component, so the prefab must carry both.
    /// </summary>
    public GameObject PetUnit;

    // 합성 팻 이미지 표시
    public UISprite[] CombinPetImg;

    // 합성 확률
    public UILabel CombinProbLB;

    // 합성 골드
    public UILabel CombinPayLB;

    // 합성 결과 패널
    public GameObject Result_Panel;

    // 합성 결과 팻 이미지
    public UISprite ResultPetImg;

    // 합성 성공/실패 출력 라벨
    public UILabel ResultLB;

    // 합성 결과 팻 레벨
    public UILabel ResultPetLevelLB;

    // 합성 결과 팻 이름
    public UILabel ResultPetNameLB;

    // 팻 합성 이펙트
    public GameObject PetEffectPosition;
    /// <summary>
    /// Combination uses indices 0 to 3: index 0 is the range effect and 1 to 3 are the per-slot
    /// effects. Evolution uses indices 4 and 5.
    /// </summary>
    public GameObject[] PetPersonEffectPosition;

    // 팻 합성 연출 중 터치방지
    public GameObject PetCombinDontTouch;

    // 팻 프로세스 라벨
    public UILabel PetProcessTitleLB;

    // 팻 합성 결과 택스트 BG
    public GameObject ResultTextBG;

    // 진화 ---------------------------------------
    // 진화 팻 이미지 표시
    public UISprite[] EvolutionPetImg;

    // 진화 골드
    public UILabel EvolutionPayLB;

    // 진화 결과 패널
    public GameObject EvolutionResult_Panel;

    /// <summary>
    /// The evolution result fields are filled from the server reply in PetEvolutionResult. The
    /// third attribute label is only shown for an SSS result.
    /// </summary>
    public UILabel EvResultPetLevelLB;
    public UISprite EvResultPetImg;
    public UILabel EvResultPetNameLB;
    public UILabel EvResultPetAttr1LB;
    public UILabel EvResultPetAttr2LB;
    public UILabel EvResultPetAttr3LB;

    // 메시지박스 패널
    public GameObject MessageBoxPanel;

    // 메시지박스에 출력할 라벨
    public UILabel MessageLB;

    // 메시지박스 - 통신 끊김
    public GameObject ConnectionKillMessageBoxObj;

    // 메시지박스에 출력할 라벨 - 통신 끊김
    public UILabel ConnectionKillMessageLB;

    // 로딩 패널
    public GameObject LoadingPanel;

	// - 플레이어 프리팹 변수 -
	// -----------------------------------------------
	// 골드
	private ObscuredInt char_gold = 0;
	
	// 다이아
	private ObscuredInt char_gam = 0;
	
	// 행동력
	private ObscuredInt char_action = 0;
	
	// 에프포인트
	private ObscuredInt char_fpoint = 0;
	
	// 캐릭터 아이디
	private ObscuredInt char_id;
	
	// 무기 아이디 
	private ObscuredInt weapon_id;
	
	// 레벨 아이디
	private ObscuredInt level_id;
	// -----------------------------------------------

    // 행동력
    private ObscuredInt _actionCnt = 0;

    // 이펙트 매니저
    private PetEffectManager _effManager;

    /// <summary>
    /// Object name of the selected rank tab ("Tab1" to "Tab7"). TabClick uses it to ignore repeat
    /// clicks, and the result and mode handlers use it to reload the same rank.
    /// </summary>
    private ObscuredString _beforeTabName = "";
    /// <summary>
    /// Name of the selected mode tab. It starts empty, so the first click on either mode tab always
    /// runs.
    /// </summary>
    private ObscuredString _beforeTabName2 = "";

    /// <summary>
    /// Static, so it survives scene loads. Other scenes can set it before opening this one, and
    /// ClickBackBtn returns there, falling back to the home scene when it is null or empty.
    /// </summary>
    public static ObscuredString _pssPetBeforeScene = "";

    // 팻 합성 슬롯 변수
    private ObscuredInt[] _petCombinIndex = new ObscuredInt[] { 0, 0, 0, 0 };
    /// <summary>
    /// Parallel slot arrays. Index 0 is the main pet and 1 to 3 are the added pets, and a pet ID of
    /// 0 marks an empty slot. Gold and probability are only filled for slots 1 to 3.
    /// </summary>
    private ObscuredString[] _petCombinLevel = new ObscuredString[] { "", "", "", "" };
    private ObscuredInt[] _petCombinGold = new ObscuredInt[] { 0 ,0 ,0 ,0 };
    private ObscuredInt[] _petCombinProb = new ObscuredInt[] { 0, 0, 0, 0 };
    /// <summary>
    /// Sum of the probabilities in slots 1 to 3, read as a percentage. It is compared against a
    /// roll from 1 to 100 in PetCombinProcess.
    /// </summary>
    private ObscuredInt _petCombinTotalProb = 0;
    /// <summary>
    /// Gold already taken off char_gold for the current slots. It is refunded on slot removal or
    /// mode switch, and is posted as "gold" with the combination request.
    /// </summary>
    private ObscuredInt _petCombinTotalGold = 0;
    /// <summary>
    /// Written by PetCombinProcess just before PetCombinResult starts. PetCombinResult reads it
    /// only to pick the sound, colour, text and extra effect.
    /// </summary>
    private ObscuredBool _petCombinSuccess;

    static Dictionary<string, int> rb;
    static Dictionary<string, int> rc;
    static Dictionary<string, int> rd;
    static Dictionary<string, int> re;
    static Dictionary<string, int> rf;
    static Dictionary<string, int> rg;
    static Dictionary<string, int> rh;

    /// <summary>
    /// Runs before Start so the screen opens in combination mode, with the first mode highlight and
    /// first content panel active. _isEvolution is static and would otherwise keep its value from a
    /// previous visit.
    /// </summary>
    private void Awake() {
        _isEvolution = false;
        TabInit2();
        TabSelectImg2[0].SetActive(true);
        TabSelectImg2[1].SetActive(false);

        Tab_Contents[0].SetActive(true);
        Tab_Contents[1].SetActive(false);

		// 합성 팻 정보 초기화
		CombinInit();

        // 진화 팻 정보 초기화
        EvolutionInit();

        // FindGameObjectWithTag returns null when nothing has the tag, so the scene must contain
        // an object tagged "EffectManager" with a PetEffectManager.
        _effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<PetEffectManager>();
	}

	void Start () {
        // Starts the chain LoginCheck, then MyInfo, then GetUserPetInfo. Each network step starts
        // the next one only after a successful reply.
        StartCoroutine(LoginCheck());
    }

    // 안드로이드 기본키(BACK)입력 버튼처리
    void Update()
    {
        // 안드로이드 BackButton
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is what Unity reports for the Android back key, so the hardware key behaves
            // like the on-screen back button.
            ClickBackBtn();
        }
    }

    // 로그인 체크 코루틴 펑션
    IEnumerator LoginCheck()
    {
        // The loading panel covers the screen while the request is in flight. Both the success and
        // error branches hide it again.
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("phone_id", GMNewHome._phoneID);

        // Posts the stored account ID and phone ID. The reply's first UserInfo entry carries
        // resultVal, and only the value 1 lets the screen continue.
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);

        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];

            ObscuredInt _resultVal = System.Convert.ToInt32(_User["resultVal"].ToString());

            // Any other value opens the disconnect box, whose close handler
            // (ConnectionKillMessageClose) disconnects and quits the app.
            if (_resultVal != 1)
            {
                //로그인 동일 계정 체크
                ConnectionKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
                ConnectionKillMessageBoxObj.SetActive(true);
            }
            else
            {
                Title.text = "팻관리";  // 타이틀명 상단 표시
                // Player info is only requested after the phone ID check passes.
                StartCoroutine(MyInfo());
            }
            LoadingPanel.SetActive(false);

        }
        else
        {
            // On a network error only a retry message is shown. Nothing in this class restarts the
            // request.
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    // 플레이어 기본정보 가져오는 코루틴 펑션
    IEnumerator MyInfo()
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);

        // Fetches the full player record. Only the first UserInfo entry is read.
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);

        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            // When no rows come back, the labels and pet list stay as they were and the case is
            // only logged.
            int _count = _UserInfo.Count;

            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];

                char_id = System.Convert.ToInt32(_User["char_id"].ToString());
                weapon_id = System.Convert.ToInt32(_User["weapon_id"].ToString());
                char_gam = System.Convert.ToInt32(_User["gam"].ToString());
                char_gold = System.Convert.ToInt32(_User["gold"].ToString());
                char_action = System.Convert.ToInt32(_User["action"].ToString());
                // The bonus action value is not stored separately. Only its sum with the base
                // value is kept in _actionCnt.
                ObscuredInt char_action_plus = System.Convert.ToInt32(_User["action_plus"].ToString());
                char_fpoint = System.Convert.ToInt32(_User["fpoint"].ToString());
                level_id = System.Convert.ToInt32(_User["level_id"].ToString());

                // For example, action 30 and action_plus 5 make _actionCnt 35, shown as "35".
                _actionCnt = char_action + char_action_plus;

                // 행동력,골드,에프포인트 표시
                ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
                // The format "#,##0" prints 0 as "0" and 1234567 as "1,234,567".
                FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
                GoldLB.text = string.Format("{0:#,##0}", char_gold);
                GamLB.text = string.Format("{0:#,##0}", char_gam);

                // The first rank shown is Tab2 (rank "C"). Setting _beforeTabName makes a click on
                // Tab2 a no-op and lets the result handlers reload this rank.
                TabInit();
                TabSelectImg[1].SetActive(true);   // 첫화면 탭 - C 탭으로
                StartCoroutine(GetUserPetInfo("C"));
                _beforeTabName = "Tab2";
            }
            else
            {
                Debug.Log("[GMNewPet] MyInfo() : 정보 없음");
            }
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
    /// Turns every mode-tab highlight off. Callers then turn on the one they want.
    /// </summary>
    private void TabInit2()
    {
        for (int i = 0; i < TabSelectImg2.Length; i++)
        {
            TabSelectImg2[i].SetActive(false);
        }
    }

    // 탭 클릭시 - 합성
    public void TabClick2(GameObject TabName)
    {
        // Repeat clicks on the current mode do nothing. Leaving a mode first refunds the gold its
        // slots took, then clears those slots, then reloads the current rank so unit counts no
        // longer subtract the cleared slots.
        if (_beforeTabName2 != TabName.name)
        {
            PeltaTixSound.instance.ESE_COMM_CLICK.Play();
            TabInit2();

            switch (TabName.name)
            {
                case "Tab1":
                    TabSelectImg2[0].SetActive(true);

                    Tab_Contents[0].SetActive(true);
                    Tab_Contents[1].SetActive(false);

                    _isEvolution = false;

                    // 합성화면에서 금액 되돌리기
                    char_gold += _petEvolutionTotalGold;
                    // The refund must come before EvolutionInit, which zeroes
                    // _petEvolutionTotalGold. For example, 5,000,000 held by an evolution slot
                    // goes back to char_gold here, and in the other order nothing would be
                    // returned.
                    GoldLB.text = string.Format("{0:###,0}", char_gold);

                    EvolutionInit();
                    break;
                case "Tab2":
                    TabSelectImg2[1].SetActive(true);

                    Tab_Contents[0].SetActive(false);
                    Tab_Contents[1].SetActive(true);

                    // Evolution mode is flagged in the static field, which keeps its value across
                    // scene loads until Awake resets it.
                    _isEvolution = true;

                    // 진화화면에서 금액 되돌리기
                    char_gold += _petCombinTotalGold;
                    GoldLB.text = string.Format("{0:###,0}", char_gold);

                    // Same ordering as the other branch: the combination total is refunded on the
                    // line above, and CombinInit then zeroes it.
                    CombinInit();
                    break;
            }
            // Reloads the current rank tab even though it did not change, rebuilding the units
            // with counts from the server.
            TabClick_System(_beforeTabName);
            _beforeTabName2 = TabName.name;
        }
    }

    /// <summary>
    /// Turns every rank-tab highlight off before one is turned on.
    /// </summary>
    private void TabInit()
    {
        for (int i = 0; i <TabSelectImg.Length; i++)
        {
            TabSelectImg[i].SetActive(false);
        }
    }


    // 탭 클릭시
    public void TabClick(GameObject TabName)
    {
        // Maps Tab1 to Tab7 to the rank strings Z, C, B, A, S, SS and SSS, and ignores a click on
        // the tab already selected. An unmatched name clears all highlights, loads nothing, and is
        // still stored.
        if (_beforeTabName != TabName.name)
        {
            PeltaTixSound.instance.ESE_COMM_CLICK.Play();
            TabInit();
            switch (TabName.name)
            {
                case "Tab1":
                    TabSelectImg[0].SetActive(true);
                    StartCoroutine(GetUserPetInfo("Z"));
                    break;
                case "Tab2":
                    TabSelectImg[1].SetActive(true);
                    StartCoroutine(GetUserPetInfo("C"));
                    break;
                case "Tab3":
                    TabSelectImg[2].SetActive(true);
                    StartCoroutine(GetUserPetInfo("B"));
                    break;
                case "Tab4":
                    TabSelectImg[3].SetActive(true);
                    StartCoroutine(GetUserPetInfo("A"));
                    break;
                case "Tab5":
                    TabSelectImg[4].SetActive(true);
                    StartCoroutine(GetUserPetInfo("S"));
                    break;
                case "Tab6":
                    TabSelectImg[5].SetActive(true);
                    StartCoroutine(GetUserPetInfo("SS"));
                    break;
                case "Tab7":
                    TabSelectImg[6].SetActive(true);
                    StartCoroutine(GetUserPetInfo("SSS"));
                    break;
            }
            _beforeTabName = TabName.name;
        }
    }

    // 탭 클릭시
    public void TabClick_System(ObscuredString _name)
    {
        // Same mapping as TabClick but without the same-tab guard, so it always reloads. The mode
        // switch and both result-close handlers use it to refresh counts.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        TabInit();
        switch (_name)
        {
            case "Tab1":
                TabSelectImg[0].SetActive(true);
                StartCoroutine(GetUserPetInfo("Z"));
                break;
            case "Tab2":
                TabSelectImg[1].SetActive(true);
                StartCoroutine(GetUserPetInfo("C"));
                break;
            case "Tab3":
                TabSelectImg[2].SetActive(true);
                StartCoroutine(GetUserPetInfo("B"));
                break;
            case "Tab4":
                TabSelectImg[3].SetActive(true);
                StartCoroutine(GetUserPetInfo("A"));
                break;
            case "Tab5":
                TabSelectImg[4].SetActive(true);
                StartCoroutine(GetUserPetInfo("S"));
                break;
            case "Tab6":
                TabSelectImg[5].SetActive(true);
                StartCoroutine(GetUserPetInfo("SS"));
                break;
            case "Tab7":
                TabSelectImg[6].SetActive(true);
                StartCoroutine(GetUserPetInfo("SSS"));
                break;
        }
        _beforeTabName = _name;
    }

    // 생성되어있는 아이템 Object 삭제
    void ItemDataDelete()
    {
        // Removes every unit built by a previous GetUserPetInfo call. Unity's Destroy takes effect
        // at the end of the frame, and the new units are only created after the network reply
        // arrives.
        GameObject[] _objTag = GameObject.FindGameObjectsWithTag("PetUnit");

        for (int i = 0; i < _objTag.Length; i++)
        {
            if (_objTag.Length > 0)
            {
                Destroy(_objTag[i]);
            }
        }
    }

    // 해당 유저 팻 정보 가져오는 코루틴 펑션
    IEnumerator GetUserPetInfo(ObscuredString _petLevel)
    {
        LoadingPanel.SetActive(true);

        // 생성되어있는 아이템 삭제
        ItemDataDelete();

        // Puts the scroll view back to its start before the list is rebuilt.
        Tab_Contents_Panel.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        // The rank string from the tab mapping filters the server list to that rank.
        _form.AddField("pet_level", _petLevel);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPetInfo_S.asp", _form);

        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            // With zero rows the grid stays empty, because the old units were already removed
            // above.
            ObscuredInt _count = _UserInfo.Count;

            if (_count > 0)
            {
                for (int _i = 0; _i < _count; _i++)
                {
                    JsonData _User = _UserInfo[_i];

                    ObscuredInt _petID = System.Convert.ToInt32(_User["pet_id"].ToString());
                    ObscuredString _petName = _User["pet_name"].ToString();
                    ObscuredString _petImgName = _User["pet_imgname"].ToString();
                    ObscuredString _petKind2Name = _User["pet_kind2_name"].ToString();
                    ObscuredString _petLv = _User["pet_level"].ToString();
                    ObscuredString _petPresent = _User["pet_present"].ToString();
                    ObscuredInt _petCount = System.Convert.ToInt32(_User["pet_count"].ToString());

                    // Each slot in either mode holding this pet ID lowers the shown count by one.
                    // For example, a server count of 3 with the pet in the main slot and one added
                    // slot is shown as 1.
                    for (int _k = 0; _k < _petCombinIndex.Length; _k++)
                    {
                        if (_petCombinIndex[_k] == _petID)
                        {
                            _petCount -= 1;
                        }
                    }
                    for (int _m = 0; _m < _petEvolutionIndex.Length; _m++)
                    {
                        if (_petEvolutionIndex[_m] == _petID)
                        {
                            _petCount -= 1;
                        }
                    }

                    // 임시아이템 생성
                    GameObject makeUnit = Instantiate(PetUnit, Tab_Contents_Grid.transform.position, Quaternion.identity) as GameObject;

                    // 생성한 유닛 정보 변경
                    makeUnit.name = string.Format("Pet{0:000}", _i);
                    // After reparenting, scale and local position are reset so the unit takes the
                    // grid's space. UIGrid.Reposition then lays the units out.
                    makeUnit.transform.parent = Tab_Contents_Grid.transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    // 유닛 정보값 세팅
                    NewPetUnit NewPetUnit = makeUnit.GetComponent<NewPetUnit>();
                    // The unit receives the count already reduced by the occupied slots, not the
                    // raw server value.
                    NewPetUnit.PetSetting(_petID, _petLv, _petKind2Name, _petPresent, _petCount, _petImgName, _petName);
                }
                // Layout runs once after all units are parented, instead of once per unit.
                Tab_Contents_Grid.GetComponent<UIGrid>().Reposition();
            }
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

    // --------------------------- 합성 ---------------------------
    // 팻 합성 슬롯 비어있는지 확인용
    public ObscuredBool CanPetCombin()
    {
        // Returns true as soon as any of the four slots holds 0. When all are full it shows a
        // toast and returns false.
        for (ObscuredInt i=0; i<_petCombinIndex.Length; i++)
        {
            if (_petCombinIndex[i] == 0)
            {
                return true;
            }
        }
        SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("합성 팻이 다 찼습니다", 1);
        return false;
    }

    // 합성팻 슬롯 세팅
    public void PetCombinSetting(ObscuredInt _petID, ObscuredString _petImgName, ObscuredString _petLevel)
    {
        // Fills only the first empty slot. If none is empty, nothing changes and the loading panel
        // is simply hidden again. The main pet in slot 0 is stored and drawn without any charge.
        LoadingPanel.SetActive(true);

        for (ObscuredInt i=0; i<_petCombinIndex.Length; i++)
        {
            if (_petCombinIndex[i] == 0)
            {
                _petCombinIndex[i] = _petID;
                _petCombinLevel[i] = _petLevel;

                // 합성 팻 2마리부터 골드, 확률 표시
                if (i > 0)
                {
                    // The main pet's rank sets the gold per added pet: C costs 10,000, B 100,000
                    // and A 1,000,000. The added pet's rank then sets the probability. For
                    // example, a B main with added C, B and A pets gives 3 + 10 + 20 = 33% for
                    // 300,000 gold. Other ranks leave gold or probability at 0.
                    switch (_petCombinLevel[0])
                    {
                        case "C":
                            _petCombinGold[i] = 10000;
                            switch (_petCombinLevel[i])
                            {
                                case "C":
                                    _petCombinProb[i] = 5;
                                    break;
                                case "B":
                                    _petCombinProb[i] = 15;
                                    break;
                                case "A":
                                    _petCombinProb[i] = 30;
                                    break;
                            }
                            break;
                        case "B":
                            _petCombinGold[i] = 100000;
                            switch (_petCombinLevel[i])
                            {
                                case "C":
                                    _petCombinProb[i] = 3;
                                    break;
                                case "B":
                                    _petCombinProb[i] = 10;
                                    break;
                                case "A":
                                    _petCombinProb[i] = 20;
                                    break;
                            }
                            break;
                        case "A":
                            _petCombinGold[i] = 1000000;
                            switch (_petCombinLevel[i])
                            {
                                case "C":
                                    _petCombinProb[i] = 2;
                                    break;
                                case "B":
                                    _petCombinProb[i] = 5;
                                    break;
                                case "A":
                                    _petCombinProb[i] = 10;
                                    break;
                            }
                            break;
                    }

                    // 합성 후 배팅 금액이 보유 골드보다 큰경우
                    if (char_gold - _petCombinGold[i] < 0)
                    {
                        //합성-합성팻 카운트되돌리기
                        CombinPetCntReturn(_petCombinIndex[i]);
                        // When the balance cannot cover this slot, the slot is rolled back
                        // completely and the unit count is restored, so the totals are never
                        // touched. For example, 50,000 gold against an A main (1,000,000 per pet)
                        // is refused.
                        _petCombinGold[i] = 0;
                        _petCombinProb[i] = 0;
                        _petCombinLevel[i] = "";
                        _petCombinIndex[i] = 0;
                        MessageLB.text = "팻 합성 골드가 부족합니다";
                        MessageBoxPanel.SetActive(true);
                        LoadingPanel.SetActive(false);
                        return;
                    }

                    // The total is a plain sum. The highest value reachable with three added slots
                    // is 90%, from a C main with three A pets.
                    _petCombinTotalProb += _petCombinProb[i];
                    CombinProbLB.text = string.Format("합성확률: {0}%", _petCombinTotalProb);

                    // Gold is only taken off the local balance here. The server receives the
                    // accumulated total with the combination request in PetCombinResult.
                    char_gold -= _petCombinGold[i];
                    _petCombinTotalGold += _petCombinGold[i];
                    GoldLB.text = string.Format("{0:###,0}", char_gold);
                    CombinPayLB.text = string.Format("{0:###,0}", _petCombinTotalGold);
                }

                // 합성팻 이미지 표시
                CombinPetImg[i].spriteName = _petImgName;

                // Stops after the first empty slot, so one call places one pet.
                break;
            }
        }
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// A slot is removed by clicking its image, matched by object name. The main slot can only be
    /// cleared when slots 1 to 3 are empty, because the main's rank priced them. Clearing slot 1, 2
    /// or 3 refunds its gold and subtracts its probability.
    /// </summary>
    public void CombinPetClick(GameObject PetImg)
    {
        switch (PetImg.name)
        {
            case "Pet_01_Img":  // 메인팻 정보 초기화

                // 메인팻 슬롯 제거를 우선 배팅팻 제거 이후에 가능하게
                for (ObscuredInt i=1; i<_petCombinIndex.Length; i++)
                {
                    if (_petCombinIndex[i] != 0)
                    {
                        MessageLB.text = "메인팻 제거는 합성팻 제거 후에 가능합니다";
                        MessageBoxPanel.SetActive(true);
                        return;
                    }
                }

                //합성-합성팻 카운트되돌리기
                CombinPetCntReturn(_petCombinIndex[0]);

                // The main slot carries no gold or probability, so only its image, ID and rank are
                // cleared.
                CombinPetImg[0].spriteName = string.Empty;
                _petCombinIndex[0] = 0;
                _petCombinLevel[0] = "";
                break;
            case "Pet_02_Img":  // 합성팻 정보 초기화
                CombinPetCntReturn(_petCombinIndex[1]);

                CombinPetImg[1].spriteName = string.Empty;
                // Refunds this slot's charge to the balance and takes the same amount off the
                // total, so balance plus total stays unchanged.
                char_gold += _petCombinGold[1];
                GoldLB.text = string.Format("{0:###,0}", char_gold);
                _petCombinTotalGold -= _petCombinGold[1];
                CombinPayLB.text = string.Format("{0:###,0}", _petCombinTotalGold);
                _petCombinTotalProb -= _petCombinProb[1];
                CombinProbLB.text = string.Format("합성확률: {0}%", _petCombinTotalProb);
                _petCombinIndex[1] = 0;
                _petCombinLevel[1] = "";
                _petCombinGold[1] = 0;
                _petCombinProb[1] = 0;
                break;
            case "Pet_03_Img":  // 합성팻 정보 초기화
                CombinPetCntReturn(_petCombinIndex[2]);

                CombinPetImg[2].spriteName = string.Empty;
                char_gold += _petCombinGold[2];
                GoldLB.text = string.Format("{0:###,0}", char_gold);
                _petCombinTotalGold -= _petCombinGold[2];
                CombinPayLB.text = string.Format("{0:###,0}", _petCombinTotalGold);
                _petCombinTotalProb -= _petCombinProb[2];
                CombinProbLB.text = string.Format("합성확률: {0}%", _petCombinTotalProb);
                _petCombinIndex[2] = 0;
                _petCombinLevel[2] = "";
                _petCombinGold[2] = 0;
                _petCombinProb[2] = 0;
                break;
            case "Pet_04_Img":  // 합성팻 정보 초기화
                CombinPetCntReturn(_petCombinIndex[3]);

                CombinPetImg[3].spriteName = string.Empty;
                char_gold += _petCombinGold[3];
                GoldLB.text = string.Format("{0:###,0}", char_gold);
                _petCombinTotalGold -= _petCombinGold[3];
                CombinPayLB.text = string.Format("{0:###,0}", _petCombinTotalGold);
                _petCombinTotalProb -= _petCombinProb[3];
                CombinProbLB.text = string.Format("합성확률: {0}%", _petCombinTotalProb);
                _petCombinIndex[3] = 0;
                _petCombinLevel[3] = "";
                _petCombinGold[3] = 0;
                _petCombinProb[3] = 0;
                break;
        }
    }

    // 합성 개수 되돌리기
    public void CombinPetCntReturn(ObscuredInt _petID)
    {
        // Passes the pet ID to PetCountEdit on every tagged unit, not only the one that matches,
        // and leaves the matching to the unit.
        GameObject[] _objTag = GameObject.FindGameObjectsWithTag("PetUnit");

        // 임시아이템 갱신
        for (ObscuredInt i=0; i<_objTag.Length; i++)
        {
            _objTag[i].GetComponent<NewPetUnit>().PetCountEdit(_petID);
        }
    }

    // 합성 버튼
    public void CombinBtnClick()
    {
        // The total gold is non-zero only when at least one added slot was priced under a C, B or
        // A main. A main pet on its own is refused with a message.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        if (_petCombinTotalGold == 0)
        {
            MessageLB.text = "합성팻을 선택해주세요";
            MessageBoxPanel.SetActive(true);
            return;
        }

        PetProcessTitleLB.text = "팻 합성 중...";
        // Blocks input while effects play. Every branch of PetCombinResult turns it off again.
        PetCombinDontTouch.SetActive(true);
        // Restarts the result text background's scale tween from its first frame.
        ResultTextBG.GetComponent<TweenScale>().enabled = true;
        ResultTextBG.GetComponent<TweenScale>().ResetToBeginning();

        StartCoroutine(PetCombinProcess());
    }

    /// <summary>
    /// Plays an effect for each added slot that still shows an image, plus the range effect, then
    /// waits one second. It then clears the slot images, plays the rise effect, waits another
    /// second, and rolls for the result.
    /// </summary>
    IEnumerator PetCombinProcess()
    {
        // 팻 합성 애니메이션
        for (ObscuredInt i=1; i<CombinPetImg.Length; i++)
        {
            if (CombinPetImg[i].spriteName != string.Empty)
            {
                _effManager.EffectSelect(2, PetPersonEffectPosition[i]);
            }
        }

        // 팻 합성 범위 이펙트
        _effManager.EffectSelect(2, PetPersonEffectPosition[0]);

        yield return new WaitForSeconds(1);

        // 합성 팻 이미지 삭제
        for (ObscuredInt i=0; i<_petCombinIndex.Length; i++)
        {
            // Only the images are cleared. The slot IDs and ranks stay set because PetCombinResult
            // posts them, and Result_Panel_Close clears them later.
            CombinPetImg[i].spriteName = string.Empty;
        }

        // 팻 합성 상승 이펙트
        _effManager.EffectSelect(0, PetEffectPosition);

        yield return new WaitForSeconds(1);

        // Integer Random.Range excludes its upper bound, so the roll is 1 to 100. With a 33%
        // total, rolls 1 to 33 succeed.
        ObscuredInt _petCombinRandomNum = UnityEngine.Random.Range(1, 101);
        if (_petCombinRandomNum <= _petCombinTotalProb)
        {
            _petCombinSuccess = true;
            // Success asks the server for the next rank up from the main pet: C becomes B, B
            // becomes A, and A becomes S. Failure asks for the main pet's own rank.
            switch (_petCombinLevel[0])
            {
                case "A":
                    StartCoroutine(PetCombinResult("S")); // S팻으로 합성
                    break;
                case "B":
                    StartCoroutine(PetCombinResult("A")); // A팻으로 합성
                    break;
                case "C":
                    StartCoroutine(PetCombinResult("B")); // B팻으로 합성
                    break;
            }
        }
        else
        {
            _petCombinSuccess = false;

            // 팻 합성 실패 시 메인팻과 같은 등급으로
            switch (_petCombinLevel[0])
            {
                case "A":
                    StartCoroutine(PetCombinResult("A"));
                    break;
                case "B":
                    StartCoroutine(PetCombinResult("B"));
                    break;
                case "C":
                    StartCoroutine(PetCombinResult("C"));
                    break;
            }
        }
    }

    /// <summary>
    /// Posts the target rank, the total gold and all four slot IDs, with 0 for empty slots. The pet
    /// shown comes from the server reply, while the local success flag only sets the presentation.
    /// </summary>
    IEnumerator PetCombinResult(ObscuredString _tempPetLevel)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("pet_level", _tempPetLevel);
        _form.AddField("gold", _petCombinTotalGold);
        _form.AddField("pet_id1", _petCombinIndex[0]);
        _form.AddField("pet_id2", _petCombinIndex[1]);
        _form.AddField("pet_id3", _petCombinIndex[2]);
        _form.AddField("pet_id4", _petCombinIndex[3]);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_CombinPetResult_UDS.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            int _count = _UserInfo.Count;
            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];
                ObscuredString pet_name = _User["pet_name"].ToString();
                ObscuredString pet_imgname = _User["pet_filename"].ToString();
                ObscuredString pet_level = _User["pet_level"].ToString();

                // 합성결과
                if (_petCombinSuccess)
                {
                    PeltaTixSound.instance.ESE_COMM_MISSION_CLEAR.Play();
                    ResultLB.color = Color.yellow;
                    ResultLB.text = "합 성 성 공 !";
                    _effManager.EffectSelect(1, PetEffectPosition);
                }
                else
                {
                    PeltaTixSound.instance.ESE_COMM_MISSION_FAIL.Play();
                    ResultLB.color = Color.red;
                    ResultLB.text = "합 성 실 패 !";
                }

                // The result sprite name is the returned file name with "_Img" appended.
                ResultPetImg.spriteName = string.Format("{0}_Img", pet_imgname);
                ResultPetNameLB.text = pet_name;
                ResultPetLevelLB.text = string.Format("{0}랭크", pet_level);
                PetCombinDontTouch.SetActive(false);
                Result_Panel.SetActive(true);
            }
            else
            {
                // On an empty reply only the input blocker is removed. The slots and the gold
                // deduction stay as they are.
                Debug.Log("[GMNewPet] PetCombinResult() : 정보 없음");
                PetCombinDontTouch.SetActive(false);
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            PetCombinDontTouch.SetActive(false);
        }
    }

    // 합성 결과창 닫기
    public void Result_Panel_Close()
    {
        // Closes the result. CombinInit zeroes the slots and total without refunding, so the gold
        // stays spent, and the current rank is then reloaded to show the server's new counts.
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        // 합성 초기화
        CombinInit();

        Result_Panel.SetActive(false);
        // Removes the effects left from the process and result steps.
        _effManager.AllEffectDestory();

        TabClick_System(_beforeTabName);
    }

    /// <summary>
    /// Clears all four slots and both totals but never changes char_gold. Callers that must give
    /// gold back (TabClick2) refund it before calling this.
    /// </summary>
    private void CombinInit()
    {
        for (ObscuredInt i=0; i<_petCombinIndex.Length; i++)
        {
            CombinPetImg[i].spriteName = string.Empty;
            _petCombinIndex[i] = 0;
            _petCombinLevel[i] = "";
            _petCombinGold[i] = 0;
            _petCombinProb[i] = 0;
        }

        _petCombinTotalGold = 0;
        _petCombinTotalProb = 0;
        // Resets the probability and cost labels to zero to match the cleared totals.
        CombinProbLB.text = "합성확률 : 0%";
        CombinPayLB.text = "0";
    }

    // -------------------------- 합성 끝 --------------------------
    // --------------------------- 진화 ---------------------------
    // 팻 진화 슬롯 변수
    private ObscuredInt[] _petEvolutionIndex = new ObscuredInt[] { 0, 0};
    /// <summary>
    /// Two slots: the main pet and a partner. As in combination, 0 marks an empty slot and only
    /// slot 1 carries gold.
    /// </summary>
    private ObscuredString[] _petEvolutionLevel = new ObscuredString[] { "", "" };
    private ObscuredInt[] _petEvolutionGold = new ObscuredInt[] { 0 , 0 };
    /// <summary>
    /// Gold taken off char_gold for the partner slot. It is refunded on removal or mode switch, and
    /// is posted as "gold" with the evolution request.
    /// </summary>
    private ObscuredInt _petEvolutionTotalGold = 0;

    static Dictionary<string, int> ri;
    static Dictionary<string, int> rj;
    static Dictionary<string, int> rk;
    static Dictionary<string, int> rl;
    static Dictionary<string, int> rm;
    static Dictionary<string, int> rn;
    static Dictionary<string, int> ro;

    /// <summary>
    /// Static, so it survives scene loads. It is true while the evolution panel is shown, and Awake
    /// and TabClick2 set it.
    /// </summary>
    public static ObscuredBool _isEvolution = false;

    /// <summary>
    /// Clears both slots and the total without touching char_gold, like CombinInit.
    /// </summary>
    private void EvolutionInit()
    {
        for (ObscuredInt i = 0; i < _petEvolutionIndex.Length; i++)
        {
            EvolutionPetImg[i].spriteName = string.Empty;
            _petEvolutionIndex[i] = 0;
            _petEvolutionLevel[i] = "";
            _petEvolutionGold[i] = 0;
        }

        _petEvolutionTotalGold = 0;
        EvolutionPayLB.text = "0";
    }
    
    // 팻 진화 슬롯 비어있는지 확인용
    public ObscuredBool CanPetEvolution()
    {
        // Returns true when either slot holds 0. When both are full it shows a toast and returns
        // false.
        for (ObscuredInt i = 0; i < _petEvolutionIndex.Length; i++)
        {
            if (_petEvolutionIndex[i] == 0)
            {
                return true;
            }
        }
        SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("진화 팻이 다 찼습니다", 1);
        return false;
    }

    // 진화팻 슬롯 세팅
    public void PetEvolutionSetting(ObscuredInt _petID, ObscuredString _petImgName, ObscuredString _petLevel)
    {
        // The main pet goes into slot 0 at no charge. The partner in slot 1 must carry the same
        // pet ID as the main, and is otherwise rolled back with a toast.
        LoadingPanel.SetActive(true);

        for (ObscuredInt i = 0; i < _petEvolutionIndex.Length; i++)
        {
            if (_petEvolutionIndex[i] == 0)
            {
                _petEvolutionIndex[i] = _petID;
                _petEvolutionLevel[i] = _petLevel;

                // 진화 팻 2마리부터 골드 표시
                if (i > 0)
                {
                    // 진화 팻 정보
                    if (_petEvolutionIndex[0] != _petEvolutionIndex[1])
                    {
                        SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("속성이 동일한 팻만 진화가 가능합니다", 1);
                        EvolutionPetCntReturn(_petEvolutionIndex[1]);
                        _petEvolutionGold[1] = 0;
                        _petEvolutionLevel[1] = "";
                        _petEvolutionIndex[1] = 0;
                        LoadingPanel.SetActive(false);
                        return;
                    }

                    // An S main costs 5,000,000 and an SS main costs 15,000,000. Any other rank
                    // costs 0, which EvolutionBtnClick then refuses.
                    switch (_petEvolutionLevel[0])
                    {
                        case "S":
                            _petEvolutionGold[i] = 5000000;
                            break;
                        case "SS":
                            _petEvolutionGold[i] = 15000000;
                            break;
                        default:
                            break;
                    }

                    // 진화 후 배팅 금액이 보유 골드보다 큰경우
                    if (char_gold - _petEvolutionGold[i] < 0)
                    {
                        //합성-합성팻 카운트되돌리기
                        EvolutionPetCntReturn(_petEvolutionIndex[i]);
                        // When the balance is too low, the partner slot is rolled back and its
                        // unit count restored, leaving the total unchanged.
                        _petEvolutionGold[i] = 0;
                        _petEvolutionLevel[i] = "";
                        _petEvolutionIndex[i] = 0;
                        MessageLB.text = "팻 진화 골드가 부족합니다";
                        MessageBoxPanel.SetActive(true);
                        LoadingPanel.SetActive(false);
                        return;
                    }

                    // The charge is taken off the local balance now. The server receives it with
                    // the evolution request.
                    char_gold -= _petEvolutionGold[i];
                    _petEvolutionTotalGold += _petEvolutionGold[i];
                    GoldLB.text = string.Format("{0:###,0}", char_gold);
                    EvolutionPayLB.text = string.Format("{0:###,0}", _petEvolutionTotalGold);
                }

                // 진화팻 이미지 표시
                EvolutionPetImg[i].spriteName = _petImgName;

                // Stops after filling one slot.
                break;
            }
        }
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// Clicking a slot image, matched by name, removes it. The main slot can only be removed once
    /// the partner slot is empty, and removing the partner refunds its charge.
    /// </summary>
    public void EvolutionPetClick(GameObject PetImg)
    {
        switch (PetImg.name)
        {
            case "Pet_01_Img":  // 메인팻 정보 초기화

                // 메인팻 슬롯 제거를 우선 배팅팻 제거 이후에 가능하게
                for (ObscuredInt i = 1; i < _petEvolutionIndex.Length; i++)
                {
                    if (_petEvolutionIndex[i] != 0)
                    {
                        MessageLB.text = "메인팻 제거는 진화팻 제거 후에 가능합니다";
                        MessageBoxPanel.SetActive(true);
                        return;
                    }
                }

                //합성-합성팻 카운트되돌리기
                EvolutionPetCntReturn(_petEvolutionIndex[0]);

                EvolutionPetImg[0].spriteName = string.Empty;
                _petEvolutionIndex[0] = 0;
                _petEvolutionLevel[0] = "";
                break;
            case "Pet_02_Img":  // 진화팻 정보 초기화
                EvolutionPetCntReturn(_petEvolutionIndex[1]);

                EvolutionPetImg[1].spriteName = string.Empty;
                char_gold += _petEvolutionGold[1];
                GoldLB.text = string.Format("{0:###,0}", char_gold);
                _petEvolutionTotalGold -= _petEvolutionGold[1];
                EvolutionPayLB.text = string.Format("{0:###,0}", _petEvolutionTotalGold);
                _petEvolutionIndex[1] = 0;
                _petEvolutionLevel[1] = "";
                _petEvolutionGold[1] = 0;
                break;
        }
    }

    // 진화 개수 되돌리기
    public void EvolutionPetCntReturn(ObscuredInt _petID)
    {
        // Passes the ID to PetCountEdit on every tagged unit, the same way as CombinPetCntReturn.
        GameObject[] _objTag = GameObject.FindGameObjectsWithTag("PetUnit");

        // 임시아이템 갱신
        for (ObscuredInt i = 0; i < _objTag.Length; i++)
        {
            _objTag[i].GetComponent<NewPetUnit>().PetCountEdit(_petID);
        }
    }

    // 진화 버튼
    public void EvolutionBtnClick()
    {
        // Requires a non-zero total, which only happens with an S or SS main and a matching
        // partner that was charged.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        if (_petEvolutionTotalGold == 0)
        {
            MessageLB.text = "팻을 선택해주세요";
            MessageBoxPanel.SetActive(true);
            return;
        }

        PetProcessTitleLB.text = "팻 진화 중...";
        // Blocks input until PetEvolutionResult finishes on any path.
        PetCombinDontTouch.SetActive(true);
        StartCoroutine(PetEvolutionProcess());
    }

    /// <summary>
    /// Plays the slot effects, waits 0.9 seconds, and starts the scale and rotation tweens on both
    /// images. After one second it plays the rise effect, and after another it plays the completion
    /// effect before requesting the next rank up.
    /// </summary>
    IEnumerator PetEvolutionProcess()
    {
        // 팻 진화 애니메이션
        _effManager.EffectSelect(3, PetPersonEffectPosition[4]);
        _effManager.EffectSelect(3, PetPersonEffectPosition[5]);

        yield return new WaitForSeconds(0.9f);

        // The tweens leave the images scaled, so Click_EvolutionResultClose sets both scales back
        // to one.
        for (ObscuredInt i = 0; i < EvolutionPetImg.Length; i++)
        {
            EvolutionPetImg[i].GetComponent<TweenScale>().enabled = true;
            EvolutionPetImg[i].GetComponent<TweenScale>().ResetToBeginning();

            EvolutionPetImg[i].GetComponent<TweenRotation>().enabled = true;
            EvolutionPetImg[i].GetComponent<TweenRotation>().ResetToBeginning();
        }

        yield return new WaitForSeconds(1);

        // 팻 진화 상승 이펙트
        _effManager.EffectSelect(0, PetEffectPosition);

        yield return new WaitForSeconds(1);

        // 팻 진화 완료 이펙트
        _effManager.EffectSelect(1, PetEffectPosition);

        // S becomes SS and SS becomes SSS. Other main ranks never get here because their zero cost
        // is refused earlier.
        switch (_petEvolutionLevel[0])
        {
            case "S":
                StartCoroutine(PetEvolutionResult("SS"));
                break;
            case "SS":
                StartCoroutine(PetEvolutionResult("SSS"));
                break;
        }
    }

    /// <summary>
    /// Posts the target rank, the total gold and both slot IDs, then shows the pet, rank and
    /// attribute names the server returns.
    /// </summary>
    IEnumerator PetEvolutionResult(ObscuredString _tempPetLevel)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("pet_level", _tempPetLevel);
        _form.AddField("gold", _petEvolutionTotalGold);
        _form.AddField("pet_id1", _petEvolutionIndex[0]);
        _form.AddField("pet_id2", _petEvolutionIndex[1]);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_EvolutionPetResult_UDS.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            int _count = _UserInfo.Count;
            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];
                ObscuredString pet_name = _User["pet_name"].ToString();
                ObscuredString pet_imgname = _User["pet_filename"].ToString();
                ObscuredString pet_level = _User["pet_level"].ToString();
                ObscuredString pet_func_name1 = _User["pet_func_name1"].ToString();
                ObscuredString pet_func_name2 = _User["pet_func_name2"].ToString();
                ObscuredString pet_func_name3 = _User["pet_func_name3"].ToString();

                // 진화결과
                PeltaTixSound.instance.ESE_COMM_MISSION_CLEAR.Play();

                EvResultPetLevelLB.text = string.Format("{0}", pet_level);
                EvResultPetImg.spriteName = string.Format("{0}_Img", pet_imgname);
                EvResultPetNameLB.text = pet_name + "(진화)";

                EvResultPetAttr1LB.text = string.Format("{0}", pet_func_name1);
                EvResultPetAttr2LB.text = string.Format("{0}", pet_func_name2);

                // The third attribute appears only for an SSS result and is hidden for SS. Any
                // other rank leaves its previous visibility.
                if (pet_level.Equals("SSS"))
                {
                    EvResultPetAttr3LB.gameObject.SetActive(true);
                    EvResultPetAttr3LB.text = string.Format("{0}", pet_func_name3);
                }
                else if (pet_level.Equals("SS"))
                {
                    EvResultPetAttr3LB.gameObject.SetActive(false);
                }

                PetCombinDontTouch.SetActive(false);
                EvolutionResult_Panel.SetActive(true);
            }
            else
            {
                // On failure paths the effects are cleared here. On success they stay until the
                // result panel is closed.
                _effManager.AllEffectDestory();
                Debug.Log("[GMNewPet] PetEvolutionResult() : 정보 없음");
                PetCombinDontTouch.SetActive(false);
            }
        }
        else
        {
            _effManager.AllEffectDestory();
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            PetCombinDontTouch.SetActive(false);
        }
    }

    // 진화 실행 후 결과창 닫기
    public void Click_EvolutionResultClose()
    {
        // Closes the evolution result. EvolutionInit zeroes the total without refunding, so the
        // gold stays spent, and the current rank is then reloaded for fresh counts.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        // 진화 초기화
        EvolutionInit();

        TabClick_System(_beforeTabName);
        _effManager.AllEffectDestory();

        // Undoes the scale left by the evolution tweens so the next pair is drawn at normal size.
        EvolutionPetImg[0].transform.localScale = Vector3.one;
        EvolutionPetImg[1].transform.localScale = Vector3.one;

        EvolutionResult_Panel.SetActive(false);
    }

    // -------------------------- 진화 끝 --------------------------
    // 메인으로 가기
    public void Click_MainGo()
    {
        // Shows the loading panel while the home scene loads asynchronously.
        LoadingPanel.SetActive(true);
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("01_NewHomeScene");
    }

	// 캐릭터 정보 표시창 오른쪽 상단 플러스 버튼
	public void TopPlusBtnClick(GameObject PlusBtn)
	{
		// PlusBG_01, 03 and 04 set a store kind and record this scene as the store's return scene
		// before opening the store. PlusBG_02 opens the friend scene without recording a return
		// scene.
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		switch(PlusBtn.name)
		{
			case "PlusBG_01":	// 골드충전
				GMNewStore._psiStoreKind = 5;
                GMNewStore._pssStoreBeforeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("40_NewStore");
				break;
			case "PlusBG_02":	// 에프포인트충전
				UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("50_NewFriend");
				break;
			case "PlusBG_03":	// 행동력충전
				GMNewStore._psiStoreKind = 6;
                GMNewStore._pssStoreBeforeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("40_NewStore");
				break;
			case "PlusBG_04":
				GMNewStore._psiStoreKind = 7;
                GMNewStore._pssStoreBeforeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("40_NewStore");
				break;
		}
	}
	
	/// <summary>
	/// Records this scene's name in the inventory screen's static field before loading it, so that
	/// screen can return here.
	/// </summary>
	public void GotoInventory()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);
        GMNewInventory._pssInventoryBeforeSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("10_NewInventory");
	}
	
	/// <summary>
	/// Same pattern as GotoInventory, using the book screen's static return field.
	/// </summary>
	public void GotoBook()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);

        GMNewBook._pssBookBeforeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("20_NewBook");
    }

	/// <summary>
	/// Same pattern, using the setting screen's static return field.
	/// </summary>
	public void GotoSetting()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);

        GMNewSetting._pssBeforeSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("80_NewSetting");
    }

    // 하단 뒤로가기 버튼
    public void ClickBackBtn()
    {
        // Shared by the on-screen back button and the Escape key handled in Update.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        // A null or empty return scene falls back to the home scene.
        if (_pssPetBeforeScene == string.Empty || _pssPetBeforeScene == null)
        {
            _pssPetBeforeScene = "01_NewHomeScene";
        }
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_pssPetBeforeScene);
    }

    /// <summary>
    /// Closes the generic message box used for network errors and slot refusals.
    /// </summary>
    public void MessageBoxClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        MessageBoxPanel.SetActive(false);
    }

    //통신 끊김
    public void ConnectionKillMessageClose()
    {
        // Only reached from the duplicate-login box opened by LoginCheck. It disconnects from
        // Google Play and quits, and Application.Quit has no effect in the editor.
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        ConnectionKillMessageBoxObj.SetActive(false);
        SA_Singleton<GooglePlayConnection>.Instance.Disconnect();
        Application.Quit();
    }

}
