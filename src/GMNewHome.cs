/*
 * Drives the home screen after login by chaining server calls, each a coroutine that posts a form
 * with the stored Google ID and reads the first element of the "UserInfo" array in the LitJson
 * reply. The order is fixed: the duplicate-login check, then the user's stats, then the
 * notification badges, then attendance, then character and weapon selection, and last the pet
 * lookup. Every failure shows the shared message box, hides LoadingPanel and ends the chain there.
 * Along the way it runs a once-per-second stamina countdown while stamina is below 20, handles the
 * first pet draw for new players and rewarded ads with daily caps, and loads other scenes from
 * button callbacks. Static fields carry the selected character, weapon, pet and device IDs between
 * scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using LitJson;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class GMNewHome : MonoBehaviour 
{
    /// <summary>
    /// Kinds 1 to 3 are used as switch labels, sent to the server as char_id, and mapped to GameBG
    /// slots 0 to 2 and to GamePlayer blocks.
    /// </summary>
    public static class PlayerKind { public const int CA = 1, CM = 2, CK = 3; } // 궁수, 법사, 기사
    /// <summary>
    /// Stays 0 until MyInfo copies char_id into it. PlayerKindSelect(null) reads it, and 0 matches
    /// no case, so no background would be shown.
    /// </summary>
    public static ObscuredInt _selectedPlayerKind = 0;  // 선택된 캐릭터 종류
    /// <summary>
    /// One-based weapon id. SelectedWeaponFind turns it into a GamePlayer index by adding a
    /// per-kind offset.
    /// </summary>
    public static ObscuredInt _selectedPlayerWeapon = 1; // 캐릭터 기본 무기
    /// <summary>
    /// Sent as the "id" field of every request in this class. It is read here but never assigned
    /// here.
    /// </summary>
    public static ObscuredString _googleID; // Google ID
    /// <summary>
    /// Sent only by LoginCheck, so the server can tell whether another phone holds the session.
    /// </summary>
    public static ObscuredString _phoneID; // 폰 고유 ID
    public GameObject MessageBoxObj; // 메시지 박스 오브젝트
    public UILabel MessageLB; // 메시지 박스 멘트
    public GameObject ConnectionKillMessageBoxObj; // 중복 로그인 메시지 박스 오브젝트
    public UILabel ConnectionKillMessageLB; // 중복 로그인 메시지 박스 멘트
    public GameObject GameExitPanel; // 게임 종료 팝업
    /// <summary>
    /// Laid out in blocks of ten per character kind, as the offsets in SelectedWeaponFind assume:
    /// archers from 0, mages from 10, knights from 20.
    /// </summary>
    public GameObject[] GamePlayer; // 캐릭터 배열
    /// <summary>
    /// Slot 0 is the archer background, 1 the mage and 2 the knight, matching PlayerKind minus one.
    /// </summary>
    public GameObject[] GameBG; // 캐릭터 배경화면 배열
    public GameObject PlayerEffect; // 선택된 캐릭터 이펙트
    public UILabel LvNameLB; // 캐릭터 레벨, 닉네임
    public UILabel ActionLB; // 캐릭터 행동력
    public UILabel GoldLB; // 캐릭터 골드
    public UILabel FPointLB; // 캐릭터 명성
    public UILabel GamLB; // 캐릭터 오닉스
    public UILabel PlayerExpLB; // 캐릭터 레벨업 %, 비율
    public UISprite PlayerExpFG;    // 캐릭터 레벨업 발전바
    public UILabel StoryTitleLB; // 스토리 타이틀     
    public GameObject PostNew; // 신규 우편 유무 
    public GameObject NoticeNew; // 신규 공지 유무
    public GameObject InventoryNew; // 신규 가방 유무
    public GameObject BookNew; // 신규 도감 유무
    public GameObject FriendNew; // 신규 친구 유무
    public GameObject ResultsNew; // 신규 미션 유무
    public GameObject ChargePanel; // 충전 팝업
    public GameObject ChargeBtn; // 충전 버튼
    public UILabel OnicsChargeLB; // 오닉스 라벨
    public UILabel ActionChargeLB; // 행동력 라벨
    /// <summary>
    /// Set by either MyPetInfo or OnePetGiveMe, and read by other scenes through these statics.
    /// </summary>
    public static ObscuredInt _pssPetID; // Pet ID
    /// <summary>
    /// Used both as the resource path under "NewPet/" and as the name of the spawned object in
    /// SelectedPetInfo.
    /// </summary>
    public static ObscuredString _pssPetName; // Pet Name
    /// <summary>
    /// "f" parents the pet under Pet_Fly and "w" under Pet_Walk. Any other value leaves the pet
    /// without either parent.
    /// </summary>
    public static ObscuredString _pssPetMoveKind; // Pet 비행 타입
    public Transform Pet_Fly; // 시작시 pet 생성 위치 f
    public Transform Pet_Walk; // 시작시 pet 생성 위치 w
    private GameObject PetTemp; // Pet 임시 생성
    public GameObject PetMachinePanel; // pet 뽑기 기계 판넬
    public UISprite PetImg; // 뽑은 pet 이미지
    public UILabel PetLevelLB; // 뽑은 pet Level
    public GameObject PetBtn; // pet 버튼
    public GameObject CompleteBtn; // 완료 버튼
    public GameObject PetEffectPosition; // pet 이펙트 위치
    public GameObject PetPersonEffectPosition; // 캐릭터 이펙트 위치
    public UILabel Coments; // 멘트
    public GameObject PetPackageADPanel; // pet 패키지 구매 광고
    public GameObject MainNoticePanel; // 공지 판넬
    public GameObject LoadingPanel; // 로딩 판넬
    public GameObject Loading; // 로딩

    private NewDataManager newDataManager;
    private ObscuredString char_name; // 캐릭터 닉네임
    private ObscuredString char_level; // 캐릭터 레벨
    private ObscuredInt char_gam; // 캐릭터 오닉스
    private ObscuredInt char_gold; // 캐릭터 골드
    private ObscuredInt char_action; // 캐릭터 행동력
    /// <summary>
    /// Added to char_action to form _actionCnt, the stamina total shown and counted down by the
    /// timer.
    /// </summary>
    private ObscuredInt char_action_plus; // 캐릭터 행동력 초과분
    private ObscuredInt char_fpoint; // 캐릭터 명성
    private ObscuredInt char_id; // 캐릭터 ID
    private ObscuredInt weapon_id; // 캐릭터 무기
    private ObscuredInt char_exp; // 캐릭터 현재 경험치
    private ObscuredInt char_nextexp; // 캐릭터 다음 레벨 경험치
    /// <summary>
    /// Loaded from the server and set to 1 locally after an onyx ad. ClickRewardADShow blocks onyx
    /// ads once this is above 0.
    /// </summary>
    private ObscuredInt count_onics_ad_show; // 오닉스 보상 광고 횟수
    /// <summary>
    /// Loaded from the server and incremented locally after each stamina ad. ClickRewardADShow
    /// blocks stamina ads once this reaches 5.
    /// </summary>
    private ObscuredInt count_action_ad_show; // 행동력 보상 광고 횟수
    /// <summary>
    /// Name of the last clicked character image, so clicking the same one again returns early.
    /// </summary>
    private ObscuredString _beforeSelectedPlayerKind; // 유저가 선택했던 캐릭터
    /// <summary>
    /// Current stamina total. The timer adds one per ten-minute cycle and ad rewards add their
    /// amount.
    /// </summary>
    private ObscuredInt _actionCnt;      
    /// <summary>
    /// Server timestamp string, parsed with Convert.ToDateTime on the first timer tick to measure
    /// elapsed time.
    /// </summary>
    private ObscuredString _actionPlusTime;     
    private ObscuredInt _diffTotalSecond;    
    private ObscuredInt _diffMin;               
    private ObscuredInt _diffSec;               
    /// <summary>
    /// True until the first timer tick, which seeds the countdown from the server timestamp instead
    /// of decrementing.
    /// </summary>
    private ObscuredBool _isStart;              
    private TimeSpan _dateDiff;
    private PetEffectManager _effManager; // 펫 이펙트 매니저
    void Awake() // 시작전 호출
    {
        // Cached once because the pet draw and pet display both play effects through it. If no
        // object carries the tag, the GetComponent call is made on null and throws.
        _effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<PetEffectManager>();

        // Hides the charge button whenever today's date is earlier than a fixed cutoff date,
        // parsed from a string with the current culture.
        if (System.DateTime.Today < System.Convert.ToDateTime("2017-01-05 00:00:00")) ChargeBtn.SetActive(false);
    }

    void Start() // 시작시 호출
    {
        // Keeps coroutines and the InvokeRepeating countdown running while the app is unfocused.
        Application.runInBackground = true;
        // Makes the first ActionPlusTimeDisplay tick recompute the remaining time from the server
        // timestamp.
        _isStart = true;

        // 로그인 체크
        StartCoroutine(LoginCheck());
    }

    // 로그인 체크
    IEnumerator LoginCheck()
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);
        // 서버와 연결
        WWWForm _form = new WWWForm();
        // Sends both the account and the phone ID so the server can check which device owns the
        // active session.
        _form.AddField("id", _googleID);
        _form.AddField("phone_id", _phoneID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);

        yield return _www;

        // Any transport error skips parsing and shows the generic [00002] message.
        if (_www.error == null)
        {
            // The reply is expected as {"UserInfo":[{...}]}, and only its first element is read.
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];

            int _resultVal  = Convert.ToInt32(_User["resultVal"].ToString());

            // Any resultVal other than 1 is treated as another device being logged in. Closing
            // that box through ConnectionKillMessageClose quits the app.
            if(_resultVal != 1)
            {
                PeltaTixSound.instance.ESE_COMM_ALERT.Play();

                ConnectionKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다" + "\n" +
                                                "접속을 중단합니다";
                ConnectionKillMessageBoxObj.SetActive(true);
                
                LoadingPanel.SetActive(false);
            }
            else
            {
                // The panel is hidden before MyInfo starts because MyInfo shows it again itself.
                LoadingPanel.SetActive(false);
                // 유저 데이터 가져오기
                StartCoroutine(MyInfo());
            }
        }
        else
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
            
            LoadingPanel.SetActive(false);
        }
    }

    // 유저 데이터 가져오기
    IEnumerator MyInfo()
    {
        LoadingPanel.SetActive(true);
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);

        yield return _www;

        // Both the error and the isDone flag are checked before the body is parsed.
        if (_www.error == null && _www.isDone)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            int _count = _UserInfo.Count;
            
            // An empty UserInfo array only hides the loading panel, so the chain stops without a
            // message.
            if (_count > 0)
            {
                JsonData _User = _UserInfo[0];

                char_name = _User["name"].ToString();                             // 유저 닉네임
                weapon_id = Convert.ToInt32(_User["weapon_id"].ToString());                   // 무기 종류
                char_id = Convert.ToInt32(_User["char_id"].ToString());                       // 캐릭터 종류
                char_gam = Convert.ToInt32(_User["gam"].ToString());                          // 캐릭터 오닉스
                char_gold = Convert.ToInt32(_User["gold"].ToString());                        // 캐릭터 골드
                char_action = Convert.ToInt32(_User["action"].ToString());                    // 캐릭터 행동력
                char_action_plus = Convert.ToInt32(_User["action_plus"].ToString());          // 캐릭터 행동력 초과분
                char_fpoint = Convert.ToInt32(_User["fpoint"].ToString());                    // 캐릭터 명성
                char_level = _User["level_id"].ToString();                        // 캐릭터 레벨
                char_exp = Convert.ToInt32(_User["exp"].ToString());                          // 캐릭터 현재 경험치
                char_nextexp = Convert.ToInt32(_User["next_exp"].ToString());                 // 캐릭터 다음 레벨 경험치
                count_onics_ad_show = Convert.ToInt32(_User["count_onics_ad_show"].ToString());   // 오닉스 보상 광고 횟수
                count_action_ad_show = Convert.ToInt32(_User["count_action_ad_show"].ToString()); // 행동력 보상 광고 횟수
                _actionPlusTime = _User["action_plus_time"].ToString(); // 행동력 충전 시간
                // The sum decides the timer below. For example, action 15 plus action_plus 2 gives
                // 17, which is below 20, so ActionPlusTimeDisplay starts after 1 s and repeats
                // every second. A sum of 20 or more just prints the number with thousands
                // separators.
                _actionCnt = char_action + char_action_plus;                     // 행동력 합

                // 행동력 20 미만이면 타이머 돌아감
                if (_actionCnt < 20) InvokeRepeating("ActionPlusTimeDisplay", 1.0f, 1.0f); // 1초 후 함수 호출, 이후 1초 간격으로 함수 재호출 
                // 행동력 20 이상이면 현재 행동력만 출력
                else ActionLB.text = string.Format("{0:#,##0}", _actionCnt);

                FPointLB.text = string.Format("{0:#,##0}", char_fpoint);           // 닉네임 명성
                GoldLB.text = string.Format("{0:#,##0}", char_gold);               // 닉네임 골드
                GamLB.text = string.Format("{0:#,##0}", char_gam);                 // 닉네임 오닉스
                LvNameLB.text = "Lv " + char_level + ". " + char_name;             // 닉네임, 현재 레벨
                // The percentage is exp divided by next_exp, times 100. For example, 30 / 120
                // gives 25 percent, followed by "(30 / 120)".
                PlayerExpLB.text = string.Format("{0:0.#0}", (((float)char_exp / (float)char_nextexp) * 100)) + "% (" + char_exp + " / " + char_nextexp + ")"; // 현재 경험치 및 (레벨업 %)
                // Uses the same 0-to-1 ratio as the label, so 30 / 120 fills a quarter of the bar.
                PlayerExpFG.GetComponent<UISprite>().fillAmount = ((float)char_exp / (float)char_nextexp);        // 레벨업 발전바

                // Copied into the statics so that PlayerKindSelect(null) and later scenes know the
                // stored character and weapon.
                _selectedPlayerKind = char_id;
                _selectedPlayerWeapon = weapon_id;

                PeltaTixSound._isMainLoadingHome = true; // 로딩시 배경음이 홈에서 나올수 있게 도와주는 임시 변수

                // 레벨 1이고, 경험치가 0일때 펫 체크
                if (char_level == "1" && char_exp == 0)
                {
                    // Level "1" (compared as a string) with 0 exp counts as a brand-new player.
                    // The alarm, attendance and character steps are skipped and it goes straight
                    // to the pet lookup, which leads to the pet draw or the guide.
                    StartCoroutine(MyPetInfo());
                }
                // 알림 시스템 체크
                else
                {
                    LoadingPanel.SetActive(false);
                    // A returning player continues the chain with the badge check.
                    StartCoroutine(AlramCheck());
                }
            }
            else
                LoadingPanel.SetActive(false);
        }
        else
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    // 알림 시스템 체크
    IEnumerator AlramCheck()
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAlarmCheck_S.asp", _form);

        yield return _www;

        if (_www.error == null && _www.isDone)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];
            
            // These counts only switch badges on. Nothing in this class switches them off.
            ObscuredInt _postCnt = Convert.ToInt32(_User["post_cnt"].ToString()); // 우편 수
            ObscuredInt _evnetCnt = Convert.ToInt32(_User["event_cnt"].ToString()); // 이벤트 수
            ObscuredInt _missionCnt = Convert.ToInt32(_User["mission_cnt"].ToString()); // 미션 수

            // 우편
            if (_postCnt > 0)
                PostNew.SetActive(true);
            // 이벤트
            if (_evnetCnt > 0)
                NoticeNew.SetActive(true);
            // 미션
            if (_missionCnt > 0)
                ResultsNew.SetActive(true);

            // Attendance is checked only after the badges, so this request always follows a
            // successful alarm reply.
            LoadingPanel.SetActive(false);

            // 하루 출석 체크
            StartCoroutine(UserAttendCheck());
        }
        else
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    // 출석 체크 - 유저 메인 정보 가져온후 가져옴
    IEnumerator UserAttendCheck()
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAttendCheck_S.asp", _form);

        yield return _www;

        if (_www.error == null && _www.isDone)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];

            int _attendCheck = Convert.ToInt32(_User["attend_check"].ToString());

            // An attend_check of 0 means today's attendance is not yet recorded. It records this
            // scene's name so the attendance scene can come back, then loads that scene instead of
            // continuing.
            if (_attendCheck == 0)
            {
                GMNewAttend._pssAttendBeforeSceneName = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("85_NewAttend");
            }
            else
            {
                LoadingPanel.SetActive(false);
                // Passing null restores the character kind loaded by MyInfo instead of acting as a
                // player click.
                PlayerKindSelect(null);
            }
        }
        else
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    // 행동력 충전 시간까지 남은시간 Display
    void ActionPlusTimeDisplay()
    {
        if(_isStart == true)
        {
            _isStart = false;
            // Only the Minutes and Seconds components of the elapsed time are used. Stamina
            // refills on a 600-second cycle.
            _dateDiff = DateTime.Now - Convert.ToDateTime(_actionPlusTime);
            // For example, 3 min 20 s elapsed gives 600 - 200 = 400 seconds left, shown as 6:40.
            _diffTotalSecond = 600 - ((_dateDiff.Minutes * 60) + _dateDiff.Seconds);
            // A remaining time of zero or less restarts the display at 9:59 instead of showing a
            // negative value.
            if (_diffTotalSecond <= 0)
            {
                _diffMin = 9;
                _diffSec = 59;
            }
            else
            {
                _diffMin = _diffTotalSecond / 60;
                _diffSec = _diffTotalSecond % 60;
            }
        }
        else
        {
            // Later ticks count down by hand. When seconds are 0 they are set to 60 and a minute
            // is borrowed, so the decrement below lands on 59.
            if (_diffSec == 0)
            {
                _diffSec = 60;

                // At 0:00 a full cycle has passed. Minutes reset to 10 and become 9 after the
                // decrement, so the next display is 9:59 with one more stamina point.
                if(_diffMin == 0)
                {
                    _diffMin = 10;
                    ++_actionCnt;

                    // Reaching exactly 20 stops the repeating call, saves the point and shows the
                    // plain count without a timer.
                    if(_actionCnt == 20)
                    {
                        CancelInvoke("ActionPlusTimeDisplay");
                        StartCoroutine(ActionDBSave());
                        ActionLB.text = string.Format("{0}", _actionCnt);
                        return;
                    }

                    // Every gained point below 20 is also reported to the server, one request per
                    // point.
                    StartCoroutine(ActionDBSave());
                }

                _diffMin--;
            }

            _diffSec--;
        }

        // For example, a count of 17 with 6 minutes and 40 seconds displays "17 [06:40]", because
        // "0#" pads to two digits.
        ActionLB.text = string.Format("{0} [{1:0#}:{2:0#}]", _actionCnt, _diffMin, _diffSec);
    }

    // 행동력 추가분 DB 저장
    IEnumerator ActionDBSave()
    {
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);

        // Only the id is sent, so the server decides how much stamina to add. A successful reply
        // is not read.
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserActionUp_U.asp", _form);

        yield return _www;

        if (_www.error == null)
        {

        }
        else
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// On Android the back button arrives as Escape. It only opens the exit popup, and its Yes and
    /// No buttons decide what happens next.
    /// </summary>
    void Update()
    {
        // 안드로이드 폰에서의 뒤로가기 버튼 누를 시 (exit, hide)
        if (Input.GetKeyDown(KeyCode.Escape)) GameExitPanel.SetActive(true);
        
    }

    // 캐릭터 선택 함수
    public void PlayerKindSelect(GameObject _selectImg = null)
    {
        // 캐릭터 이미지를 이미 선택되어져 있고, 동일한 캐릭터를 선택했을때 리턴
        if (_selectImg != null && _beforeSelectedPlayerKind == _selectImg.name) return;

        // Reached on a first click, a different character, or the null restore path.
        LoadingPanel.SetActive(true);

        // 캐릭터 비활성화
        int _playerCnt = GamePlayer.Length;
        // Every character model and background is hidden, and the spawned "Player"-tagged object
        // is destroyed, so only the new choice is shown afterwards.
        for (int i = 0; i <= _playerCnt - 1; i++) GamePlayer[i].SetActive(false);
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        for (int a = 0; a <= GameBG.Length - 1; a++) GameBG[a].SetActive(false);

        // 배경과 캐릭터 활성화
        if (_selectImg != null)
        {
            // Choices are matched by the clicked object's name. An unknown name leaves the kind
            // unchanged but is still recorded below.
            switch (_selectImg.name)
            {
                case "Player01":
                    PeltaTixSound.instance.ESE_CA_CLICK.Play();

                    _selectedPlayerKind = PlayerKind.CA;
                    GameBG[0].SetActive(true);
                    StoryTitleLB.text = "궁수 스토리";

                    break;

                case "Player02":
                    PeltaTixSound.instance.ESE_CM_CLICK.Play();

                    _selectedPlayerKind = PlayerKind.CM;
                    GameBG[1].SetActive(true);
                    StoryTitleLB.text = "법사 스토리";

                    break;

                case "Player03":
                    PeltaTixSound.instance.ESE_CK_CLICK.Play();

                    _selectedPlayerKind = PlayerKind.CK;
                    GameBG[2].SetActive(true);
                    StoryTitleLB.text = "기사 스토리";

                    break;
            }

            // Recorded so that a repeat click on the same image returns at the top of this method.
            _beforeSelectedPlayerKind = _selectImg.name;
        }
        else
        {
            // The null path plays no sound and uses the kind already stored, normally the one set
            // by MyInfo.
            switch (_selectedPlayerKind)
            {
                case PlayerKind.CA:
                    GameBG[0].SetActive(true);
                    StoryTitleLB.text = "궁수 스토리";
                    break;

                case PlayerKind.CM:
                    GameBG[1].SetActive(true);
                    StoryTitleLB.text = "법사 스토리";
                    break;

                case PlayerKind.CK:
                    GameBG[2].SetActive(true);
                    StoryTitleLB.text = "기사 스토리";
                    break;
            }
        }

        PeltaTixSound._isMainLoadingHome = true; // 로딩시 배경음이 홈에서 나올수 있게 도와주는 임시 변수
        // The loading panel is hidden here, but SelectCharWeaponUpdate shows it again at once
        // while it saves the choice.
        LoadingPanel.SetActive(false);

        // 캐릭터 무기 종류 체크 및 선택된 캐릭터 생성
        StartCoroutine(SelectCharWeaponUpdate(_selectedPlayerKind));
    }

    // 유저 캐릭터 종류 저장후 선택된 캐릭터 무기 종류 가져오기
    IEnumerator SelectCharWeaponUpdate(ObscuredInt _charID)
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);
        // Saves the chosen character kind on the server before the weapon lookup, which is made
        // for the same char_id.
        _form.AddField("char_id", _charID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserCharWeaponUpdate_U.asp", _form);

        yield return _www;

        // A successful reply is not parsed. Only the transport error decides whether to continue.
        if (_www.error == null)
        {
            LoadingPanel.SetActive(false);
            // 캐릭터 무기 종류 체크 및 선택된 캐릭터 생성
            StartCoroutine(SelectedWeaponFind(_charID));
        }
        else
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                                "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    // 캐릭터 무기 종류 가져오기 - SelectCharWeaponUpdate() 에서 사용중
    IEnumerator SelectedWeaponFind(ObscuredInt _charID)
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);
        _form.AddField("char_id", _charID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserCharWeaponInfo_S.asp", _form);

        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            int _count = _UserInfo.Count;
            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];

                // Converts the weapon id to a model index. For example, weapon 1 gives index 0 for
                // an archer, 10 for a mage and 20 for a knight. A kind of 0 enables no model.
                _selectedPlayerWeapon = Convert.ToInt32(_User["weapon_id"].ToString()); // 무기 종류
                switch (_selectedPlayerKind)
                {
                    case PlayerKind.CA: GamePlayer[_selectedPlayerWeapon - 1].SetActive(true); break;
                    case PlayerKind.CM: GamePlayer[9 + _selectedPlayerWeapon].SetActive(true); break;
                    case PlayerKind.CK: GamePlayer[19 + _selectedPlayerWeapon].SetActive(true); break;
                }

                LoadingPanel.SetActive(false);
                // Every successful character selection also reloads the pet, so the pet is
                // respawned after each change.
                StartCoroutine(MyPetInfo());
            }
            else
            {
                PeltaTixSound.instance.ESE_COMM_ALERT.Play();

                Debug.Log("오류: 선택된 캐릭터의 무기 종류가 없습니다");

                // An empty weapon list stops the chain with its own [10000] message instead of the
                // network one.
                MessageLB.text = "[10000] 선택된 캐릭터의 무기 종류가 없습니다";
                MessageBoxObj.SetActive(true);
                
                LoadingPanel.SetActive(false);
            }
        }
        else
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            Debug.Log("오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);

            LoadingPanel.SetActive(false);
        }
    }

    // 선택된 펫 삭제
    void SelectedPetDelete()
    {
        // Every object tagged "Pet" is destroyed, so respawning never leaves two pets in the
        // scene.
        GameObject[] _pet = GameObject.FindGameObjectsWithTag("Pet");

        for (int i = 0; i < _pet.Length; i++)
            if (_pet.Length > 0) Destroy(_pet[i]);
    }

    // 유저 펫 정보 가져오기 - 첫 시작시
    IEnumerator MyPetInfo()
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_SelectedMyPetInfo_S.asp", _form);

        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            int _count = _UserInfo.Count;
            // A stored pet is spawned at once. With no pet, the draw machine opens and the next
            // step waits for the player's click.
            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];
                _pssPetID = Convert.ToInt32(_User["pet_id"].ToString());
                _pssPetName = _User["pet_imgname"].ToString();
                _pssPetMoveKind = _User["pet_move_kind"].ToString();
                LoadingPanel.SetActive(false);

                // 선택된 펫 생성
                SelectedPetInfo();
            }
            else
            {
                // 펫 뽑기 - 중간에 앱 종료 할수도 있으니...
                PetMachinePanel.SetActive(true);

                // 캐릭터 이펙트 생성
                _effManager.EffectSelect(2, PetPersonEffectPosition);

                // 로딩 비활성화
                LoadingPanel.SetActive(false);
            }
        }
        else
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            Debug.Log("요류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);

            LoadingPanel.SetActive(false);
        }
    }

    // 펫 뽑기 버튼
    public void Click_PetMachineBtn()
    {
        // Plays machine effect 0 at PetEffectPosition, then OnePetGiveMe waits one second for it
        // before asking the server.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // 기계 이펙트 생성
        _effManager.EffectSelect(0, PetEffectPosition);

        // 랜덤 펫 가져오기
        StartCoroutine(OnePetGiveMe());
    }

    // 랜덤 펫 가져오기
    IEnumerator OnePetGiveMe()
    {
        // 로딩 활성화
        Loading.SetActive(false);
        // The Loading object is hidden while the panel is up and shown again on every exit path of
        // this coroutine.
        LoadingPanel.SetActive(true);

        // 기계 이펙트 후
        yield return new WaitForSeconds(1.0f);

        // 펫 뽑기 확률 -  A / B / C 1%, 5%, 94%
        ObscuredInt _petProbNum = 0;
        // The integer overload of Random.Range excludes its maximum, so values run from 1 to 100.
        // A 1 gives grade A (1%), 2 to 6 give B (5%) and 7 to 100 give C (94%). For example, a
        // roll of 4 gives B.
        _petProbNum = UnityEngine.Random.Range(1, 101); // 최대 값 제외
        ObscuredString _tempPetLevel;
        if (_petProbNum <= 1) _tempPetLevel = "A";
        else if (_petProbNum <= 6) _tempPetLevel = "B";
        else _tempPetLevel = "C";

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);
        // Only the grade is chosen here. The server picks the actual pet and returns it.
        _form.AddField("pet_level", _tempPetLevel);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_OnePetSelect_S.asp", _form);

        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;
            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];
                ObscuredString pet_imgname = _User["pet_imgname"].ToString();
                ObscuredString pet_level = _User["pet_level"].ToString();
                ObscuredInt pet_id = Convert.ToInt32(_User["pet_id"].ToString());
                ObscuredString pet_move_kind = _User["pet_move_kind"].ToString();

                // Stored in the statics so the pet is known to later scenes.
                _pssPetID = pet_id;
                _pssPetMoveKind = pet_move_kind;
                _pssPetName = pet_imgname;

                // The sprite name is the image name plus "_Img".
                PetImg.spriteName = string.Format("{0}_Img", pet_imgname);
                PetImg.gameObject.SetActive(true);
                PetLevelLB.text = pet_level;
                // Swaps the draw button for the complete button, so a second draw cannot start
                // from this panel.
                PetBtn.SetActive(false);
                CompleteBtn.SetActive(true);
                Coments.text = "팻 정보는 가방이나 도감에서 확인 가능합니다";

                // 이펙트 생성
                _effManager.EffectSelect(1, PetEffectPosition);

                LoadingPanel.SetActive(false);
                Loading.SetActive(true);
            }
            else
            {
                Debug.Log("[GMNewHome] OnePetGiveMe() : 정보 없음");
                LoadingPanel.SetActive(false);
                Loading.SetActive(true);
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);

            LoadingPanel.SetActive(false);
            Loading.SetActive(true);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
        }
    }

    // Pet 뽑기 완료 버튼
    public void Click_PetCompleteBtn()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        LoadingPanel.SetActive(true);

        PeltaTixSound.instance.ESE_COMM_OPEN.Play();

        // Marks the guide as the first-time run. GotoGuide sets this to false for a replay.
        GMNewGameGuide._psbPlayFirst = true;

        SceneManager.LoadSceneAsync("04_NewGameGuide");
    }

    // 선택된 펫 생성 - MyPetInfo() 에서 실행 중
    void SelectedPetInfo()
    {
        // 선택된 펫 삭제
        SelectedPetDelete();

        // 펫 생성
        PetTemp = Instantiate(Resources.Load("NewPet/" + _pssPetName, typeof(GameObject))) as GameObject;
        // The object is renamed to the pet image name.
        PetTemp.name = _pssPetName;

        // 펫 생성 위치 선정
        switch (_pssPetMoveKind)
        {
            // Parenting decides whether the pet sits at the flying or the walking anchor.
            case "f": PetTemp.transform.parent = Pet_Fly; break;
            case "w": PetTemp.transform.parent = Pet_Walk; break;
        }

        // The zero local position puts the pet on its anchor. After this, a brand-new player goes
        // straight to the guide through Click_PetCompleteBtn, and anyone else gets the package ad
        // check.
        PetTemp.transform.localPosition = Vector3.zero;

        // 레벨이 1이고, 경험치가 0이면
        if (char_level == "1" && char_exp == 0)
        {
            // 펫 완료 버튼 누르고 게임 가이드 움직임
            Click_PetCompleteBtn();
        }
        else
        {
            // 펫 패키지 광고 체크
            StartCoroutine(PetPackageCheckAndDisplay());
        }
    }

    // 펫 광고 판넬 띄우기
    IEnumerator PetPackageCheckAndDisplay()
    {
        LoadingPanel.SetActive(true);

        // A one-second wait before the package check.
        yield return new WaitForSeconds(1.0f);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPackageAD_SI.asp", _form);

        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;
            if (_count > 0)
            {
                JsonData _User = _UserInfo[0];
                // A package_today_count of 0 opens the discount ad panel. Any other value leaves
                // the home screen as it is.
                if (Convert.ToInt32(_User["package_today_count"].ToString()) == 0)
                {
                    // 패키지 50% 할인 광고
                    PetPackageADPanel.SetActive(true);
                }

                LoadingPanel.SetActive(false);
            }
            else
            {
                Debug.Log("[GMNewHome] PetPackageCheckAndDisplay() : 정보 없음");
                LoadingPanel.SetActive(false);
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);

            LoadingPanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
        }
    }

    // 펫 광고 판넬 닫기 버튼
    public void PackageADClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        PetPackageADPanel.SetActive(false);
    }

    // 펫 광고 - 상점으로 이동
    public void PackageStoreGo()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        // Records the home scene so the store can return to it.
        GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("40_NewStore");
    }

    // 캐릭터 상단 + 버튼 눌렀을 시
    public void TopPlusBtnClick(GameObject PlusBtn)  
    {            
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Onyx, gold and stamina buttons open the store with kinds 5, 6 and 7. The fame button
        // opens the friend scene without recording a return scene. Other names do nothing after
        // the sound.
        switch (PlusBtn.name)
        {
            // 오닉스 + 버튼
            case "PlusBG_01":

                GMNewStore._psiStoreKind = 5;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");

                break;

            // 명성 + 버튼
            case "PlusBG_02":

                SceneManager.LoadSceneAsync("50_NewFriend");

                break;

            // 골드 + 버튼
            case "PlusBG_03":

                GMNewStore._psiStoreKind = 6;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");

                break;

            // 행동력 + 버튼
            case "PlusBG_04":

                GMNewStore._psiStoreKind = 7;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");

                break;
        }
    }

    // Story 버튼
    public void GotoStoryStageSelect()
    {
        // Scene buttons share one pattern: click sound, LoadingPanel shown until the async load
        // replaces the scene, and, for some targets, the current scene name stored in that scene's
        // static.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        SceneManager.LoadSceneAsync("100_StoryStageSelect");
    }

    // Stage 버튼
    public void GotoStageMainMap()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        SceneManager.LoadSceneAsync("200_StageMainMap");
    }

    // Daily 버튼
    public void GotoDailySelect()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        SceneManager.LoadSceneAsync("300_DailySelect");
    }

    // Inventory 버튼
    public void GotoInventory()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        // The inventory, book, post, store, notice, setting and honor scenes get this scene's name
        // to return to. Story, stage, daily, friend, results, pet, rank and battle scenes get
        // none.
        GMNewInventory._pssInventoryBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("10_NewInventory");
    }

    // Book 버튼
    public void GotoBook()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        GMNewBook._pssBookBeforeScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("20_NewBook");
    }

    // Post 버튼
    public void GotoPost()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        GMNewPost._pssPostBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("30_NewPost");
    }

    // Store 버튼
    public void GotoStore()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("40_NewStore");
    }

    // Friend 버튼
    public void GotoFriend()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        SceneManager.LoadSceneAsync("50_NewFriend");
    }

    // Results 버튼
    public void GotoResults()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        SceneManager.LoadSceneAsync("60_NewResults");
    }

    // Pet 버튼
    public void GotoPet()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        SceneManager.LoadSceneAsync("95_NewPet");
    }

    // News 버튼
    public void GotoNews()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        GMNewNotice._pssNoticeBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("01_NewNoticeScene");
        
    }

    // Setting 버튼
    public void GotoSetting()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("80_NewSetting");
    }

    // Honor 버튼
    public void GotoHonor()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        GMNewHonor._pssHonorBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("90_NewHonor");
    }

    // UnLimit 버튼
    public void GotoUnLimit()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        SceneManager.LoadSceneAsync("401_UnLimitStageRank");
    }

    public void GotoGuide()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);

        // False tells the guide scene that this is a replay, not the first-run flow started after
        // the pet draw.
        GMNewGameGuide._psbPlayFirst = false;

        SceneManager.LoadSceneAsync("04_NewGameGuide");
    }

    public void ClickGameHelp()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Shows the in-scene help panel. ClickGameHelpClose hides it again.
        MainNoticePanel.SetActive(true);
    }

    public void ClickGameHelpClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        MainNoticePanel.SetActive(false);
    }

    public void GotoResearch()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Opens an external survey page in the system browser.
        Application.OpenURL("http://survey.example/research");
    }

    // 충전 버튼
    public void ClickChargeBtn()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Shows the daily use of each ad against its cap: onyx 1, stamina 5.
        OnicsChargeLB.text = string.Format("오닉스(2개) 충전 ({0}/1)", count_onics_ad_show);
        ActionChargeLB.text = string.Format("행동력(2개) 충전 ({0}/5)", count_action_ad_show);
        ChargePanel.SetActive(true);
    }


    public void GotoBattleRank()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        LoadingPanel.SetActive(true);

        // Battle mode 0 is set before the rank scene loads.
        GMNewBattleRank._psiBattleMode = 0;
        SceneManager.LoadSceneAsync("500_BattleRank");
    }

    public void ConnectionKillMessageClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        ConnectionKillMessageBoxObj.SetActive(false);

        // Closing the duplicate-login box always exits the app through the same path as the exit
        // popup's Yes button.
        ClickGameExitYesBtn();
    }

    public void ClickGameExitNoBtn()
    {
        PeltaTixSound.instance.ESE_COMM_BTN_NO.Play();

        GameExitPanel.SetActive(false);
    }

    public void ClickGameExitYesBtn()
    {
        PeltaTixSound.instance.ESE_COMM_BTN_YES.Play();

        LoadingPanel.SetActive(true);

        // Disconnects from Google Play before quitting.
        SA_Singleton<GooglePlayConnection>.Instance.Disconnect();

        Application.Quit();
    }

    public void ClickGameReviewBtn()
    {
        LoadingPanel.SetActive(false);

        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // On Android the store app link is used, and on other platforms the web store page.
        if (Application.platform == RuntimePlatform.Android)
            Application.OpenURL("market://details?id=com.ELDAVEX.WFAN");
        else
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.ELDAVEX.WFAN");
    }

    public void ClickCafeBtn()
    {
        LoadingPanel.SetActive(false);

        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        Application.OpenURL("http://community.example/game");
    }

    public void ClickMessageBoxClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        MessageBoxObj.SetActive(false);
    }

    public void ClickADShowMessageBoxClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        ChargePanel.SetActive(false);
    }
    
    public void ClickRewardADShow(GameObject _ChargeBtn)
    {
        LoadingPanel.SetActive(true);

        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // Onyx is limited to one ad and stamina to five, using the locally held counts. Gold has
        // no cap here.
        if (_ChargeBtn.name == "OnicsChargeBtn" && count_onics_ad_show > 0)
        {
            LoadingPanel.SetActive(false);
            MessageLB.text = "오닉스 보상 광고는 하루에 한번만 가능합니다";
            MessageBoxObj.SetActive(true);
            return;
        }
        else if(_ChargeBtn.name == "ActionChargeBtn" && count_action_ad_show >= 5)
        {
            LoadingPanel.SetActive(false);
            MessageLB.text = "행동력 보상 광고는 하루에 5번만 가능합니다";
            MessageBoxObj.SetActive(true);
            return;
        }

        // The interstitial is shown first. The reward follows after a fixed one-second delay in
        // TimeDelayAndReward.
        SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();

        switch (_ChargeBtn.name)
        {
            case "OnicsChargeBtn":
                StartCoroutine(TimeDelayAndReward(1));
                break;

            case "GoldChargeBtn":
                StartCoroutine(TimeDelayAndReward(2));
                break;

            case "ActionChargeBtn":
                StartCoroutine(TimeDelayAndReward(3));
                break;
        }
    }

    IEnumerator TimeDelayAndReward(ObscuredInt _rewardKind)
    {
        yield return new WaitForSeconds(1.0f);

        // Loads the next interstitial so the following charge has an ad ready.
        SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
        
        LoadingPanel.SetActive(false);

        switch (_rewardKind)
        {
            // The onyx count is set straight to its cap of 1, and the stamina count rises by one,
            // before the server call. A second tap is refused even if the request fails.
            case 1: count_onics_ad_show = 1;
                StartCoroutine(OnicsRewardADShow()); break;

            case 2: StartCoroutine(GoldRewardADShow()); break;

            case 3: count_action_ad_show++;
                StartCoroutine(ActionRewardADShow()); break;
        }
    }

    // 오닉스 충전
    private IEnumerator OnicsRewardADShow()
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);


        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ADShowRewardOnics_US.asp", _form);

        yield return _www;

        if (_www.error == null && _www.isDone)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];

            ObscuredInt _rewardOnics = Convert.ToInt32(_User["reward_onics"].ToString());

            // The server decides the amount. The label and the local total both add it.
            GamLB.text = string.Format("{0:#,##0}", char_gam + _rewardOnics);
            char_gam = char_gam + _rewardOnics;

            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(string.Format("{0:#,##0} 오닉스가 지급되었습니다", _rewardOnics), 1);

            ChargePanel.SetActive(false);

            // A successful reward starts the five-second cooldown on the charge button.
            StartCoroutine(RewardADWaitTime());
        }
        else
        {
            Debug.Log("[GMNewHome] RewardADShow() DB 연결 오류 : " + _www.error);

            ChargePanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
        }

        LoadingPanel.SetActive(false);
    }

    // 골드 충전
    private IEnumerator GoldRewardADShow()
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ADShowReward_US.asp", _form);

        yield return _www;

        if (_www.error == null && _www.isDone)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];

            ObscuredInt _rewardGold = Convert.ToInt32(_User["reward_gold"].ToString());

            // Works like the onyx reward, but with reward_gold and the gold label.
            GoldLB.text = string.Format("{0:#,##0}", char_gold + _rewardGold);
            char_gold = char_gold + _rewardGold;

            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(string.Format("{0:#,##0} 골드가 지급되었습니다", _rewardGold), 1);

            ChargePanel.SetActive(false);
            
            // 보상 광고 대기 시간
            StartCoroutine(RewardADWaitTime());

        }
        else
        {
            Debug.Log("[GMNewHome] GoldRewardADShow() DB 연결 오류 : " + _www.error);
            ChargePanel.SetActive(false);
            
            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
        }

        LoadingPanel.SetActive(false);
    }

    // 행동력 충전
    private IEnumerator ActionRewardADShow()
    {
        // 로딩 활성화
        LoadingPanel.SetActive(true);

        // 서버와 연결
        WWWForm _form = new WWWForm();
        _form.AddField("id", _googleID);
        

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ADShowRewardAction_US.asp", _form);

        yield return _www;

        if (_www.error == null && _www.isDone)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];
            
            ObscuredInt _rewardAction = Convert.ToInt32(_User["reward_action"].ToString());

            // If the new total is still below 20, the running timer overwrites this plain label
            // with its countdown on the next tick. At 20 or more the timer is cancelled.
            ActionLB.text = string.Format("{0:#,##0}", _actionCnt + _rewardAction);
            _actionCnt = _actionCnt + _rewardAction;
            if (_actionCnt >= 20) CancelInvoke("ActionPlusTimeDisplay");

            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(string.Format("{0:#,##0} 행동력이 지급되었습니다", _rewardAction), 1);

            ChargePanel.SetActive(false);

            StartCoroutine(RewardADWaitTime());
        }
        else
        {
            Debug.Log("[GMNewHome] ActionRewardADShow() DB 연결 오류 : " + _www.error);

            ChargePanel.SetActive(false);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" +
                             "다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
        }

        LoadingPanel.SetActive(false);
    }

    // 보상 광고 대기 시간
    IEnumerator RewardADWaitTime()
    {
        // Hides the charge button for five seconds after a reward, so the next ad cannot be opened
        // from it until then.
        ChargeBtn.SetActive(false);
        yield return new WaitForSeconds(5.0f);
        ChargeBtn.SetActive(true);
    }
}
