/*
 * Runs the missions screen: on start it asks the server whether this phone still holds the
 * account's session, and only then loads the player's currency totals and per-tab counts. One of
 * the four tabs is opened, its missions are fetched and rebuilt as unit objects under that tab's
 * grid, and each list fetch ends by refreshing the currency labels through MyInfo. Reward claims
 * post to the server and then refetch the tab held in _tabIndex, so that field has to track the
 * tab on display. The top plus buttons, back and settings load other scenes, first storing the
 * current scene name in the target class's static field.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class GMNewMission : MonoBehaviour {
	public UILabel Title;
	public UILabel ActionLB;
	public UILabel GoldLB;
	public UILabel FPointLB;
	public UILabel GamLB;
	public GameObject[] TabSelectImg;
	public GameObject TopContentsPoint;
	public GameObject[] TabContents;
	public Transform PostItemScrollView;
	public GameObject MissionUnit;
	public GameObject MissionUnit_Total;
	public GameObject[] TabNewImg;
	public GameObject RewardMessagePanel;
	public UILabel RewardMessageLB;
	public GameObject MessageBoxPanel;
	public UILabel MessageLB;
	public GameObject ConnectionKillMessageBoxObj;	// 동일계정 접속 메시지 팝업
	public UILabel ConnectionKillMessageLB;			// 동일계정 접속 메시지
	public GameObject LoadingPanel;

    ObscuredInt char_gold;	    // 골드
    ObscuredInt char_gam;	    // 감
    ObscuredInt char_action;    // 행동력
    ObscuredInt char_fpoint;    // 포인트
    ObscuredInt char_id;	    // 캐릭터 키
    ObscuredInt weapon_id;	    // 무기 키
    ObscuredInt level_id;		// 레벨


	/// <summary>
	/// Index 0–3 of the tab on display; set by TabNewInfo and TabClick and read after a reward
	/// claim to refetch that same tab.
	/// </summary>
	ObscuredInt _tabIndex;
	/// <summary>
	/// Base action plus charged extra action from the last MyInfo result, as shown in ActionLB.
	/// </summary>
	protected ObscuredInt _actionCnt;
	/// <summary>
	/// Name of the last clicked tab object; TabClick ignores a repeat click on it. It starts empty,
	/// so the first click always loads, and TabNewInfo's automatic selection does not set it, so
	/// clicking the preselected tab once reloads it.
	/// </summary>
	ObscuredString _beforeTabName = string.Empty;


	#region 미션종류 사전 
	static Dictionary<string, int> MISSION_CODE;

	static Dictionary<string, int> MISSION_REWARD_KIND;								// 보상 종류 사전
	#endregion

	// Use this for initialization
	void Start () {
		StartCoroutine (LoginCheck ());
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			ClickBackBtn();
		}
	}

	/// <summary>
	/// Nothing else on the screen is loaded until the server confirms this phone still holds the
	/// session; any resultVal other than 1 shows the duplicate-login popup, whose close handler
	/// quits.
	/// </summary>
	IEnumerator LoginCheck(){

		LoadingPanel.SetActive (true);

		WWWForm _form = new WWWForm();
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("phone_id", GMNewHome._phoneID);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
		yield return _www;
		
		if(_www.error == null){
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];

				JsonData _User = _UserInfo [0];
				ObscuredInt _resultVal = System.Convert.ToInt32 (_User ["resultVal"].ToString ());	// 1 :  접속중, 0 : 중단

				if (_resultVal != 1) {																// 연결 끊기
					LoadingPanel.SetActive (false);
					ConnectionKillMessageLB.text = "Error Code : 00001\n\n동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
					ConnectionKillMessageBoxObj.SetActive (true);
				} else {
					Title.text = "업  적";
					LoadingPanel.SetActive (false);
					// MyInfo and TabNewInfo run as separate coroutines, so their requests overlap
					// and either may toggle the shared loading panel first.
					StartCoroutine (MyInfo ());
					StartCoroutine (TabNewInfo());
				}

		}else{
			Debug.Log("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Fills the cached currency fields from the first UserInfo row and writes them to the labels;
	/// an empty list only logs and leaves the labels as they were.
	/// </summary>
	IEnumerator MyInfo() {
		LoadingPanel.SetActive (true);

		WWWForm _form = new WWWForm ();
		_form.AddField ("id", GMNewHome._googleID);

		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
		yield return _www;

		if (_www.error == null) {
			JsonData _Json = JsonMapper.ToObject (_www.text);
			JsonData _UserInfo = _Json ["UserInfo"];

			ObscuredInt _count = _UserInfo.Count;
			if (_count != 0) {
				JsonData _User = _UserInfo [0];
				char_id = System.Convert.ToInt32 (_User ["char_id"].ToString ());
				weapon_id = System.Convert.ToInt32 (_User ["weapon_id"].ToString ());
				char_gam = System.Convert.ToInt32 (_User ["gam"].ToString ());
				char_gold = System.Convert.ToInt32 (_User ["gold"].ToString ());
				char_action = System.Convert.ToInt32 (_User ["action"].ToString ());
				ObscuredInt char_action_plus = System.Convert.ToInt32 (_User ["action_plus"].ToString ());
				char_fpoint = System.Convert.ToInt32 (_User ["fpoint"].ToString ());
				level_id = System.Convert.ToInt32 (_User ["level_id"].ToString ());

				// For example action 30 and action_plus 5 give 35, and the #,##0 format prints
				// thousands separators, so 12345 shows as 12,345.
				_actionCnt = char_action + char_action_plus;	// 초당1회복 + 충전받은 행동력

				ActionLB.text = string.Format ("{0:#,##0}", _actionCnt);
				FPointLB.text = string.Format ("{0:#,##0}", char_fpoint);
				GoldLB.text = string.Format ("{0:#,##0}", char_gold);
				GamLB.text = string.Format ("{0:#,##0}", char_gam);

			} else {
				Debug.Log ("정보 없음");
			}

			LoadingPanel.SetActive (false);

		} else {
			Debug.Log("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Clears every tab selection, then reads four per-tab counts, lights a badge on each tab whose
	/// count is positive and opens one tab.
	/// </summary>
	IEnumerator TabNewInfo(){
		LoadingPanel.SetActive (true);
		TabInit ();

		WWWForm _form = new WWWForm();
		_form.AddField ("id", GMNewHome._googleID);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserMissionKindCheck_S.asp", _form);
		yield return _www;
		
		if(_www.error == null){

			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			if (_count > 0) {
				JsonData _User = _UserInfo[0];

				ObscuredInt _tab1 = System.Convert.ToInt32 (_User ["tab1Cnt"].ToString ());
				ObscuredInt _tab2 = System.Convert.ToInt32 (_User ["tab2Cnt"].ToString ());
				// The keys must match the server's spelling exactly, including the capital T in
				// the last two.
				ObscuredInt _tab3 = System.Convert.ToInt32 (_User ["Tab3Cnt"].ToString ());
				ObscuredInt _tab4 = System.Convert.ToInt32 (_User ["Tab4Cnt"].ToString ());

				_tabIndex = 0;


				// Later checks overwrite _tabIndex, so the last tab with a positive count is
				// opened: with tab1Cnt 2, tab3Cnt 1 and the others 0, badges light on tabs 0 and 2
				// and tab 2 opens; with all counts 0 the reset value 0 stays.
				if (_tab1 > 0) {
					TabNewImg [0].SetActive (true);
					_tabIndex = 0;
				}
				if (_tab2 > 0) {
					TabNewImg [1].SetActive (true);
					_tabIndex = 1;
				}
				if (_tab3 > 0) {
					TabNewImg [2].SetActive (true);
					_tabIndex = 2;
				}
				if (_tab4 > 0) {
					TabNewImg [3].SetActive (true);
					_tabIndex = 3;
				}

				TabSelectImg [_tabIndex].SetActive (true);
				TabContents [_tabIndex].SetActive (true);
				
				LoadingPanel.SetActive (false);
				
				// 해당 탭의 컨텐츠들도 불러와 준다.
				StartCoroutine(GetUserMission(_tabIndex));
				
			}else{
				// With no rows, no tab is selected or loaded, because TabInit has already hidden
				// them all.
				LoadingPanel.SetActive (false);
			}
			
		}else{
			Debug.Log("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Hides selection markers and content panels but not the badges; TabContents is indexed with
	/// TabSelectImg's loop counter, so it needs at least as many entries.
	/// </summary>
	void TabInit(){
		for(int i = 0; i < TabSelectImg.Length; i++){
			TabSelectImg[i].SetActive(false);

			TabContents[i].SetActive(false);

		}
	}

	public void TabClick(GameObject TabName = null){
		PeltaTixSound.instance.ESE_COMM_CLICK.Play ();

		// A click whose name matches none of Tab1–Tab4 still clears every tab and is recorded as
		// the last tab.
		if (_beforeTabName != TabName.name) {

			// 초기화
			TabInit ();

			switch (TabName.name) {
			case "Tab1":
				TabSelectImg [0].SetActive (true);
				TabContents [0].SetActive (true);					// 해당 미션탭 켜기
				// The index reaches GetUserMission as an argument, so assigning _tabIndex after
				// starting it does not affect the request.
				StartCoroutine (GetUserMission (0));
				_tabIndex = 0;										// 해당 미션탭 번호
				break;
			case "Tab2":
				TabSelectImg [1].SetActive (true);
				TabContents [1].SetActive (true);					// 해당 미션탭 켜기
				StartCoroutine (GetUserMission (1));
				_tabIndex = 1;										// 해당 미션탭 번호
				break;
			case "Tab3":
				TabSelectImg [2].SetActive (true);
				TabContents [2].SetActive (true);					// 해당 미션탭 켜기
				StartCoroutine (GetUserMission (2));
				_tabIndex = 2;										// 해당 미션탭 번호
				break;
			case "Tab4":
				TabSelectImg [3].SetActive (true);
				TabContents [3].SetActive (true);					// 해당 미션탭 켜기
				StartCoroutine (GetUserMission (3));

				_tabIndex = 3;										// 해당 미션탭 번호
				break;
			}
			_beforeTabName = TabName.name;
		}
	}

	/// <summary>
	/// Destroys every object in the scene tagged MissionUnit; Unity defers destruction to the end
	/// of the frame, and the rebuild in GetUserMission happens after its web request yields, so the
	/// old units are gone by then.
	/// </summary>
	void ItemDataDelete(){
		
		GameObject[] _MissionPlace = GameObject.FindGameObjectsWithTag ("MissionUnit");
		
		for (int i = 0; i < _MissionPlace.Length; i++) {
			
			if (_MissionPlace.Length > 0) {
				
				DestroyObject (_MissionPlace [i]);
			}	
		}
	}

	/// <summary>
	/// Clears the old units and scroll position, fetches one tab's missions and builds a unit per
	/// row, then sets that tab's badge and refreshes the currency labels through MyInfo.
	/// </summary>
	IEnumerator GetUserMission(int _kind) {

		LoadingPanel.SetActive (true);

		ItemDataDelete();

		PostItemScrollView.GetComponent<UIScrollView> ().ResetPosition ();	

		WWWForm _form = new WWWForm();
		
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("mission_kind", (_kind+1).ToString());											// 1 ~ 4 idx

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserMissioinInfo_S.asp", _form);
		yield return _www;

		if (_www.error == null) {
			JsonData _Json = JsonMapper.ToObject (_www.text);
			JsonData _UserInfo = _Json ["UserInfo"];

			ObscuredInt _count = _UserInfo.Count;

			if (_count > 0) {
				ObscuredBool _misssionRewardNew = false; //미션 보상처리 완료하지 않은 데이터가 있는지 확인용도
				
				for (int _i = 0; _i < _count; _i++) {
					JsonData _User = _UserInfo [_i];
					
					ObscuredInt _missionKIndID = System.Convert.ToInt32 (_User ["mission_kind_id"].ToString ());		// 미션 세부 종류 TID .. 아이템 중복없으니 이걸로 보상처리요청 
					ObscuredInt _missionCompleteCnt = System.Convert.ToInt32 (_User ["mission_complete_cnt"].ToString ());	// 완료된 미션 달성수치
					ObscuredInt _missionCompleteTotal = System.Convert.ToInt32 (_User ["mission_complete_total"].ToString ());// 완료되어야 할 미션 총 수치
					ObscuredInt _missionRewardKind = System.Convert.ToInt32 (_User ["mission_reward_kind"].ToString ());	// 보상 종류 (1 : 행동력, 2 : 감, 3 : 골드, 4 : 포인트, 5 : 카드)
					ObscuredInt _missionRewardKindID = System.Convert.ToInt32 (_User ["mission_reward_kind_id"].ToString ());	// 카드 일 경우 해당하는 카드 TID
					ObscuredInt _missionRewardCnt = System.Convert.ToInt32 (_User ["mission_reward_cnt"].ToString ());	// 보상 개수
					
					ObscuredString _missionKindIDTitle = _User ["mission_kind_id_title"].ToString ();					// 기본 타이틀 내용 - ko
					ObscuredString _missionKindIDSubTitle = _User ["mission_kind_id_subtitle"].ToString ();				// 추가 컨텐츠 - ko
					
					ObscuredString _missionRewardComplete = _User ["mission_reward_complete"].ToString ();				// 보상처리 완료 여부 - y, n

					// A row counts toward the badge only when finished and unclaimed: total 10
					// with count 10 and n sets the flag, while count 7, or count 10 with y, does
					// not.
					if(_missionCompleteTotal == _missionCompleteCnt && _missionRewardComplete == "n"){

						_misssionRewardNew = true;

					}

					// Kind id 1 goes to the fixed top slot, ids above 1 into the tab's grid, and
					// ids of 0 or less create nothing.
					if(_missionKIndID == 1){												// 레벨 달성 미션의 경우 상단에 넣어줄 것

						GameObject makeUnit = Instantiate(MissionUnit_Total, TopContentsPoint.transform.position, Quaternion.identity) as GameObject;
						makeUnit.name = string.Format("TotalMission");
						makeUnit.transform.parent = TopContentsPoint.transform;              
						// Assigning transform.parent keeps the world transform, so scale and local
						// position are reset to place the unit by its parent.
						makeUnit.transform.localScale = Vector3.one;                         
						makeUnit.transform.localPosition = Vector3.zero;                     
						
						NewMissionUnit NewMissionUnit = makeUnit.GetComponent<NewMissionUnit> ();
						NewMissionUnit.MissionUnitSetting ((_kind+1).ToString(), _missionKIndID, _missionKindIDTitle, _missionKindIDSubTitle, _missionCompleteTotal, _missionCompleteCnt, _missionRewardKind, _missionRewardKindID, _missionRewardCnt, _missionRewardComplete);
						
						if(_missionRewardComplete == "n"){					// 보상을 수령하지 않은 미션이라면 보상받비틀을 활성화 한다.
							NewMissionRewardBtn NewMissionRewardBtn = makeUnit.GetComponentInChildren<NewMissionRewardBtn>();
							NewMissionRewardBtn.BtnSetting((_kind+1).ToString(), _missionKIndID);
						}

					}else if(_missionKIndID > 1){												// 레벨 달성 미션을 제외한 미션들

						GameObject makeUnit = Instantiate(MissionUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
						// Zero-padded row numbers keep names in row order when compared as text,
						// e.g. row 7 becomes Mission_007.
						makeUnit.name = string.Format("Mission_{0:000}",_i);
						makeUnit.transform.parent = TabContents[_kind].transform;              
						makeUnit.transform.localScale = Vector3.one;                         
						makeUnit.transform.localPosition = Vector3.zero;                     

						NewMissionUnit NewMissionUnit = makeUnit.GetComponent<NewMissionUnit> ();
						NewMissionUnit.MissionUnitSetting ((_kind+1).ToString(), _missionKIndID, _missionKindIDTitle, _missionKindIDSubTitle, _missionCompleteTotal, _missionCompleteCnt, _missionRewardKind, _missionRewardKindID, _missionRewardCnt, _missionRewardComplete);

						if(_missionRewardComplete == "n"){					// 보상을 수령하지 않은 미션이라면 보상받비틀을 활성화 한다.
							NewMissionRewardBtn NewMissionRewardBtn = makeUnit.GetComponentInChildren<NewMissionRewardBtn>();
							NewMissionRewardBtn.BtnSetting((_kind+1).ToString(), _missionKIndID);
						}
					}
					
				} //for문 끝

				// Lays out the newly added grid children; it runs even when the only row went to
				// the top slot.
				TabContents[_kind].GetComponent<UIGrid>().Reposition();

				// This can also clear a badge that TabNewInfo lit, once the list shows nothing
				// left to claim.
				if (_misssionRewardNew == true) {
					TabNewImg [_kind].SetActive (true);
				} else {
					TabNewImg [_kind].SetActive (false);	
				}

				LoadingPanel.SetActive (false);

			} else {
				LoadingPanel.SetActive (false);
			}

			// Runs on both row-count branches, so currency totals refresh after every successful
			// list fetch, including the one after a reward claim.
			StartCoroutine(MyInfo());

		} else {
			Debug.Log ("오류 : " + _www.error);

			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
			LoadingPanel.SetActive (false);
		}
	}
	
	/// <summary>
	/// Public entry that starts the claim coroutine for the given mission kind and kind id.
	/// </summary>
	public void MissionReward(ObscuredString _tempMissionKind, ObscuredInt _tempMissionKIndID){

		StartCoroutine (MissionRewardProcess (_tempMissionKind, _tempMissionKIndID));
	}

	/// <summary>
	/// Only the transport error is checked; the response body is not read. On success it refetches
	/// the tab in _tabIndex rather than the tab the claim came from, and that refetch also
	/// refreshes the currency labels.
	/// </summary>
	IEnumerator MissionRewardProcess(ObscuredString _tempMissionKind, ObscuredInt _tempMissionKIndID){
		LoadingPanel.SetActive (true);
		RewardMessageLB.text = "보상 처리 중";
		RewardMessagePanel.SetActive(true);

		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("mission_kind", _tempMissionKind);
		_form.AddField("mission_kind_id", _tempMissionKIndID);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserMissionReward_I.asp", _form);
		yield return _www;

		if (_www.error == null) {

			RewardMessagePanel.SetActive(false);
			LoadingPanel.SetActive (false);

			StartCoroutine(GetUserMission(_tabIndex));		// 해당 컨텐츠 정보 재요청

		}else{
			Debug.Log ("미션 보상처리 실패 : " + _www.error);

			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			RewardMessagePanel.SetActive (false);
			MessageBoxPanel.SetActive (true);
			LoadingPanel.SetActive (false);
		}
	}

	public void ClickBackBtn(){
		PeltaTixSound.instance.ESE_COMM_CLICK.Play ();

		LoadingPanel.SetActive (true);
		SceneManager.LoadSceneAsync ("01_NewHomeScene");
	}

	public void TopPlusBtnClick(GameObject PlusBtn){
		PeltaTixSound.instance.ESE_COMM_CLICK.Play (); 

		// Unmatched button names do nothing beyond the click sound; PlusBG_02 opens the friend
		// scene without setting any store fields.
		switch(PlusBtn.name){
		case "PlusBG_01" :												// 행동력 구입 
			// Each store route sets the store kind (5, 6 or 7) and the current scene name on
			// GMNewStore before loading the store scene.
			GMNewStore._psiStoreKind = 5;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync ("40_NewStore");
			break;

		case "PlusBG_02" :
			SceneManager.LoadSceneAsync ("50_NewFriend");
			break;
			
		case "PlusBG_03" :												// 포인트 구입 
			GMNewStore._psiStoreKind = 6;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync ("40_NewStore");

			break;
			
		case "PlusBG_04" :												// 감 구입 
			GMNewStore._psiStoreKind = 7;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync ("40_NewStore");

			break;
		}
	}

	public void GotoSetting(){
        PeltaTixSound.instance.ESE_COMM_CLICK.Play();

        LoadingPanel.SetActive(true);
        GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
        SceneManager.LoadSceneAsync("80_NewSetting");
    }


	public void MessageBoxClose(){
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		MessageBoxPanel.SetActive(false);
	}
    
	/// <summary>
	/// Closing the duplicate-login popup disconnects from Google Play and quits the app rather than
	/// returning to the screen.
	/// </summary>
	public void ConnectionKillMessageClose(){
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		LoadingPanel.SetActive (true);
		ConnectionKillMessageBoxObj.SetActive (false);

		SA_Singleton<GooglePlayConnection>.Instance.Disconnect ();
		
		Application.Quit();

	}

}
