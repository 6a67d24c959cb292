/*
 * Shows a hall-of-fame list. On start it asks the server whether this account's phone ID matches
 * the current session, and only on a result of 1 does it request the list of kind "1" and build
 * one HonorUnit row per entry under the grid. Both requests show LoadingPanel while waiting and
 * hide it on every outcome, and they share one message box for network errors. A duplicate-login
 * result opens a panel whose close button quits the app. The close button, the back button and the
 * Escape key load another scene asynchronously.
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

public class GMNewHonor : MonoBehaviour {

	// ******************************************************
	// public 변수
	// ******************************************************
	public Transform 		HonorSV;				
	public GameObject 		HonorGrid;			
	public GameObject 		HonorUnit;			
    public GameObject       MessageBoxPanel;    
    public UILabel          MessageLB;      
    public GameObject       ConnectionKillMessagePanel;    
    public UILabel          ConnectionKillMessageLB;    
	public GameObject 		LoadingPanel;			

	// ******************************************************
	// static 변수
	// ******************************************************
    public static ObscuredString _pssHonorBeforeSceneName;         

    // ******************************************************
	// protected 변수
	// ******************************************************	
    protected ObscuredString _thisTag = "[GMNewHonor]"; 

	/// <summary>
	/// Time.timeScale is global, so a pause left over from an earlier scene would otherwise carry
	/// into this one.
	/// </summary>
	void Awake(){
        // 정상화
        Time.timeScale = 1.0f;
    }
    void Start () {
        StartCoroutine(LoginCheck());
    }
	void Update () {   
	    // On Android the hardware back button arrives as Escape, so it acts like the on-screen
	    // back button.
	    if (Input.GetKeyDown(KeyCode.Escape)) {
            ClickBackBtn(); 
        }
	}
    // ############################################################
	// 접속 체크
	// ############################################################
	IEnumerator LoginCheck() {
		LoadingPanel.SetActive(true);

        // Wait for URL to load
        WWWForm _form = new WWWForm();
		// The server checks this account id and phone id pair to detect the same account logged in
		// from another device.
		_form.AddField("id", GMNewHome._googleID); 
		_form.AddField("phone_id", GMNewHome._phoneID); 
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp",_form);
        yield return _www;

        if (_www.error == null) {
			JsonData _Json		= JsonMapper.ToObject(_www.text); 
			JsonData _UserInfo	= _Json["UserInfo"];
			// Only the first entry of UserInfo is read, since this response carries a single
			// result record.
			JsonData _User		= _UserInfo[0];
			ObscuredInt _resultVal 		= System.Convert.ToInt32(_User["resultVal"].ToString());

			// Any value other than 1, for example 0 or 2, is treated as a duplicate login, and the
			// list is never requested.
			if(_resultVal != 1) {
                LoadingPanel.SetActive(false);
            	ConnectionKillMessageLB.text = "Error Code : 00001\n\n" + "동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
                ConnectionKillMessagePanel.SetActive(true);
            }else {
                LoadingPanel.SetActive(false);
				StartCoroutine(HonorInfo("1")); 
            }
        } else 
        {
			Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }
    // 기존 아이템 데이터 제거
    void ItemDataDelete() {
		// FindGameObjectsWithTag only returns active objects, so rows must carry the HonorUnit tag
		// to be cleared before a reload.
		GameObject[] _SetItem = GameObject.FindGameObjectsWithTag("HonorUnit");
		for(int i = 0; i < _SetItem.Length; i++) {
			if (_SetItem.Length > 0) {
				Destroy(_SetItem[i]);
			}
		}
	}
    // ############################################################
	// 명예의 전당 정보 
	// ############################################################
	IEnumerator HonorInfo(ObscuredString _honorKind) {
        LoadingPanel.SetActive(true);

        // Wait for URL to load
        WWWForm _form = new WWWForm();
		_form.AddField("kind", _honorKind); 
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_HonorKindList_S.asp",_form);
        yield return _www;

        if (_www.error == null) {
			JsonData _Json		= JsonMapper.ToObject(_www.text); 
			JsonData _UserInfo	= _Json["UserInfo"];
			// When the list is empty, the rows already on screen are kept and only a log line is
			// written.
			ObscuredInt _count 		= _UserInfo.Count;

			if(_count > 0) {
                // 데이터 초기화
                ItemDataDelete();
                // 스크롤 초기화
                HonorSV.GetComponent<UIScrollView>().ResetPosition();

                for (int _i = 0; _i < _count; _i++) {
                    JsonData _User		    = _UserInfo[_i]; 
                    ObscuredString _title   = _User["title"].ToString();
                    ObscuredString _name    = _User["name"].ToString();
                    ObscuredInt _score 	    = System.Convert.ToInt32(_User["score"].ToString());
                    ObscuredInt _charID 	= System.Convert.ToInt32(_User["char_id"].ToString());

                    GameObject makeUnit = Instantiate(HonorUnit, HonorGrid.transform.position, Quaternion.identity) as GameObject;
                    // The row index is zero-padded to three digits, so index 7 becomes
                    // "Honor_007".
                    makeUnit.gameObject.name = string.Format("Honor_{0:000}",_i);

                    // The unit is parented first and its local scale and position are then reset,
                    // so it takes the grid's space. The UIGrid.Reposition call after the loop lays
                    // the rows out.
                    makeUnit.transform.parent           = HonorGrid.transform;
                    makeUnit.transform.localScale       = Vector3.one;
                    makeUnit.transform.localPosition    = Vector3.zero;

                    NewHonorUnit NewHonorUnit        = makeUnit.GetComponent<NewHonorUnit>();
                    NewHonorUnit.HonorSetting(
                        _title,
                        _name,
                        _score,
                        _charID
                    );  
                }
				HonorGrid.GetComponent<UIGrid>().Reposition();
				LoadingPanel.SetActive(false);
            } else 
            {
				Debug.Log("정보없음 : " + _www.text);
				LoadingPanel.SetActive(false);
			}
		} else 
        {
			Debug.Log("오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessageBoxPanel.SetActive(true);
            LoadingPanel.SetActive(false);
		}
    }
    // ############################################################
	// 버튼 선언
	// ############################################################
	// X버튼
	public void ClickCloseBtn() {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play ();

		LoadingPanel.SetActive(true);
        // Returns to the scene named in the static _pssHonorBeforeSceneName, whereas the back
        // button always goes to the home scene.
        SceneManager.LoadSceneAsync(_pssHonorBeforeSceneName);
    }
	// 뒤로가기
	public void ClickBackBtn() {
        PeltaTixSound.instance.ESE_COMM_CLICK.Play ();

		LoadingPanel.SetActive(true);
        SceneManager.LoadSceneAsync("01_NewHomeScene");
    }
    // ############################################################
	// 메시지 박스 관련
	// ############################################################
	public void MessageBoxClose() {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play ();

		MessageBoxPanel.SetActive(false);
	}
    // 동시 로그인 차단
    public void ConnectionKillMessageClose() {
        PeltaTixSound.instance.ESE_COMM_CLOSE.Play ();

		LoadingPanel.SetActive(true);
        ConnectionKillMessagePanel.SetActive(false);
        // Quits the app rather than returning anywhere, so a duplicate session cannot continue
        // past this panel.
        Application.Quit();
	}
}
