/*
 * Runs the story-stage selection screen. On start it chains three form POSTs to the game server,
 * and each one starts only when the previous one succeeds: a same-phone login check, then the
 * user's currencies and action count, then the story rows for the selected character, which become
 * grid entries. A failed request shows a retry message box, and a rejected login shows a panel
 * whose close button quits the app. The button handlers load other scenes, and some first write
 * static fields so the target screen knows its kind and which scene to return to.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class GMStoryStageSelect : MonoBehaviour {

    public UILabel StoryTitleLB;
    public GameObject Story1;
    public GameObject Story2;
    public GameObject Story3;

    public UILabel ActionLB;
    public UILabel GoldLB;
    public UILabel FPointLB;
    public UILabel GamLB;

    public Transform StoryScrollView;
    public GameObject StoryContent;
    public GameObject[] StoryStageUnit;


    public GameObject MessageBoxPanel;
    public UILabel MessageLB;

    public GameObject ConnectionKillMessagePanel;
    public UILabel ConnectionKillMessageLB;

    public GameObject LoadingPanel;

    protected string _thisTag = "GMStoryStageSelect ";


    /// <summary>
    /// These are static, so their values outlive this scene. The stage loading loop writes _storyID
    /// once per row and leaves the last row's id in it, and ItemSelectSceneMove branches on
    /// whatever it holds when called.
    /// </summary>
    public static ObscuredString _storyStageSceneName, _storyStageName;
    public static ObscuredInt _storyID;
    public ObscuredInt char_level;

    ObscuredInt char_gam, char_gold, char_action, char_fpoint, char_id, weapon_id;
    /// <summary>
    /// Action shown to the player is the base action plus the bonus, so 5 and 3 display as 8.
    /// </summary>
    protected ObscuredInt _actionCnt;

    /// <summary>
    /// This is only ever set to true here and never cleared, so a later reload of the stage list on
    /// the same instance keeps the mark.
    /// </summary>
    protected ObscuredBool _isFirstPlay = false;

    void Awake()
    {
        // Awake runs before Start, so the shared mode name already reads story when the requests
        // begin. The time scale is forced to 1 so timing in this scene runs at normal speed.
        GMNewItemSelect._pssModeName = "story";
        Time.timeScale = 1.0f;
    }

	// Use this for initialization
	void Start () {
        // The login chain runs as a coroutine, so the title below is set while the first request
        // is still in flight. A player kind outside the three cases leaves the label unchanged.
        StartCoroutine(LoginCheck());
        switch (GMNewHome._selectedPlayerKind)
        {
            case GMNewHome.PlayerKind.CA:
                StoryTitleLB.text = "론의\n모험";
                break;
            case GMNewHome.PlayerKind.CM:
                StoryTitleLB.text = "파이와르의\n모험";
                break;
            case GMNewHome.PlayerKind.CK:
                StoryTitleLB.text = "한스의\n모험";
                break;
        }

    }
	void Update()
	{
		// On Android the hardware back key arrives as Escape, so it takes the same path as the
		// back button.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClickBackBtn();
		}
	}

    //로그인 체크 
    IEnumerator LoginCheck()
    {
        // The loading panel covers the screen until the server answers, and every branch below
        // hides it again.
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();

        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("phone_id", GMNewHome._phoneID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {

            var _Json = JsonMapper.ToObject(_www.text);

            var _UserInfo = _Json["UserInfo"];

            var _User = _UserInfo[0];

            ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());

            // Any result other than 1 is treated as the same account being in use elsewhere. Only
            // the value 1 continues to MyInfo.
            if(_resultVal != 1)
            {
                LoadingPanel.SetActive(false);
                ConnectionKillMessageLB.text = "Error Code : 00001\n\n동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
                ConnectionKillMessagePanel.SetActive(true);
            }
            else
            {
                LoadingPanel.SetActive(false);
                // The panel is hidden and then shown again at once by MyInfo, which keeps it
                // paired with each request.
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

	//내 정보 -> 최근플레이 스테이지 체크 
    IEnumerator MyInfo()
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();

        _form.AddField("id", GMNewHome._googleID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {

            var _Json = JsonMapper.ToObject(_www.text);

            var _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;

            // With no user row the chain stops after a log line, and no stage list is loaded.
            if( _count != 0 )
            {
                var _User = _UserInfo[0];
                char_id = Convert.ToInt32(_User["char_id"].ToString());
                weapon_id = Convert.ToInt32(_User["weapon_id"].ToString());
                char_gam = Convert.ToInt32(_User["gam"].ToString());
                //노란별
                char_gold = Convert.ToInt32(_User["gold"].ToString());
                //초록별
                char_action = Convert.ToInt32(_User["action"].ToString());
                ObscuredInt char_action_plus = Convert.ToInt32(_User["action_plus"].ToString());
                char_fpoint = Convert.ToInt32(_User["fpoint"].ToString());
                char_level = Convert.ToInt32(_User["level_id"].ToString());
                _actionCnt = char_action + char_action_plus;

                // The "#,##0" format adds thousands separators, so 12345 shows as "12,345" and 0
                // shows as "0".
                ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
                FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
                GoldLB.text = string.Format("{0:#,##0}", char_gold);
                GamLB.text = string.Format("{0:#,##0}", char_gam);

                LoadingPanel.SetActive(false);
                // Loading the stage list is the last step of the chain and runs only after the
                // labels are filled.
                StartCoroutine(StoryStageInfo());
            }
            else
            {
                LoadingPanel.SetActive(false);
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

    private void ItemDataDelete()
    {
        // FindGameObjectsWithTag returns only active objects. Destroying them clears the entries
        // from an earlier load so rows are not doubled, but Destroy takes effect at the end of the
        // frame.
        GameObject[] _itemSelectUnit = GameObject.FindGameObjectsWithTag("StoryStageUnit");

        for (int i = 0; i < _itemSelectUnit.Length; i++ )
        {
            if(_itemSelectUnit.Length > 0)
            {
                DestroyObject(_itemSelectUnit[i]);
            }
        }
    }

    IEnumerator StoryStageInfo()
    {
        LoadingPanel.SetActive(true);
        // Old entries are cleared and the scroll view reset before the request, so the list starts
        // at its top.
        ItemDataDelete();
        StoryScrollView.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();

        _form.AddField("id", GMNewHome._googleID);
        // The selected player kind goes to the server as char_id. It also picks the prefab below
        // at index kind minus one, so kind 1 uses StoryStageUnit[0].
        _form.AddField("char_id", GMNewHome._selectedPlayerKind);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserStoryStageInfo_S.asp", _form);
        yield return _www;

        if (_www.error == null)
        {

            var _Json = JsonMapper.ToObject(_www.text);

            var _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;

            if (_count > 0)
            {
                for (int _i = 0; _i < _count; _i++)
                {
                    var _User = _UserInfo[_i];
                    _storyID = Convert.ToInt32(_User["story_id"].ToString());
                    ObscuredString _storyTitle = _User["story_title"].ToString();
                    ObscuredString _storySubTitle = _User["story_subtitle"].ToString();
                    ObscuredInt _storyLevel = Convert.ToInt32(_User["story_level"].ToString());
                    ObscuredString _sroryImgName = _User["story_imgname"].ToString();
                    ObscuredInt _storyRewardKind = Convert.ToInt32(_User["story_reward_kind"].ToString());
                    ObscuredInt _storyRewardID = Convert.ToInt32(_User["story_reward_id"].ToString());
                    ObscuredInt _storyRewardCnt = Convert.ToInt32(_User["story_reward_cnt"].ToString());
                    ObscuredString _userRewardYN = _User["story_reward_yn"].ToString();

                    // First play means story 1 with its reward not yet taken; the mark is kept for
                    // the rows after it, so the story 2 row can carry it.
                    if (_storyID == 1 && _userRewardYN == "n")
                    {
                        _isFirstPlay = true;
                    }

                    // The unit is created at the content's position and then reparented. Its scale
                    // and local position are reset because assigning transform.parent keeps the
                    // world transform.
                    GameObject makeUnit = Instantiate(StoryStageUnit[GMNewHome._selectedPlayerKind - 1], StoryContent.transform.position, Quaternion.identity) as GameObject;
                    // The name is the two-digit kind and the one-based row number, so kind 2 with
                    // row index 0 becomes "02_01".
                    makeUnit.gameObject.name = string.Format("{0:00}_{1:00}",GMNewHome._selectedPlayerKind, _i + 1);
                    makeUnit.transform.parent = StoryContent.transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;


                    NewStoryStageUnit _NewStoryStageUnit = makeUnit.GetComponent<NewStoryStageUnit>();

                    // The first play flag is passed only to story 2, while story 1 is unplayed;
                    // otherwise false is sent.
                    if (_storyID == 2 && _isFirstPlay)
                    {
                        _NewStoryStageUnit.StoryStageSetting(_storyID, _storyTitle, _storySubTitle, _storyLevel, _sroryImgName, _storyRewardKind, _storyRewardID, _storyRewardCnt, _userRewardYN, _isFirstPlay);
                    }
                    else
                    {
                        _NewStoryStageUnit.StoryStageSetting(_storyID, _storyTitle, _storySubTitle, _storyLevel, _sroryImgName, _storyRewardKind, _storyRewardID, _storyRewardCnt, _userRewardYN, false);
                    }
                }
                // The grid lays out its children only once, after every row has been added.
                StoryContent.GetComponent<UIGrid>().Reposition();
                LoadingPanel.SetActive(false);
            }
            else
            {
                Debug.Log("정보없음 : " + _www.text);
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

    public void ItemSelectSceneMove()
    {
        LoadingPanel.SetActive(true);
        // Story 1 sends each of the three player kinds straight to that character's first stage
        // scene. Any other story id or kind loads the item select scene.
        if( _storyID == 1 && GMNewHome._selectedPlayerKind == GMNewHome.PlayerKind.CA)
        {
            SceneManager.LoadSceneAsync("102_StoryStage01_01");
        }
        else if(_storyID == 1 && GMNewHome._selectedPlayerKind == GMNewHome.PlayerKind.CM)
        {
            SceneManager.LoadSceneAsync("102_StoryStage02_01");
        }
        else if(_storyID == 1 && GMNewHome._selectedPlayerKind == GMNewHome.PlayerKind.CK)
        {
            SceneManager.LoadSceneAsync("102_StoryStage03_01");
        }
        else
        {
            SceneManager.LoadSceneAsync("101_ItemSelect");
        }
    }
    public void ClickBackBtn()
    {
        // The back button plays the click sound, covers the screen and returns to the home scene.
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);
        SceneManager.LoadSceneAsync("01_NewHomeScene");
    }
    public void TopPlusBtnClick(GameObject PlusBtn)
    {

        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        // The pressed button is told apart by its object name. A name not listed here only plays
        // the click sound. Each store case records the current scene name so the store knows where
        // to return.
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

    public void GotoSetting()
    {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        LoadingPanel.SetActive(true);
        // The current scene name is stored so the settings screen knows where to return.
        GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("80_NewSetting");
    }


    public void MessageBoxClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        MessageBoxPanel.SetActive(false);
    }

    public void ConnectionKillMessageClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        // The loading panel stays visible while the app quits. Application.Quit does nothing in
        // the Unity editor, so there the screen stays covered.
        LoadingPanel.SetActive(true);
        ConnectionKillMessagePanel.SetActive(false);
        Application.Quit();
    }

}
