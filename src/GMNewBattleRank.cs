/*
 * Runs the battle-arena lobby as a chain of coroutines, where each one posts to one server script
 * and starts the next only when its reply is usable. At scene start the chain checks the login,
 * loads the user's counters, builds the ranking list, reads the player's own rank, asks whether
 * battles are open today and reads the player's daily count. Matching runs a second chain: it
 * fetches an opponent, fetches the player's own stats with coloured differences against that
 * opponent, and charges one action point before opening the versus panel. The opponent's
 * identifiers go into public static fields that outlive this scene, and they are posted again when
 * the versus panel is closed; that close then reruns the lobby chain. Each request shows the
 * loading panel while it waits and hides it again on its success, empty and error branches.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes ;
using UnityEngine.UI;
using System;
using LitJson;
using UnityEngine.SceneManagement;

/// <summary>
/// One instance per lobby scene. Every instance field below is rebuilt when the scene reloads; only
/// the static fields carry values between scenes.
/// </summary>
public class GMNewBattleRank : MonoBehaviour
{
    public UILabel SceneTitleLB;

    /// <summary>
    /// Top-bar counters, filled by MyInfo. ActionLB is also rewritten locally after the action
    /// point charge.
    /// </summary>
    public UILabel ActionLB;
    public UILabel GoldLB;
    public UILabel FPointLB;
    public UILabel GamLB;

    /// <summary>
    /// Raw user values copied from the user-info reply. ObscuredInt keeps them encoded in memory,
    /// but they are read and compared as plain ints.
    /// </summary>
    private ObscuredInt char_gold;
    private ObscuredInt char_gam;
    private ObscuredInt char_action;
    private ObscuredInt char_fpoint;
    private ObscuredInt char_id;
    private ObscuredInt weapon_id;
    private ObscuredInt level_id;

    /// <summary>
    /// Prefab cloned once per ranking row. The clones must carry a NewBattleRankUnit component and
    /// the BattleRankUnit tag, or a refresh cannot find and delete the old rows.
    /// </summary>
    public GameObject BattleStageRankUnit;

    /// <summary>
    /// Opponent and own-rank values written during matching. Being static, they survive the scene
    /// change to the battle stage, and BattleStartSetting posts several of them back.
    /// </summary>
    public static ObscuredInt _psiBattleLevelID;
    public static ObscuredInt _psiBattleCharID;
    public static ObscuredInt _psiBattleWeaponID;
    public static ObscuredInt _psiBattlePetID;
    public static ObscuredInt _psiMyBattleRank;
    public static ObscuredInt _psiMyLevelID;
    public static ObscuredInt _psiMyBattleWin;
    public static ObscuredInt _psiMyBattleLose;
    /// <summary>
    /// Read only by MyBattleCountInfo, where only the value 1 changes behaviour: it starts matching
    /// without a button press.
    /// </summary>
    public static ObscuredInt _psiBattleMode = 0;
    public static ObscuredString _pssBattleID;
    public static ObscuredString _pssBattlePetName;
    public static ObscuredString _pssBattlePetMoveKind;

    /// <summary>
    /// The scroll view's position is reset before every ranking reload so a refreshed list starts
    /// at the top.
    /// </summary>
    public Transform BattleRankSV;
    public GameObject BattleRankGrid;
    /// <summary>
    /// Shown only when the ranking reply contains no rows.
    /// </summary>
    public GameObject NoPlayerBG;

    /// <summary>
    /// The generic title is visible while no own-rank row is known; BattleMyRanking swaps it for
    /// MyBattleRank once a row arrives.
    /// </summary>
    public UILabel MySelf_Title;
    public GameObject MyBattleRank;
    public UILabel MyRankNumLB;
    public GameObject MyRankCharImg;
    public UILabel MyNameLB;
    public UILabel MyLevelLB;
    public UILabel MyScoreLB;

    /// <summary>
    /// Both buttons start hidden. Every path that reaches CanGameStart or MyBattleCountInfo leaves
    /// exactly one of them active.
    /// </summary>
    public GameObject GameStartBtn;
    public GameObject GameStopBtn;

    public UILabel MyBattleEnterNumLB;

    public GameObject BattleRewardPanel;

    public GameObject BattleCharSelectPanel;

    public UISprite MyPetImg;
    /// <summary>
    /// One object per character/weapon pair, laid out in blocks of ten per character id.
    /// PlayerImgHidden walks this array and BattlePlayerImgs with the same index, so
    /// BattlePlayerImgs must be at least as long.
    /// </summary>
    public GameObject[] MyPlayerImgs;

    public GameObject MyAttrInfo;
    public GameObject MyInfoOpenBtn;

    public UISprite BattlePetImg;
    public GameObject[] BattlePlayerImgs;

    public GameObject BattleAttrInfo;
    public GameObject BattleInfoOpenBtn;

    public UILabel MyLevel2LB;
    public UILabel MyName2LB;
    public UILabel MyRankLB;
    public UILabel MyResultLB;

    /// <summary>
    /// Own values are shown with their signed difference against the opponent's matching value.
    /// </summary>
    public UILabel MyHpLB;
    public UILabel MyDefLB;
    public UILabel[] MyAtkLB;

    public UILabel BattleLevelLB;
    public UILabel BattleNameLB;
    public UILabel BattleRankLB;
    public UILabel BattleResultLB;

    public UILabel BattleHpLB;
    public UILabel BattleDefLB;
    public UILabel[] BattleAtkLB;

    /// <summary>
    /// The _my values come from UserPlayerPetInfo and the _battle values from BattlePlayerPetInfo.
    /// The chain always fills the opponent side first, because the own-side labels subtract it.
    /// </summary>
    private ObscuredDecimal _myHP;
    private ObscuredDecimal _myDef;
    private ObscuredDecimal _myAtk0;
    private ObscuredDecimal _myAtk1;
    private ObscuredDecimal _myAtk2;
    private ObscuredDecimal _myAtk3;
    private ObscuredDecimal _myAtk4;

    private ObscuredDecimal _battleHP;
    private ObscuredDecimal _battleDef;
    private ObscuredDecimal _battleAtk0;
    private ObscuredDecimal _battleAtk1;
    private ObscuredDecimal _battleAtk2;
    private ObscuredDecimal _battleAtk3;
    private ObscuredDecimal _battleAtk4;

    /// <summary>
    /// Sum of action and action_plus. Matching requires at least 1, and a successful charge lowers
    /// it by one.
    /// </summary>
    protected ObscuredInt _actionCnt;
    /// <summary>
    /// Today's battle count from MyBattleCountInfo, compared with _battleMax before matching.
    /// </summary>
    private ObscuredInt _battleNum;

    /// <summary>
    /// Own score and rank from BattleMyRanking, sent with the matching request. They stay zero when
    /// the ranking list is empty or the player has no row, because BattleMyRanking is then skipped
    /// or finds nothing.
    /// </summary>
    private ObscuredInt _myBattleScroe;
    private ObscuredInt _myBattleRank;

    /// <summary>
    /// True while the versus panel is open. It is set after the action charge, cleared by
    /// BattleStartSetting, and blocks the Escape key in between.
    /// </summary>
    private ObscuredBool _isBattleStart = false;
    /// <summary>
    /// An instance field, so it resets on each scene load. It stops the auto-match from firing
    /// again when BattleStartSetting reruns the lobby chain.
    /// </summary>
    private bool _autoMatchDone = false;

    /// <summary>
    /// Found by tag in Awake. The scene needs an object tagged EffectManager that carries a
    /// PetEffectManager, or Awake throws on the null result.
    /// </summary>
    private PetEffectManager _effManager;

    public GameObject BattleEffectPosition;
    public GameObject VSTitle;

    /// <summary>
    /// Daily entry limit set by CanGameStart. It must be set before MyBattleCountInfo and
    /// ClickBattleCharSelect compare against it.
    /// </summary>
    private ObscuredInt _battleMax;
    public UILabel BattleDescLB;

    /// <summary>
    /// Shown for one second right after the action point charge.
    /// </summary>
    public GameObject BattleActionDownMessagePanel;

    public GameObject MessageBoxPanel;
    public UILabel MessageLB;

    /// <summary>
    /// Box for a failed login check; closing it quits the application.
    /// </summary>
    public GameObject ConnectionKillMessageBoxObj;
    public UILabel ConnectionKillMessageLB;

    public GameObject LoadingPanel;

    /// <summary>
    /// Puts the scene into a known state before Start begins the server chain.
    /// </summary>
    private void Awake()
    {
        // WaitForSeconds in UserActionProcess runs on scaled time, so a time scale left at 0 by
        // another scene would stall the one-second message.
        Time.timeScale = 1.0f;

        _isBattleStart = false;

        NoPlayerBG.SetActive(false);
        MySelf_Title.gameObject.SetActive(true);

        // Neither button may be pressed until CanGameStart has decided whether battles are open.
        GameStartBtn.SetActive(false);
        GameStopBtn.SetActive(false);

        // Writes static values belonging to other screens; this class does not read them back.
        GMNewGameGuide._psbPlayFirst = false;
        GMNewItemSelect._pssModeName = "battle";

        _effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<PetEffectManager>();
    }

    void Start()
    {
        // First link of the lobby chain. It runs after Awake, so the UI references and the effect
        // manager are already set.
        StartCoroutine(LoginCheck());
    }

    /// <summary>
    /// Posts the account id and phone id. A resultVal of 1 lets the chain continue to MyInfo; any
    /// other value shows the duplicate-login box, whose close button quits.
    /// </summary>
    private IEnumerator LoginCheck()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("phone_id", GMNewHome._phoneID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
           
            // Only the first row is read; the reply is expected to hold one entry for this
            // account.
            JsonData _User = _UserInfo[0];

            ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());
            if(_resultVal != 1)
            {
                ConnectionKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
                ConnectionKillMessageBoxObj.SetActive(true);
                LoadingPanel.SetActive(false);
            }
            else
            {
                LoadingPanel.SetActive(false); // 로딩 패널 감추기
                SceneTitleLB.text = "결투장입장";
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
    /// Loads the player's currency and action counters and starts the ranking load. With no row,
    /// the chain stops and both game buttons stay hidden.
    /// </summary>
    IEnumerator MyInfo()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;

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

                // Action points are the base value plus the bonus value, for example action 3 and
                // action_plus 2 give 5 usable points.
                _actionCnt = char_action + char_action_plus;

                // The #,##0 pattern adds group separators and prints zero as "0", for example
                // 12345 becomes "12,345".
                ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
                FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
                GoldLB.text = string.Format("{0:#,##0}", char_gold);
                GamLB.text = string.Format("{0:#,##0}", char_gam);

                LoadingPanel.SetActive(false); // 로딩 패널 감추기
                StartCoroutine(BattleRanking());
            }
            else
            {
                LoadingPanel.SetActive(false); // 로딩 패널 감추기
                Debug.Log("사용자 정보가 없음");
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
    /// Destroys every object carrying the given tag and does nothing when none exist. Destruction
    /// takes effect at the end of the frame, so the rows are gone before the later web request
    /// resumes.
    /// </summary>
    private void ItemDataDelete(ObscuredString _unitName)
    {
        GameObject[] _tagGame = GameObject.FindGameObjectsWithTag(_unitName);

        for (int i = 0; i < _tagGame.Length; i++)
        {
            if (_tagGame.Length > 0)
            {
                DestroyObject(_tagGame[i]);
            }
        }
    }

    /// <summary>
    /// Requests the global ranking without a form, which makes the request a GET. It can run again
    /// after a battle, so it first clears the old rows and rewinds the scroll view.
    /// </summary>
    private IEnumerator BattleRanking()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        ItemDataDelete("BattleRankUnit");
        BattleRankSV.GetComponent<UIScrollView>().ResetPosition();

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserBattleRanking_S.asp");
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;

            // A non-empty list continues to the player's own rank. An empty list skips
            // BattleMyRanking and goes straight to CanGameStart, leaving the own score and rank at
            // their previous values.
            if (_count != 0)
            {
                NoPlayerBG.SetActive(false);

                for (int i = 0; i < _count; i++)
                {
                    JsonData _User = _UserInfo[i];

                    ObscuredInt _playRank = Convert.ToInt32(_User["play_rank"].ToString());
                    ObscuredInt _userCharID = Convert.ToInt32(_User["char_id"].ToString());
                    ObscuredInt _userLevelID = Convert.ToInt32(_User["level_id"].ToString());
                    ObscuredString _userName = _User["name"].ToString();
                    ObscuredInt _battleScore = Convert.ToInt32(_User["battle_score"].ToString());

                    // Each row is cloned at the grid's position, then reparented.
                    GameObject makeUnit = (Instantiate(BattleStageRankUnit, BattleRankGrid.transform.position, Quaternion.identity) as GameObject);

                    // Zero-padded names keep alphabetical order equal to list order, for example
                    // Rank009 sorts before Rank010.
                    makeUnit.gameObject.name = string.Format("Rank{0:000}", i);
                    // Assigning the parent keeps world-space values, so local scale and position
                    // are reset afterwards to fit the grid.
                    makeUnit.transform.parent = BattleRankGrid.transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    NewBattleRankUnit NewBattleRankUnit = makeUnit.GetComponent<NewBattleRankUnit>();
                    NewBattleRankUnit.ItemSetting(_playRank
                        , _userCharID
                        , _userLevelID
                        , _userName
                        , _battleScore
                        , false
                        );
                }

                // Runs once after all rows exist, laying them out in one pass.
                BattleRankGrid.GetComponent<UIGrid>().Reposition();

                LoadingPanel.SetActive(false); // 로딩 패널 감추기
                NoPlayerBG.SetActive(false);
                StartCoroutine(BattleMyRanking());
            }
            else
            {
                NoPlayerBG.SetActive(true);
                LoadingPanel.SetActive(false); // 로딩 패널 감추기
                StartCoroutine(CanGameStart());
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
    /// Looks up the player's own ranking row. Whether or not a row is found, it moves on to
    /// CanGameStart; only a network error stops it there.
    /// </summary>
    private IEnumerator BattleMyRanking()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_MyBattleRanking_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;

            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];

                ObscuredInt _playRank = Convert.ToInt32(_User["play_rank"].ToString());
                ObscuredInt _battleCharID = Convert.ToInt32(_User["char_id"].ToString());
                ObscuredInt _userLevelID = Convert.ToInt32(_User["level_id"].ToString());
                ObscuredString _userName = _User["name"].ToString();
                ObscuredInt _battleScore = Convert.ToInt32(_User["battle_score"].ToString());

                // These copies feed the matching request and the own rank label in
                // UserPlayerPetInfo.
                _myBattleRank = _playRank;
                _myBattleScroe = _battleScore;

                MySelf_Title.gameObject.SetActive(false);
                MyBattleRank.SetActive(true);

                MyRankNumLB.text = _playRank.ToString();

                ObscuredString _myPlayerImg = "Play_Char_01";
                // Character ids 1 to 3 pick their sprite; any other id keeps the first sprite.
                switch ((int)_battleCharID)
                {
                    case 1: _myPlayerImg = "Play_Char_01"; break;
                    case 2: _myPlayerImg = "Play_Char_02"; break;
                    case 3: _myPlayerImg = "Play_Char_03"; break;
                }

                MyRankCharImg.GetComponent<UISprite>().spriteName = _myPlayerImg;

                MyLevelLB.text = string.Format("Lv. {0}", _userLevelID);

                MyNameLB.text = _userName;
                MyScoreLB.text = _battleScore.ToString();

                MySelf_Title.gameObject.SetActive(false);
            }
            else
            {
                // With no row, the generic title is shown again and the rank fields keep their
                // earlier values.
                MySelf_Title.gameObject.SetActive(true);
            }

            LoadingPanel.SetActive(false); // 로딩 패널 감추기
            StartCoroutine(CanGameStart());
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
    /// Asks, globally and without an account id, whether battles can be entered now, and reads the
    /// daily limit.
    /// </summary>
    private IEnumerator CanGameStart()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserBattleCanGameStart_S.asp");
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;

            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];

                ObscuredInt _canStart = Convert.ToInt32(_User["canStart"].ToString());
                // Stored before MyBattleCountInfo starts, since that coroutine shows and compares
                // counts against it.
                _battleMax = Convert.ToInt32(_User["battle_max"].ToString());
                BattleDescLB.text = string.Format("결투장 입장은 1일 {0}회만 가능합니다\n결투신청은 00:30 ~ 24:00 입니다",_battleMax);

                // A canStart of 0 marks entry as unavailable in red and shows the stop button; the
                // count lookup is skipped.
                if (_canStart == 0)
                {
                    GameStartBtn.SetActive(false);
                    GameStopBtn.SetActive(true);
                    MyBattleEnterNumLB.text = "[ff0000]불가[-]";
                    LoadingPanel.SetActive(false); // 로딩 패널 감추기
                }
                else
                {
                    LoadingPanel.SetActive(false); // 로딩 패널 감추기
                    // The coroutine runs only up to its web request before returning here, so the
                    // buttons below are set first. The count reply can later turn the start button
                    // off again.
                    StartCoroutine(MyBattleCountInfo());
                    GameStartBtn.SetActive(true);
                    GameStopBtn.SetActive(false);
                }
            }
            // GameStart를 못함
            else
            {
                GameStartBtn.SetActive(false);
                GameStopBtn.SetActive(true);
                LoadingPanel.SetActive(false); // 로딩 패널 감추기
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);

            GameStartBtn.SetActive(false);
            GameStopBtn.SetActive(true);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    // 현재 자신의 결투 횟수 정보
    private IEnumerator MyBattleCountInfo()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserBattleCountInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;

            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];

                ObscuredInt _myBattleCnt = System.Convert.ToInt32(_User["battle_count"].ToString());

                _battleNum = _myBattleCnt;

                // 관리자임
                if (_myBattleCnt == 9999)
                {
                    // The value 9999 is handled apart from ordinary counts: it blocks entry in the
                    // same way as canStart 0 and skips the auto-match.
                    GameStartBtn.SetActive(false);
                    GameStopBtn.SetActive(true);
                    MyBattleEnterNumLB.text = "[ff0000]불가[-]";
                    LoadingPanel.SetActive(false); // 로딩 패널 감추기
                }
                else
                {
                    // The count is red when it equals the limit, for example "5 / 5", and green
                    // otherwise, for example "2 / 5". A count above the limit is still drawn
                    // green, though matching still refuses it because it checks >=.
                    if (_myBattleCnt == _battleMax)
                    {
                        MyBattleEnterNumLB.text = string.Format("[ff0000]{0}[-] / {1}", _myBattleCnt, _battleMax);
                    }
                    else
                    {
                        MyBattleEnterNumLB.text = string.Format("[00ff00]{0}[-] / {1}", _myBattleCnt, _battleMax);
                    }

                    LoadingPanel.SetActive(false); // 로딩 패널 감추기

                    // Battle mode 1 opens the opponent search by itself once the daily count is
                    // known, so returning to this screen in that mode goes straight to matching,
                    // once per visit to this screen.
                    if (_psiBattleMode == 1 && !_autoMatchDone)
                    {
                        // The flag is set before the call, so the rerun of this chain after
                        // BattleStartSetting finds it already set.
                        _autoMatchDone = true;
                        ClickBattleCharSelect();
                    }
                }
            }
            else
            {
                // An empty reply leaves only the stop button active.
                GameStartBtn.SetActive(false);
                GameStopBtn.SetActive(true);
                LoadingPanel.SetActive(false); // 로딩 패널 감추기
            }
        }
        else
        {
            Debug.Log("오류 : " + _www.error);

            GameStartBtn.SetActive(false);
            GameStopBtn.SetActive(true);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    void Update()
    {
        // android back key event.
		if( Input.GetKeyDown( KeyCode.Escape ) )
        {
            // Escape is ignored while the versus panel is open, so the player cannot leave between
            // the action charge and BattleStartSetting.
            if (!_isBattleStart)
            {
                ClickBackBtn();
            }
		}
    }

    /// <summary>
    /// Returns to the home scene. The loading panel covers the asynchronous load.
    /// </summary>
    public void ClickBackBtn()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        SceneManager.LoadSceneAsync("01_NewHomeScene");
    }

    /// <summary>
    /// Entry point for matching, reached from the start button or the auto-match. It checks action
    /// points first and the daily limit second, using values from MyInfo, CanGameStart and
    /// MyBattleCountInfo.
    /// </summary>
    public void ClickBattleCharSelect()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기

        if (_actionCnt < 1)
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            LoadingPanel.SetActive(false); // 로딩 패널 감추기
            MessageLB.text = "행동력이 부족합니다\n행동력을 충전해주세요!";
            MessageBoxPanel.SetActive(true);
            return;
        }

        // With a limit of 5, a count of 5 or more is refused, for example 5 >= 5.
        if (_battleNum >= _battleMax)
        {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play();

            LoadingPanel.SetActive(false); // 로딩 패널 감추기
            MessageLB.text = "일일 결투 입장 횟수가 초과되었습니다\n내일 다시 도전하세요";
            MessageBoxPanel.SetActive(true);
            return;
        }

        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        // Clears images left from an earlier match, so each side shows only one character image.
        PlayerImgHidden();
        LoadingPanel.SetActive(false); // 로딩 패널 감추기
        StartCoroutine(BattlePlayerPetInfo());
    }

    /// <summary>
    /// Hides every character/weapon image on both sides.
    /// </summary>
    private void PlayerImgHidden()
    {
        for(ObscuredInt i = 0; i < MyPlayerImgs.Length; i++)
        {
            MyPlayerImgs[i].SetActive(false);
            BattlePlayerImgs[i].SetActive(false);
        }
    }

    // 결투 대상자 정보 가져오기
    private IEnumerator BattlePlayerPetInfo()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("score", _myBattleScroe);
        _form.AddField("rank", _myBattleRank);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_BattlePlayerPetInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;

            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];

                // Kept in statics for BattleStartSetting and for use after the scene changes.
                _pssBattleID = _User["battle_id"].ToString();
                _psiBattleLevelID = System.Convert.ToInt32(_User["battle_level"].ToString());
                _psiBattleCharID = System.Convert.ToInt32(_User["battle_char_id"].ToString());
                _psiBattleWeaponID = System.Convert.ToInt32(_User["battle_weapon_id"].ToString());
                _psiBattlePetID = System.Convert.ToInt32(_User["battle_pet_id"].ToString());
                _pssBattlePetName = _User["battle_pet_filename"].ToString();
                _pssBattlePetMoveKind = _User["battle_pet_move_kind"].ToString();

                // The pet sprite name is the reply's file name with "_Img" appended.
                BattlePetImg.spriteName = string.Format("{0}_Img", _User["battle_pet_filename"].ToString());
                // The index is the block offset plus weapon minus one, for example character 2
                // with weapon 3 gives 10 + 3 - 1 = 12. Character ids other than 1 to 3 show no
                // image.
                switch (System.Convert.ToInt32(_User["battle_char_id"].ToString()))
                {
                    case 1: BattlePlayerImgs[System.Convert.ToInt32(_User["battle_weapon_id"].ToString()) - 1].SetActive(true); break;
                    case 2: BattlePlayerImgs[10 + System.Convert.ToInt32(_User["battle_weapon_id"].ToString()) - 1].SetActive(true); break;
                    case 3: BattlePlayerImgs[20 + System.Convert.ToInt32(_User["battle_weapon_id"].ToString()) - 1].SetActive(true); break;
                }

                BattleLevelLB.text = _User["battle_level"].ToString();
                BattleNameLB.text = _User["battle_name"].ToString();

                // A rank of 0 leaves the label empty; rank 7 shows "7등".
                if (System.Convert.ToInt32(_User["battle_rank"].ToString()) == 0)
                {
                    BattleRankLB.text = string.Empty;
                }
                else
                {
                    BattleRankLB.text = string.Format("{0}등", System.Convert.ToInt32(_User["battle_rank"].ToString()));
                }
                
                _battleHP = System.Convert.ToDecimal(_User["battle_strong_hp"].ToString());
                _battleDef = System.Convert.ToDecimal(_User["battle_strong_def"].ToString());

                _battleAtk0 = System.Convert.ToDecimal(_User["battle_strong_atk_n"].ToString());
                _battleAtk1 = System.Convert.ToDecimal(_User["battle_strong_atk_s1"].ToString());
                _battleAtk2 = System.Convert.ToDecimal(_User["battle_strong_atk_s2"].ToString());
                _battleAtk3 = System.Convert.ToDecimal(_User["battle_strong_atk_s3"].ToString());
                _battleAtk4 = System.Convert.ToDecimal(_User["battle_strong_atk_s4"].ToString());

                BattleResultLB.text = string.Format("{0}승 / {1}패", _User["battle_win_cnt"].ToString(), _User["battle_lose_cnt"].ToString());

                BattleHpLB.text = string.Format("{0:#,##0}", _battleHP);
                BattleDefLB.text = string.Format("{0:#,##0}", _battleDef);

                BattleAtkLB[0].text = string.Format("{0:#,##0}", _battleAtk0);
                BattleAtkLB[1].text = string.Format("{0:#,##0}", _battleAtk1);
                BattleAtkLB[2].text = string.Format("{0:#,##0}", _battleAtk2);
                BattleAtkLB[3].text = string.Format("{0:#,##0}", _battleAtk3);
                BattleAtkLB[4].text = string.Format("{0:#,##0}", _battleAtk4);

                LoadingPanel.SetActive(false); // 로딩 패널 감추기
                // Own stats are fetched only after the opponent's values are stored, because their
                // labels subtract the opponent's values.
                StartCoroutine(UserPlayerPetInfo());
            }
            else
            {
                // With no opponent the chain stops and no action point is charged.
                MessageLB.text = "결투 대상을 찾지 못했습니다\n다시 시도해주세요";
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

    // 자신의 동물 및 캐릭터 정보 가져오기
    private IEnumerator UserPlayerPetInfo()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("char_id", GMNewHome._selectedPlayerKind);
        _form.AddField("weapon_id", GMNewHome._selectedPlayerWeapon);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPlayerPetInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;

            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];

                MyPetImg.spriteName = string.Format("{0}_Img", _User["my_pet_filename"].ToString());
                switch((int)GMNewHome._selectedPlayerKind)
                {
                    // These offsets match the opponent's layout, because 9 + weapon equals 10 +
                    // weapon - 1; for example character 3 with weapon 1 gives index 20.
                    case 1: MyPlayerImgs[GMNewHome._selectedPlayerWeapon - 1].SetActive(true); break;
                    case 2: MyPlayerImgs[9 + GMNewHome._selectedPlayerWeapon].SetActive(true); break;
                    case 3: MyPlayerImgs[19 + GMNewHome._selectedPlayerWeapon].SetActive(true); break;
                }

                MyLevel2LB.text = _User["my_level"].ToString();
                MyName2LB.text = _User["my_name"].ToString();

                // A rank of 0 means no ranking row is known; the label is then left empty.
                if(_myBattleRank == 0)
                {
                    MyRankLB.text = string.Empty;
                }
                else
                {
                    MyRankLB.text = string.Format("{0}등", _myBattleRank);
                }

                _myHP = System.Convert.ToDecimal(_User["my_strong_hp"].ToString());
                _myDef = System.Convert.ToDecimal(_User["my_strong_def"].ToString());

                _myAtk0 = System.Convert.ToDecimal(_User["my_strong_atk_n"].ToString());
                _myAtk1 = System.Convert.ToDecimal(_User["my_strong_atk_s1"].ToString());
                _myAtk2 = System.Convert.ToDecimal(_User["my_strong_atk_s2"].ToString());
                _myAtk3 = System.Convert.ToDecimal(_User["my_strong_atk_s3"].ToString());
                _myAtk4 = System.Convert.ToDecimal(_User["my_strong_atk_s4"].ToString());

                MyResultLB.text = string.Format("{0}승 / {1}패", _User["my_win_cnt"].ToString(), _User["my_lose_cnt"].ToString());

                // The difference is green with an explicit plus when own is higher or equal, for
                // example 1,200 against 1,000 shows "+200". Otherwise it is red and the minus
                // comes from the negative value itself, for example 900 against 1,000 shows
                // "-100".
                if(_myHP >= _battleHP)
                {
                    MyHpLB.text = string.Format("[77C7FF]{0:#,##0}[-] ([00ff00]+{1:#,###0}[-])", _myHP, _myHP - _battleHP);
                }
                else
                {
                    MyHpLB.text = string.Format("[77C7FF]{0:#,##0}[-] ([FF0000]{1:#,##0}[-])", _myHP, _myHP - _battleHP);
                }

                if(_myDef >= _battleDef)
                {
                    MyDefLB.text = string.Format("[77C7FF]{0:#,##0}[-] ([00ff00]+{1:#,###0}[-])", _myDef, _myDef - _battleDef);
                }
                else
                {
                    MyDefLB.text = string.Format("[77C7FF]{0:#,##0}[-] ([FF0000]{1:#,###0}[-])", _myDef, _myDef - _battleDef);
                }

                if (_myAtk0 >= _battleAtk0)
                {
                    MyAtkLB[0].text = string.Format("[77C7FF]{0:#,##0}[-] ([00ff00]+{1:#,###0}[-])", _myAtk0, _myAtk0 - _battleAtk0);
                }
                else
                {
                    MyAtkLB[0].text = string.Format("[77C7FF]{0:#,##0}[-] ([FF0000]{1:#,###0}[-])", _myAtk0, _myAtk0 - _battleAtk0);
                }

                if (_myAtk1 >= _battleAtk1)
                {
                    MyAtkLB[1].text = string.Format("[77C7FF]{0:#,##0}[-] ([00ff00]+{1:#,###0}[-])", _myAtk1, _myAtk1 - _battleAtk1);
                }
                else
                {
                    MyAtkLB[1].text = string.Format("[77C7FF]{0:#,##0}[-] ([FF0000]{1:#,###0}[-])", _myAtk1, _myAtk1 - _battleAtk1);
                }

                if (_myAtk2 >= _battleAtk2)
                {
                    MyAtkLB[2].text = string.Format("[77C7FF]{0:#,##0}[-] ([00ff00]+{1:#,###0}[-])", _myAtk2, _myAtk2 - _battleAtk2);
                }
                else
                {
                    MyAtkLB[2].text = string.Format("[77C7FF]{0:#,##0}[-] ([FF0000]{1:#,###0}[-])", _myAtk2, _myAtk2 - _battleAtk2);
                }

                if (_myAtk3 >= _battleAtk3)
                {
                    MyAtkLB[3].text = string.Format("[77C7FF]{0:#,##0}[-] ([00ff00]+{1:#,###0}[-])", _myAtk3, _myAtk3 - _battleAtk3);
                }
                else
                {
                    MyAtkLB[3].text = string.Format("[77C7FF]{0:#,##0}[-] ([FF0000]{1:#,###0}[-])", _myAtk3, _myAtk3 - _battleAtk3);
                }

                if (_myAtk4 >= _battleAtk4)
                {
                    MyAtkLB[4].text = string.Format("[77C7FF]{0:#,##0}[-] ([00ff00]+{1:#,###0}[-])", _myAtk4, _myAtk4 - _battleAtk4);
                }
                else
                {
                    MyAtkLB[4].text = string.Format("[77C7FF]{0:#,##0}[-] ([FF0000]{1:#,###0}[-])", _myAtk4, _myAtk4 - _battleAtk4);
                }

                // Stored in statics, which survive the next scene load.
                _psiMyBattleRank = _myBattleRank;
                _psiMyLevelID = System.Convert.ToInt32(_User["my_level"].ToString());

                LoadingPanel.SetActive(false); // 로딩 패널 감추기
                // The action charge runs last, only after both sides are displayed.
                StartCoroutine(UserActionProcess());
            }
            else
            {
                // No row for the selected character stops the chain before any charge.
                MessageLB.text = "[99999] 캐릭터 정보가 없습니다\n메인으로 이동해주시기 바랍니다";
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

    // 결투 입장 행동력 차감
    private IEnumerator UserActionProcess()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserActionDown_U.asp", _form);
        yield return _www;

        if(_www.error == null)
        {
            LoadingPanel.SetActive(false); // 로딩 패널 감추기

            // Plays effect 1 at the versus marker. BattleStartSetting clears it again.
            _effManager.EffectSelect(1, BattleEffectPosition);

            // ResetToBeginning replays each tween from its start, so the VS title animates again
            // on every match.
            VSTitle.GetComponent<TweenScale>().enabled = true;
            VSTitle.GetComponent<TweenScale>().ResetToBeginning();

            VSTitle.GetComponent<TweenRotation>().enabled = true;
            VSTitle.GetComponent<TweenRotation>().ResetToBeginning();

            VSTitle.GetComponent<TweenAlpha>().enabled = true;
            VSTitle.GetComponent<TweenAlpha>().ResetToBeginning();

            BattleCharSelectPanel.SetActive(true);
            // Both attribute panels open with the versus panel, and their open buttons are hidden.
            ClickMyAttrInfoOpen();
            ClickBattleAttrInfoOpen();

            BattleActionDownMessagePanel.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            BattleActionDownMessagePanel.SetActive(false);

            // Only the local copy and label are lowered; the server value is not read back.
            _actionCnt -= 1;
            ActionLB.text = string.Format("{0:#,##0}", _actionCnt);

            // From here until BattleStartSetting finishes, Escape does nothing.
            _isBattleStart = true;
            LoadingPanel.SetActive(false); // 로딩 패널 감추기
        }
        else
        {
            Debug.Log("[GMNewBattleRank] 오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    // 로그 수정
    private IEnumerator BattleStartSetting()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("char_id", GMNewHome._selectedPlayerKind);
        _form.AddField("battle_id", _pssBattleID);
        _form.AddField("battle_level_id", _psiBattleLevelID);
        _form.AddField("battle_char_id", _psiBattleCharID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserBattleStart_UIS.asp", _form);
        yield return _www;

        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            int _count = _UserInfo.Count;

            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];

                BattleCharSelectPanel.SetActive(false);
                _effManager.AllEffectDestory();
            }
        }
        else
        {
            Debug.Log(" 오류 : " + _www.error);
        }

        LoadingPanel.SetActive(false); // 로딩 패널 감추기
        StartCoroutine(BattleRanking());

        // Cleared after the reload starts. BattleRanking waits on its request, so the flag is
        // already false when that chain resumes.
        _isBattleStart = false;
    }

    /// <summary>
    /// The versus panel's close action does not hide the panel itself; it goes through
    /// BattleStartSetting.
    /// </summary>
    public void ClickBattleCharSelectClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        StartCoroutine(BattleStartSetting());
    }

    /// <summary>
    /// Each open/close pair swaps a panel with its open button, so only one of the two is visible
    /// at a time.
    /// </summary>
    public void ClickMyAttrInfoOpen()
    {
        MyAttrInfo.SetActive(true);
        MyInfoOpenBtn.SetActive(false);
    }

    public void ClickMyAttrInfoClose()
    {
        MyAttrInfo.SetActive(false);
        MyInfoOpenBtn.SetActive(true);
    }

    public void ClickBattleAttrInfoOpen()
    {
        BattleAttrInfo.SetActive(true);
        BattleInfoOpenBtn.SetActive(false);
    }

    public void ClickBattleAttrInfoClose()
    {
        BattleAttrInfo.SetActive(false);
        BattleInfoOpenBtn.SetActive(true);
    }

    /// <summary>
    /// Loads the battle stage; the opponent data reaches it only through the static fields.
    /// </summary>
    public void ClickBattleStartBtn()
    {
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        SceneManager.LoadSceneAsync("502_BattleStage");
    }

    public void ClickBattleRewardOpen()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        BattleRewardPanel.SetActive(true);
    }

    public void ClickBattleRewardClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        BattleRewardPanel.SetActive(false);
    }

    /// <summary>
    /// Chooses a scene by the clicked object's name. The store cases set a store kind and the
    /// current scene name before loading the store; an unknown name only plays the click sound.
    /// </summary>
    public void TopPlusBtnClick(GameObject PlusBtn)
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        switch (PlusBtn.name)
        {
            case "PlusBG_01":
                GMNewStore._psiStoreKind = 5;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;

            case "PlusBG_02":
                SceneManager.LoadSceneAsync("50_NewFriend");
                break;

            case "PlusBG_03":
                GMNewStore._psiStoreKind = 6;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;

            case "PlusBG_04":
                GMNewStore._psiStoreKind = 7;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;
        }
    }

    /// <summary>
    /// Records this scene's name before loading settings, so settings has a scene to return to.
    /// </summary>
    public void GotoSetting()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("80_NewSetting");
    }

    public void MessageBoxClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        MessageBoxPanel.SetActive(false);
    }

    /// <summary>
    /// Quits after the duplicate-login message. The loading panel stays up, so nothing else can be
    /// pressed while the app closes.
    /// </summary>
    public void ConnectionKillMessageClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        LoadingPanel.SetActive(true); // 로딩 패널 보여주기
        ConnectionKillMessageBoxObj.SetActive(false);
        Application.Quit();
    }

}
