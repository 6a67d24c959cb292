/*
 * Drives the opening screen: it shows the version label, starts push registration, and polls once
 * a second until a registration id is available, then posts that id with the player's Google id to
 * the server before revealing the touch-to-start image. Tapping through calls EnterMainHome, which
 * asks the server for notices and loads the notice scene when any exist, otherwise the home scene.
 * Escape opens an exit panel whose yes button disconnects from Google Play and quits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class GMNewMainDoor : MonoBehaviour {
    //이게(fun)게임화면에 가장 처음 보여지는 문 . 

    public GameObject LoadingPanel;
    public UILabel GameVerLB;
    public GameObject GameExitPanel;
    public GameObject TouchScreenImg;

	ObscuredString gcm_reg_id;

	// Use this for initialization
    void Start() {
        // The label gets a (Test) suffix only when the shared server base address equals the
        // hard-coded test address.
        if (GMNewIntro.HTTP_IP_VerCheck == "http://203.0.113.10:8888/") {
            GameVerLB.text = string.Format("Ver {0}(Test)", GMNewIntro._pssWFANVer);
        }
        else {
            GameVerLB.text = string.Format("Ver {0}", GMNewIntro._pssWFANVer);
        }
		LoadingPanel.SetActive (true);

		SA_Singleton<GoogleCloudMessageService>.Instance.RgisterDevice();
		// Polling starts one second after Start and repeats every second; it is cancelled only
		// once an id arrives.
		InvokeRepeating("CheckGoogleCloudMessageService", 1.0f, 1.0f);
    }

	void CheckGoogleCloudMessageService(){
		gcm_reg_id  = SA_Singleton<GoogleCloudMessageService>.Instance.registrationId;
		if(gcm_reg_id != null && gcm_reg_id != string.Empty){
			CancelInvoke("CheckGoogleCloudMessageService");
			StartCoroutine(UserGCMRegIDUpdate());
		}
		else if (!TouchScreenImg.activeSelf) {
			LoadingPanel.SetActive (false);
			TouchScreenImg.SetActive (true);
		}
	}


	IEnumerator UserGCMRegIDUpdate(){
		LoadingPanel.SetActive (true);

		WWWForm _form = new WWWForm();
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("gcm_reg_id", gcm_reg_id);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserCore_GCMRegID_U.asp", _form);
		yield return _www;

		// A failed upload is only logged; the touch image is shown either way.
		if (_www.error != null) {
			Debug.LogWarning ("[GMNewMainDoor] UserGCMRegIDUpdate() 오류 : " + _www.error);
		}

		LoadingPanel.SetActive (false);
		TouchScreenImg.SetActive (true);
	}

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            GameExitPanel.SetActive(true);
        }
    }

    public void EnterMainHome() {
        LoadingPanel.SetActive(true);
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        StartCoroutine(NewsInfo("1"));
    }

    IEnumerator NewsInfo(string _location) {
        WWWForm _form = new WWWForm();
        _form.AddField("news_location", _location);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_NoticeInfo.asp", _form);
        yield return _www;

        // Any entry in the UserInfo list routes to the notice scene; an empty list or a request
        // error goes straight to the home scene.
        if (_www.error == null) {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            ObscuredInt _count = _UserInfo.Count;
            if (_count > 0) {
                GMNewNotice._pssNoticeBeforeSceneName = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("01_NewNoticeScene");
            }
            else {
                SceneManager.LoadSceneAsync("01_NewHomeScene");
            }
        }
        else {
            Debug.Log("오류 : " + _www.error);
            SceneManager.LoadSceneAsync("01_NewHomeScene");
        }
	
    }

    public void ClickGameExitNoBtn() {
        PeltaTixSound.instance.ESE_COMM_BTN_NO.Play();
        GameExitPanel.SetActive(false);
    }

    public void ClickGameExitYesBtn() {
        PeltaTixSound.instance.ESE_COMM_BTN_YES.Play();
        LoadingPanel.SetActive(false);

        SA_Singleton<GooglePlayConnection>.Instance.Disconnect();

        Application.Quit();
    }


    public void ClickGameReviewBtn() {
        LoadingPanel.SetActive(false);
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        // On Android the market scheme opens the store app directly; other platforms use the web
        // store page.
        if (Application.platform == RuntimePlatform.Android) {
            Application.OpenURL("market://details?id=com.ELDAVEX.WFAN");
        }
        else {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.ELDAVEX.WFAN");
        }
    }

    public void ClickCafeBtn() {
        LoadingPanel.SetActive(false);
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        Application.OpenURL("http://community.example/cafe");
    }


}
