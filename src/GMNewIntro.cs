/*
 * Runs the launch sequence. It applies the saved screen-sleep option and asks the server for the
 * current game version. If this build is older, it shows an update panel; otherwise it shows two
 * images three seconds apart and then loads the Google ID check scene. HTTP_IP_VerCheck is the
 * public server base that other scenes, such as the hall-of-fame scene, use to build their request
 * URLs.
 */
using LitJson;

using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Common;

public class GMNewIntro : MonoBehaviour {

    // ******************************************************
	// public 변수
	// ******************************************************
    public GameObject       VersionCheckObj;
    public UILabel          VersionContentsLB;
    public GameObject       MessageBoxObj;
    public UILabel          MessageLB;
    public GameObject       PresentImg;
    public GameObject       NextImg;
    public GameObject       LoadingPanel;

	// ******************************************************
	// static 변수
	// ******************************************************
    public static ObscuredString HTTP_IP_VerCheck = "http://ap.game-server.example/";
    /// <summary>
    /// The dotted version string is kept for display, and _thisGameVer holds the same version as
    /// plain digits for numeric comparison.
    /// </summary>
    public static ObscuredString _pssWFANVer = "1.08.01";  

    // ******************************************************
	// private 변수
	// ******************************************************
    private ObscuredString _thisGameVer = "10801";

	// ############################################################
	// 기본 함수
	// ############################################################
	void Start(){
        // If no saved options load, the screen is kept awake by default. Otherwise it is kept
        // awake only when the saved option is 1.
        if (NewSaveData.LoadOption()){
            if (NewSaveData._psiDisplayOffProtect == 1){
                Screen.sleepTimeout = SleepTimeout.NeverSleep;     // 화면 자동 어두워짐 방지
            }
        }else{
            Screen.sleepTimeout = SleepTimeout.NeverSleep; 
        }

        StartCoroutine(VersionCheck("WFAN"));
    }
    // 버전 체크
    IEnumerator VersionCheck(ObscuredString _gameName) {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("game_name", _gameName); 

        // Wait for URL to load
        WWW _www = new WWW(HTTP_IP_VerCheck + "games/WFAN/WFAN_PresentGameVerInfo.asp", _form);
        yield return _www;

        if (_www.error == null) {
            JsonData _Json          = JsonMapper.ToObject(_www.text); 
            JsonData _UserInfo      = _Json["UserInfo"];
            JsonData _User          = _UserInfo[0];

            string _gameVer = _User["game_ver"].ToString();
            // Underscores are stripped before parsing, so a server value of "1_08_02" becomes
            // 10802.
            ObscuredInt _gameVerCheck = System.Convert.ToInt32(_gameVer.Replace("_", string.Empty));
            ObscuredInt _thisGameVerCheck = System.Convert.ToInt32(_thisGameVer);

            // An equal or newer local build passes. For example, local 10801 against server 10801
            // continues, but against 10802 it shows the update contents.
            if(_thisGameVerCheck >= _gameVerCheck) {
                LoadingPanel.SetActive(false);
                VersionCheckObj.SetActive(false);
                StartCoroutine(NextImgGo());
            }else {
                VersionContentsLB.text = string.Format("{0}",_User["game_update_contents"].ToString());
                VersionCheckObj.SetActive(true);
                VersionCheckObj.transform.localPosition = Vector3.zero;
                LoadingPanel.SetActive(false);
            }
        } else {
            Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxObj.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }
    // 버전 업데이트
    public void GameVersionUpdate() {
        LoadingPanel.SetActive(false);

        if(Application.platform == RuntimePlatform.Android){
            // Android opens the native store page and other platforms open the web page. The app
            // then quits so an outdated build cannot go on.
            Application.OpenURL("market://details?id=com.ELDAVEX.WFAN");
		}else {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.ELDAVEX.WFAN");
        }
        Application.Quit();
    }
    // ############################################################
	// 버튼 관련 함수
	// ############################################################
    public void ClickMessageBoxClose() {
        MessageBoxObj.SetActive(false);
    }
    // 다음 넘어가기
    IEnumerator NextImgGo() {
        // Each image stays on screen for three seconds before the next step.
        yield return new WaitForSeconds(3f);

        PresentImg.SetActive(false);
        NextImg.SetActive(true);

        yield return new WaitForSeconds(3f);

        // Login is reached automatically here, and GoGoogleIDCheck is also public so a button can
        // trigger it.
        GoGoogleIDCheck();
    }
    // 버튼 관련 함수
    // 로그인 페이지로 넘어감
    public void GoGoogleIDCheck() {
        LoadingPanel.SetActive(true);

        SceneManager.LoadSceneAsync("01_GoogleIDCheck");
    }
}
