/*
 * Runs a paged story prologue: book images are shown one at a time through the arrow buttons, and
 * stepping past the last image finishes the story. At start two server requests run side by side,
 * one checking for a duplicate login with the same account and recording the start time, the other
 * loading the story title, reward sprite and reward count for the result panel. Update accumulates
 * play time until the finish, when the start, end and play times are posted and the reply picks
 * the result background. The result panel's button loads the story selection scene, and the
 * duplicate-login message's button quits the application.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;


public class NewStagePrologue_01 : MonoBehaviour {

    [Header("[BG]")]
    public GameObject BG;

    [Header("[Book Img]")]
    public GameObject[] BookImgs;

    [Header("[방향키]")]
    public GameObject[] RightArrowBtns;
    public GameObject[] LeftArrowBtns;

    [Header("[Stage Result]")]
    public GameObject StageResultPanel_Success;

    public GameObject StageResultBG;
    public GameObject StageResultBG2;

    public UISprite ResultsImg_S;

    public UISprite ResultsImg_I;
    public UISprite ResultsImg_M;
    public UILabel ResultsLB;
    public UILabel Success_StoryResultLB;

    [Header("[Default]")]
    public GameObject LoadingPanel;

    public GameObject MessagePanel;
    public UILabel MessageLB;
    public GameObject ConnectionKillMessagePanel;
    public UILabel ConnectionKillMessageLB;

    /// <summary>
    /// _startTime and _endTime hold the 14-digit strings built by DateToString14, and _playTime
    /// holds the "mm:ss" text sent with the reward request.
    /// </summary>
    private string _startTime; //스토리 타임 체크 변수
    private string _endTime; //스토리 타임 체크 변수
    private string _playTime; //스토리 타임 체크 변수
    /// <summary>
    /// Seconds accumulated within the current minute; PlayTimeCal resets it to zero each time the
    /// minute counter advances.
    /// </summary>
    private float _playTimeTemp;
    private int _playTimeMin;
    private int _playTimeSec;
    /// <summary>
    /// Set by MissionClear so Update stops counting, freezing the minute and second values that
    /// StoryStageReward formats.
    /// </summary>
    private bool _isPlayEnd;

    /// <summary>
    /// Filled only by StoryInfo; if that request fails or returns no rows it stays null, and the
    /// result text then starts with nothing in place of the title.
    /// </summary>
    private string _StoryTitle; //스토리 제목

    protected string _thisTag = "NewStagePrologue_01 ";

    /// <summary>
    /// If BookImgs is empty, index 0 is already out of range, so MissionClear and its reward
    /// request start here, before Start runs.
    /// </summary>
    private void Awake () {
        StageResultPanel_Success.SetActive (false);
        BG.SetActive (true);
        SelectBookImgDisplay (0); //초기화면 설정
    }

    private void Start () {
        // Both coroutines run at once and share LoadingPanel, so the panel is hidden as soon as
        // whichever request finishes first completes.
        StartCoroutine (LoginCheck ());
        StartCoroutine (StoryInfo ());
    }


    /// <summary> 동일계정 중복 로그인 확인 </summary>
    private IEnumerator LoginCheck () {
        LoadingPanel.SetActive (true);

        WWWForm _form = new WWWForm ();
        _form.AddField ("id", GMNewHome._googleID);
        _form.AddField ("phone_id", GMNewHome._phoneID);
        WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
        yield return _www;

        if (_www.error == null) {
            // The reply must be JSON with a UserInfo array; only its first element is read, so an
            // empty array or a missing key throws and ends the coroutine with the loading panel
            // still shown.
            JsonData _Json = JsonMapper.ToObject (_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];
            int _resultVal = Convert.ToInt32 (_User["resultVal"].ToString ());
            // Any value other than 1 shows the connection-kill panel, whose close button quits the
            // application.
            if (_resultVal != 1) {
                PeltaTixSound.instance.ESE_COMM_ALERT.Play ();
                ConnectionKillMessageLB.text = "Error Code : 00001" + "\n\n" + "동일 계정으로 접속된 사용자가 있습니다" + "\n" + "접속을 중단합니다";
                ConnectionKillMessagePanel.SetActive (true);
                LoadingPanel.SetActive (false);
            } else {
                // The start time is recorded only when the duplicate-login check returns 1. On any
                // other outcome _startTime stays null, and StoryStageReward sends an empty value.
                DateToString14 (DateTime.Now.ToString ("s"), true); //스토리 starttime기록
                LoadingPanel.SetActive (false);
            }
        } else {
            PeltaTixSound.instance.ESE_COMM_ALERT.Play ();
            Debug.Log ("오류 : " + _www.error);
            MessageLB.text = "[00002] " + "통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
            MessagePanel.SetActive (true);
            LoadingPanel.SetActive (false);
        }
    }

    /// <summary> 스토리 보상 정보 </summary>
    private IEnumerator StoryInfo () {
        LoadingPanel.SetActive (true);

        WWWForm _form = new WWWForm ();
        _form.AddField ("char_id", GMNewHome._selectedPlayerKind);
        _form.AddField ("story_id", GMStoryStageSelect._storyID);
        WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StoryKindTitleRewardInfo_S.asp", _form);
        yield return _www;

        string _storyRewardImg = string.Empty;
        int _storyRewardKind = 0;
        int _storyRewardCnt = 0;

        if (_www.error == null) {
            JsonData _Json = JsonMapper.ToObject (_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            int _count = _UserInfo.Count;

            if (_count != 0) {
                JsonData _User = _UserInfo[0];
                _StoryTitle = _User["story_title"].ToString ();
                _storyRewardKind = Convert.ToInt32 (_User["story_reward_kind"].ToString ());
                _storyRewardCnt = Convert.ToInt32 (_User["story_reward_cnt"].ToString ()); //보상수
                _storyRewardImg = _User["story_reward_img"].ToString (); //보상 이미지명

                // Reward kind picks one of three sprites: 4 or below uses S, 5 uses I, 6 uses M; a
                // higher value changes no sprite or visibility, yet the count label is still
                // written below.
                if (_storyRewardKind <= 4) {
                    ResultsImg_S.spriteName = _storyRewardImg;

                    ResultsImg_S.gameObject.SetActive (true);
                    ResultsImg_I.gameObject.SetActive (false);
                    ResultsImg_M.gameObject.SetActive (false);

                } else if (_storyRewardKind == 5) { //I카드
                    ResultsImg_I.spriteName = _storyRewardImg;

                    ResultsImg_S.gameObject.SetActive (false);
                    ResultsImg_I.gameObject.SetActive (true);
                    ResultsImg_M.gameObject.SetActive (false);

                } else if (_storyRewardKind == 6) { //M카드
                    ResultsImg_M.spriteName = _storyRewardImg;

                    ResultsImg_S.gameObject.SetActive (false);
                    ResultsImg_I.gameObject.SetActive (false);
                    ResultsImg_M.gameObject.SetActive (true);
                }

                ResultsLB.text = _storyRewardCnt.ToString ();
            } else {
                Debug.Log (_thisTag + "] StoryInfo : 정보 없음");
            }

            LoadingPanel.SetActive (false);
        } else {
            Debug.Log (_thisTag + "] 요류 : " + _www.error);
            MessageLB.text = "서버 연결에 문제가 있습니다" + "\n\n" + "다시 시도해주세요";
            MessagePanel.SetActive (true);
            LoadingPanel.SetActive (false);
        }
    }


    /// <summary> 오른쪽 버튼 누른 경우 </summary>
    public void RightBtnClick (GameObject RightBtn) {
        // Stays 0 if the clicked object is not in RightArrowBtns, which makes the call show image
        // 1.
        int i = 0;

        //어느 버튼이 불렸는지 찾습니다.
        for (int k = 0; k < RightArrowBtns.Length; k++) {
            // The loop does not break, so if the same object appears twice the last matching index
            // wins.
            if (RightArrowBtns[k] == RightBtn) {
                i = k;
                PeltaTixSound.instance.ESE_STORY_PAGE.Play ();
            }
        }

        //오른쪽 버튼을 눌렀으니, 불려진 버튼의 index번호 + 1에 해당하는 텍스트 이미지를 출력합니다. 
        SelectBookImgDisplay (i + 1);
    }


    /// <summary> 왼쪽 버튼 누른 경우 </summary>
    public void LeftBtnClick (GameObject LeftBtn) {
        int i = 0;
        for (int k = 0; k < LeftArrowBtns.Length; k++) {
            if (LeftArrowBtns[k] == LeftBtn) {
                i = k;
                PeltaTixSound.instance.ESE_STORY_PAGE.Play ();
            }
        }
        // No offset is added here, unlike RightBtnClick: the left button at index k shows image k.
        SelectBookImgDisplay (i);
    }

    /// <summary> 보여 줄 이미지 index에 해당하는 이미지 출력 </summary>
    private void SelectBookImgDisplay (int _index) {
        //리스트의 영역을 벗어났다는 것은 마지막 텍스트 이미지 출력까지 끝났다는 의미입니다.
        if (_index >= BookImgs.Length) {
            // Reaching past the end is the only path to MissionClear.
            MissionClear ();

        } else {
            // Exactly one image stays active; every other entry is hidden on each call.
            for (int k = 0; k < BookImgs.Length; k++) {
                if (k == _index) {
                    //_index에 해당하는 인덱스만 이미지를 출력합니다.
                    BookImgs[k].SetActive (true);
                } else {
                    BookImgs[k].SetActive (false);
                }
            }
        }
    }


    /// <summary>
    /// DateTime's "s" format gives yyyy-MM-ddTHH:mm:ss; removing "-", ":" and "T" leaves
    /// yyyyMMddHHmmss, fourteen digits. The flag chooses whether the start or the end field
    /// receives it.
    /// </summary>
    private void DateToString14 (string _date, bool _isStart) {
        if (_isStart) {
            _startTime = _date.Replace ("-", string.Empty).Replace (":", string.Empty).Replace ("T", string.Empty);
        } else {
            _endTime = _date.Replace ("-", string.Empty).Replace (":", string.Empty).Replace ("T", string.Empty);
        }
    }


    #region >>>>> 게임플레이 시간 체크

    private void Update () {
        if (!_isPlayEnd) {
            PlayTimeCal ();
        }
    }

    private void PlayTimeCal () {
        _playTimeTemp += Time.deltaTime;
        // Seconds are the whole part of the accumulator; once they pass 59 the minute count rises
        // and the accumulator restarts at zero, dropping any fraction past the boundary.
        _playTimeSec = (int) _playTimeTemp; //초 설정    
        if (_playTimeSec > 59) {
            _playTimeMin++;
            _playTimeTemp = 0;
        }
    }

    #endregion

    /// <summary>
    /// 미션 클리어
    /// </summary>
    private void MissionClear () {
        // Set before anything else so the counters stop changing before StoryStageReward reads
        // them.
        _isPlayEnd = true;
        DateToString14 (DateTime.Now.ToString ("s"), false); //스토리 endtime기록
        StartCoroutine (StoryStageReward ()); //스토리 스테이지 클리어 처리
    }

    /// <summary> 스토리 스테이지 완료 보상 처리 </summary>
    private IEnumerator StoryStageReward () {
        LoadingPanel.SetActive (true);

        // Two-digit padding, so 2 minutes and 7 seconds become "02:07".
        _playTime = string.Format ("{0:00}:{1:00}", _playTimeMin, _playTimeSec); //걸린시간기록

        WWWForm _form = new WWWForm ();
        _form.AddField ("id", GMNewHome._googleID);
        _form.AddField ("char_id", GMNewHome._selectedPlayerKind);
        _form.AddField ("story_id", GMStoryStageSelect._storyID);
        _form.AddField ("start_time", _startTime ?? string.Empty);
        // _endTime is always set by MissionClear just before this coroutine starts.
        _form.AddField ("end_time", _endTime);
        _form.AddField ("play_time", _playTime);

        WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StoryStageReward_UI.asp", _form);
        yield return _www;

        // On this path the reply must again hold a UserInfo array with at least one element, or
        // the parse throws.
        if (_www.error == null && _www.isDone) {
            JsonData _Json = JsonMapper.ToObject (_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            JsonData _User = _UserInfo[0];
            string _resultVal = _User["resultVal"].ToString ();
            // A reply of "y" shows StageResultBG; any other value shows StageResultBG2.
            if (_resultVal == "y") { //최초 완료한 경우와 이미 완료한 스토리를 다시 들어 온 경우를 구별하기 위한 사용 
                StageResultBG.SetActive (true);
                StageResultBG2.SetActive (false);
            } else {
                StageResultBG.SetActive (false);
                StageResultBG2.SetActive (true);
            }
            Success_StoryResultLB.text = _StoryTitle + "\n\n" + "스토리를 완료했습니다" + "\n" + "스토리 메인 화면으로 이동합니다";
            StageResultPanel_Success.SetActive (true);
            LoadingPanel.SetActive (false);

        } else {

            PeltaTixSound.instance.ESE_COMM_ALERT.Play ();
            Debug.Log (_thisTag + "] DB 연결 오류 : " + _www.error);
            // Unlike the duplicate-login case the scene stays open, and the result panel is not
            // shown.
            MessagePanel.SetActive (true);
            MessageLB.text = "서버와 연결이 끊어졌습니다" + "\n" + "다시 시작해 주세요";
            LoadingPanel.SetActive (false);
        }
    }


    /// <summary> 스토리 완료 후 -> 스토리 메인으로 보낸다 </summary>
    public void StoryMainGo () {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play ();

        LoadingPanel.SetActive (true);
        StageResultPanel_Success.SetActive (false);

        // LoadingPanel stays visible until the loaded scene replaces this one.
        SceneManager.LoadSceneAsync ("100_StoryStageSelect");
    }

    /// <summary> 메시지 충 Close Click </summary>
    public void MessageBoxClose () {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play ();
        // Only hides the message; neither failed request is sent again.
        MessagePanel.SetActive (false);
    }

    /// <summary> 중복 로그인 후 초기화 하기 위해 메시지 충 Close button </summary>
    public void ConnectionKillMessageClose () {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play ();
        LoadingPanel.SetActive (true);
        ConnectionKillMessagePanel.SetActive (false);
        // Application.Quit does nothing inside the Unity editor, so there the loading panel simply
        // stays visible.
        Application.Quit ();
    }
}
