/*
 * Handles the end of a run and the buttons on the pause and result screens. Each result coroutine
 * shows the loading panel, posts the player's id and run data as a form to a server script, then
 * fills labels and opens a result panel, or shows the shared retry message. DayReward and
 * StageNoComplete then freeze time, and GameMain, ClickStoryMain and ClickRePlay set
 * Time.timeScale back to 1 before loading a scene. The static repeat flag in GMNewItemSelect links
 * the pet reward, the auto replay timer, and the close and failure paths.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class NewStageGM : MonoBehaviour {

    /// <summary>
    /// Asks the server for the pet awarded at the given level and shows it in the reward panel.
    /// Only the first UserInfo entry is read, and an empty list just hides the loading panel. When
    /// repeat mode is on, GameRepeatStart is started so the next run begins without input.
    /// </summary>
    IEnumerator GetRewardRamdonPetInfo(ObscuredString _tempPetLevel) {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("pet_level", _tempPetLevel);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_RewardPetInfo_S.asp", _form);
        yield return _www;
        if (_www.error == null) {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;

            if (_count != 0) {
                JsonData _User = _UserInfo[0];

                ObscuredString pet_name = _User["pet_name"].ToString();
                ObscuredString pet_imgname = _User["pet_imgname"].ToString();
                ObscuredString pet_level = _User["pet_level"].ToString();

                // The sprite name is the image name plus a suffix, so an image name "abc" selects
                // the sprite "abc_Img".
                RewardPetImg.spriteName = string.Format("{0}_Img", pet_imgname);
                RewardPetNameLB.text = pet_name;
                RewardPetLevelLB.text = pet_level;

                // Plays the same effect index and position that UnLimitResult uses.
                _effManager.EffectSelect(11, PetEffectPosition);

                RewardPetPanel.SetActive(true);

                LoadingPanel.SetActive(false);

                if (GMNewItemSelect._isGameRepeatOn) {
                    StartCoroutine(GameRepeatStart());
                }
            } else {
                Debug.Log("[GMNewPet] PetCombinResult() : 정보 없음");
                LoadingPanel.SetActive(false);
            }
        } else {
            Debug.Log("오류 : " + _www.error);
            LoadingPanel.SetActive(false);
            // The same retry text is shown by every network failure path in this class.
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessagePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Closing the panel by hand clears the repeat flag. A GameRepeatStart that is already waiting
    /// sees the flag as false at its last check, so it does not replay.
    /// </summary>
    public void RewardPetClose() {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        GMNewItemSelect._isGameRepeatOn = false;
        RewardPetPanel.SetActive(false);
    }

    /// <summary>
    /// If repeat is on and the reward panel is open, it waits 4 s and hides the panel, then waits 5
    /// s more, about 9 s in all, and replays only if the flag is still set. The flag is read again
    /// after the waits because RewardPetClose or StageNoComplete can clear it meanwhile.
    /// WaitForSeconds counts scaled time, so at 2.0 speed the waits pass twice as fast, and at a
    /// time scale of 0 they never end.
    /// </summary>
    IEnumerator GameRepeatStart() {
        if (GMNewItemSelect._isGameRepeatOn) {
            if (RewardPetPanel.activeInHierarchy) {
                yield return new WaitForSeconds(4);
                RewardPetPanel.SetActive(false);
            }
        }

        yield return new WaitForSeconds(5);

        if (GMNewItemSelect._isGameRepeatOn) {
            ClickRePlay();
        }
    }

    /// <summary>
    /// Reports a cleared daily run with its ids, start and end times and play time. The times come
    /// from DateToString14.
    /// </summary>
    IEnumerator DayReward() {
        LoadingPanel.SetActive(true);

        PeltaTixSound.instance.JMDSM.Stop("BGM");
        PeltaTixSound.instance.ESE_COMM_MISSION_CLEAR.Play();

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("day_id", GMNewDailySelect._psiDayID);
        _form.AddField("day_level", GMNewDailySelect._psiDayLevel);
        _form.AddField("start_time", _startTime);
        _form.AddField("end_time", _endTime);
        _form.AddField("play_time", _playTime);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_DayReward_I.asp", _form);
        yield return _www;
        // The success panel opens only when there is no error and the request reports done.
        if (_www.error == null && _www.isDone) {
            DayResultPanel_Success.SetActive(true);
            LoadingPanel.SetActive(false);
        } else {
            Debug.Log("[" + _thisTag + "] DB 연결 오류 : " + _www.error);

            // An error containing the 500 server error text still opens the success panel. Any
            // other error shows the retry message instead.
            if (_www.error.Contains("500 Internal Server Error")) {
                DayResultPanel_Success.SetActive(true);
            } else {
                MessagePanel.SetActive(true);
                MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            }
            LoadingPanel.SetActive(false);
        }

        // Time is frozen after the reply whichever branch ran, so the scene buttons must restore
        // it.
        TimeManager(false);
    }

    /// <summary>
    /// Builds the failure result screen and reports the failed run. The success-side visuals are
    /// swapped for their failure versions first, and the labels are filled before the request, so
    /// the panel shown afterwards already has its content.
    /// </summary>
    IEnumerator StageNoComplete() {
        LoadingPanel.SetActive(true);

        //우선 모든 보상 요소를 실패에 관련된 요소로 교체한다.
        Reward_BG_S.SetActive(false);
        Reward_BG_F.SetActive(true);

        Reward_Special_S.SetActive(false);
        Reward_Special_F.SetActive(true);

        Reward_PlayerImg_S.gameObject.SetActive(false);
        Reward_PlayerImg_F.gameObject.SetActive(true);

        // A stage kind outside these three cases leaves the label's previous text in place, and
        // the next steps append to it.
        switch (GMNewStageMainMap._psiStageKind) {
            case GMNewStageMainMap.StageKind.CA:
                GameInfoLB.text = "아마존지역 ";
                break;
            case GMNewStageMainMap.StageKind.CM:
                GameInfoLB.text = "파와산지역 ";
                break;
            case GMNewStageMainMap.StageKind.CK:
                GameInfoLB.text = "아베니르지역 ";
                break;
        }

        // Appends the difficulty and colours the whole label for levels 1 to 4. For example, kind
        // CA, level 2 and ids 3 and 5 give the region name, the "normal" word and then "3-5", all
        // in yellow.
        switch (GMNewStageSelect._psiStageLevel) {
            case 1:
                GameInfoLB.text += "쉬움 ";
                GameInfoLB.color = Color.green;
                break;
            case 2:
                GameInfoLB.text += "보통 ";
                GameInfoLB.color = Color.yellow;
                break;
            case 3:
                GameInfoLB.text += "극악 ";
                GameInfoLB.color = Color.red;
                break;
            case 4:
                GameInfoLB.text += "보스 ";
                GameInfoLB.color = Color.cyan;
                break;
        }

        GameInfoLB.text += string.Format("{0}-{1}", GMNewStageSelect._psiStageID1, GMNewStageSelect._psiStageID2);
        // The format "#,###" turns 12345 into "12,345" but turns 0 into an empty string, so a run
        // with no gold or no exp shows a blank label.
        GoldTakeLB.text = string.Format("{0:#,###}", _goldNum);
        ExpTakeLB.text = string.Format("{0:#,###}", _userTakeExp);
        PlayTimeLB.text = _playTime;

        // The level, exp text and exp bar fill are copied from the in-game HUD, so the result
        // screen matches what the HUD showed last.
        Reward_PlayerLvLB.text = PlayerLvLB.text;
        Reward_PlayerExpLB.text = PlayerExpLB.text;
        Reward_PlayerExpFG.GetComponent<UISprite>().fillAmount = PlayerExpFG.GetComponent<UISprite>().fillAmount;

        //게임 시 선택한 플레이어에 관련된 이미지를 출력한다
        ObscuredString _reward_PlayerName = (string.Format("Player{0:0#}_{1:0#}", GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon));

        Reward_PlayerImg_F.sprite2D = Resources.Load("NewPlayer_Reward/Fail/" + _reward_PlayerName, typeof(Sprite)) as Sprite;

        // MakePixelPerfect resizes the widget to the newly assigned sprite's native size, so
        // sprites of different sizes are not stretched.
        Reward_PlayerImg_F.GetComponent<UIWidget>().MakePixelPerfect();

        PeltaTixSound.instance.JMDSM.Stop("BGM");
        PeltaTixSound.instance.JMDSM.Stop("MSE");
        PeltaTixSound.instance.ESE_COMM_MISSION_FAIL.Play();

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);

        _form.AddField("char_id", GMNewStageMainMap._psiStageKind);
        _form.AddField("stage_level", GMNewStageSelect._psiStageLevel);
        _form.AddField("stage_id1", GMNewStageSelect._psiStageID1);
        _form.AddField("stage_id2", GMNewStageSelect._psiStageID2);

        _form.AddField("start_time", _startTime);
        _form.AddField("end_time", _endTime);
        _form.AddField("play_time", _playTime);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StageNoComplete_I.asp", _form);
        yield return _www;
        if (_www.error == null && _www.isDone) {
            StageResultPanel2.SetActive(true);
            LoadingPanel.SetActive(false);
        } else {
            Debug.Log("[" + _thisTag + "] DB 연결 오류 : " + _www.error);

            // The same rule as DayReward applies: a 500 error still opens the result panel.
            if (_www.error.Contains("500 Internal Server Error")) {
                StageResultPanel2.SetActive(true);
            } else {
                MessagePanel.SetActive(true);
                MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            }
            LoadingPanel.SetActive(false);
        }

        // A failed run freezes time and ends auto repeat, so GameRepeatStart will not start
        // another run.
        TimeManager(false);
        GMNewItemSelect._isGameRepeatOn = false;
    }

    /// <summary>
    /// Saves an unlimited-mode score and reads back the best score and a result id from the first
    /// UserInfo entry. On success it does not hide the loading panel itself. UnLimitPlayResultRank,
    /// started with that id, hides it when the ranking arrives.
    /// </summary>
    IEnumerator UnLimitResult() {
        LoadingPanel.SetActive(true);

        PeltaTixSound.instance.JMDSM.Stop("BGM");
        PeltaTixSound.instance.JMDSM.Stop("MSE");
        PeltaTixSound.instance.ESE_COMM_MISSION_CLEAR.Play();

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("level_id", char_level);
        _form.AddField("char_id", GMNewHome._selectedPlayerKind);
        _form.AddField("unlimit_level_id", _unLimitLevelNum);
        _form.AddField("score", _goldNum);
        _form.AddField("play_time", _playTime);


        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserUnLimitPlaySave_UIS.asp", _form);
        yield return _www;
        if (_www.error == null && _www.isDone) {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            JsonData _User = _UserInfo[0];
            ObscuredInt _bestScore = Convert.ToInt32(_User["score_best"].ToString());
            ObscuredInt _unlimitID = Convert.ToInt32(_User["unlimit_id"].ToString());

            BestScoreLB.text = string.Format("{0:#,###}",_bestScore);
            PresentScoreLB.text = string.Format("{0:#,###}",_goldNum);
            // The level is shown against a fixed 100, so level 37 reads "37/100".
            PresentLevelLB.text = string.Format("{0}/{1}", _unLimitLevelNum, 100);
            PlayerTimeLB.text = _playTime;
            PlayerLevelLB.text = string.Format("{0}", char_level);
            UnLimitPlayerExpLB.text = PlayerExpLB.text;
            UnLimitPlayerExpFG.GetComponent<UISprite>().fillAmount = PlayerExpFG.GetComponent<UISprite>().fillAmount;
            _effManager.EffectSelect(11, PetEffectPosition);

            UnLimitResultPanel.SetActive(true);

            StartCoroutine(UnLimitPlayResultRank(_unlimitID));

        } else {
            Debug.Log(_thisTag + " UnLimitResult() DB 연결 오류 : " + _www.error);

            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";

            MessagePanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys every object carrying the tag. UnLimitPlayResultRank uses it to clear old ranking
    /// rows before it builds new ones.
    /// </summary>
    void ItemDataDelete(ObscuredString _tag) {
        GameObject[] bullet = GameObject.FindGameObjectsWithTag(_tag);

        for (int i = 0; i < bullet.Length; i++) {
            if (bullet.Length > 0) {
                DestroyObject(bullet[i]);
            }
        }
    }

    /// <summary>
    /// Resets the ranking list, asks the server for the ranking tied to the saved result, and
    /// builds one row per entry. The grid is repositioned once, after all the rows exist. An empty
    /// list keeps the cleared grid and hides the loading panel.
    /// </summary>
    IEnumerator UnLimitPlayResultRank(ObscuredInt _unLimit_id) {
        ItemDataDelete("UnLimitUnit");
        ResultUnLimitRankSV.GetComponent<UIScrollView>().ResetPosition();

        WWWForm _form = new WWWForm();
        _form.AddField("unlimit_id", _unLimit_id);
        _form.AddField("id", GMNewHome._googleID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserResultUnLimitRanking_S.asp", _form);
        yield return _www;
        if (_www.error == null) {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            ObscuredInt _count = _UserInfo.Count;

            if (_count != 0) {

                for (int i = 0; i < (int)_count; i++) {
                    JsonData _User = _UserInfo[i];

                    ObscuredInt _playRank = Convert.ToInt32(_User["play_rank"].ToString());
                    ObscuredInt _unlimitCharID = Convert.ToInt32(_User["char_id"].ToString());
                    ObscuredString _userName = _User["name"].ToString();
                    ObscuredInt _unlimitScore = Convert.ToInt32(_User["score_best"].ToString());

                    GameObject makeUnit = Instantiate(ResultUnLimitRankUnit, ResultUnLimitRankGrid.transform.position, Quaternion.identity) as GameObject;

                    // The zero-padded index names row 7 "Rank007", so name order matches entry
                    // order for up to 1000 rows.
                    makeUnit.gameObject.name = string.Format("Rank{0:000}", i);
                    // Local scale and position are reset after parenting so that each row sits at
                    // the grid's origin with unit scale before Reposition lays the rows out.
                    makeUnit.transform.parent = ResultUnLimitRankGrid.transform;
                    makeUnit.transform.localScale = Vector3.one;
                    makeUnit.transform.localPosition = Vector3.zero;

                    NewResultUnLimitRankUnit NewResultUnLimitRankUnit = makeUnit.GetComponent<NewResultUnLimitRankUnit>();
                    NewResultUnLimitRankUnit.ItemSetting(_playRank, _unlimitCharID, _userName, _unlimitScore);
                }
                ResultUnLimitRankGrid.GetComponent<UIGrid>().Reposition();
            }
            LoadingPanel.SetActive(false);
        } else {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessagePanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Removes '-', ':' and 'T', so a "yyyy-MM-ddTHH:mm:ss" text becomes the 14-digit
    /// "yyyyMMddHHmmss". The result is stored as the start or end time that the result forms send.
    /// </summary>
    public void DateToString14(string _date, bool _isStart) {
        if (_isStart) {
            _startTime = _date.Replace("-", string.Empty).Replace(":", string.Empty).Replace("T", string.Empty);
        } else {
            _endTime = _date.Replace("-", string.Empty).Replace(":", string.Empty).Replace("T", string.Empty);
        }
    }

    /// <summary>
    /// When _isPause is set, the click opens the state panel and stops time. Otherwise it closes
    /// the panel and resumes time. The flag is flipped afterwards, so successive calls alternate.
    /// </summary>
    public void ClickPauseBtn() {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        if (_isPause) {
            StageStateSelectPanel.SetActive(true);
            TimeManager(false);
        } else {
            StageStateSelectPanel.SetActive(false);

            TimeManager(true);
        }
        _isPause = !_isPause;
    }

    /// <summary>
    /// True sets the running speed, false stops time. The normal speed is 1.1 rather than 1.0, and
    /// 2.0 is used when the double-speed option is on.
    /// </summary>
    public void TimeManager(ObscuredBool _isTimeScaleOff) {
        if (_isTimeScaleOff) {
            if (_timeScale2xOn)
                _timeValue = 2.0f;
            else
                _timeValue = 1.1f;

            Time.timeScale = _timeValue;
        } else {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Resumes the game by running the pause toggle once more.
    /// </summary>
    public void GameContinue() {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        ClickPauseBtn();
    }
    /// <summary>
    /// Only battle mode sets a scene here. Battle mode 0 is passed to the rank scene, while
    /// ClickRePlay passes 1.
    /// </summary>
    public void GameBeforeBtn() {
        LoadingPanel.SetActive(true);

        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        switch (GMNewItemSelect._pssModeName) {
            case "battle":
                GMNewBattleRank._psiBattleMode = 0;
                SceneManager.LoadSceneAsync("500_BattleRank");
                break;
        }
    }
    /// <summary>
    /// Time scale is restored to 1 because the pause and result paths leave it at 0. Repeat is
    /// cleared only in stage mode.
    /// </summary>
    public void GameMain() {
        LoadingPanel.SetActive(true);
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        Time.timeScale = 1;
        if (GMNewItemSelect._pssModeName == "stage") {
            GMNewItemSelect._isGameRepeatOn = false;
        }
        SceneManager.LoadSceneAsync("01_NewHomeScene");
    }

    public void ClickStoryMain() {

        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        Time.timeScale = 1;

        LoadingPanel.SetActive(true);

        // Each mode returns to its own selection screen. Leaving from stage mode also ends auto
        // repeat.
        switch (GMNewItemSelect._pssModeName) {
            case "story":
                SceneManager.LoadSceneAsync("100_StoryStageSelect");
                break;
            case "stage":
                GMNewItemSelect._isGameRepeatOn = false;
                SceneManager.LoadSceneAsync("201_StageSelect");
                break;
            case "daily":
                SceneManager.LoadSceneAsync("300_DailySelect");
                break;
        }
    }

    /// <summary>
    /// Story, stage and daily modes all return to item selection. The repeat flag is left
    /// unchanged, so GameRepeatStart can use this to chain runs.
    /// </summary>
    public void ClickRePlay() {

        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

        Time.timeScale = 1;

        LoadingPanel.SetActive(true);

        switch (GMNewItemSelect._pssModeName) {
            case "story":
                SceneManager.LoadSceneAsync("101_ItemSelect");
                break;
            case "stage":
                SceneManager.LoadSceneAsync("101_ItemSelect");
                break;
            case "daily":
                SceneManager.LoadSceneAsync("101_ItemSelect");
                break;
            case "UnLimit":
                SceneManager.LoadSceneAsync("401_UnLimitStageRank");
                break;
            case "battle":
                GMNewBattleRank._psiBattleMode = 1;
                SceneManager.LoadSceneAsync("500_BattleRank");
                break;
        }
    }

    /// <summary>
    /// The post tab index and the return scene are set on static fields before loading, so the post
    /// scene opens on tab 4 and knows where to go back.
    /// </summary>
    public void ClickRewardChectPostGo() {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        LoadingPanel.SetActive(true);

        GMNewPost._psiPostTabIndex = 4;
        GMNewPost._pssPostBeforeSceneName = "101_ItemSelect";

        SceneManager.LoadSceneAsync("30_NewPost");
    }

    /// <summary>
    /// The loading panel is shown before Application.Quit so that no other button can be used while
    /// the app closes.
    /// </summary>
    public void ConnectionKillMessageClose() {
        //닫기 버튼을 누르면 강제 종료
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        LoadingPanel.SetActive(true);

        ConnectKillMessagePanel.SetActive(false);

        Application.Quit();
    }

    /// <summary>
    /// Hides the shared message panel that the network error paths open.
    /// </summary>
    public void ClickMessageBoxClose()
    {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
        MessagePanel.SetActive(false);
    }

}
