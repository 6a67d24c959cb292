using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using CodeStage.AntiCheat.ObscuredTypes;

using LitJson;

/// <summary>
/// Settings screen. It checks the login session, shows currency, switches tabs, edits and saves
/// options, and handles coupons and scene links.
/// </summary>
public class GMNewSetting : MonoBehaviour {
	// 타이틀 표시
	public UILabel	Title;

	// 보유 재화량
	public UILabel	ActionLB;
	public UILabel	GoldLB;
	public UILabel	FPointLB;
	public UILabel	GamLB;

	// 타이틀영역
	public GameObject[] 	TabSelectImg;
	public GameObject[] 	TabContents;

	// 게임버전 정보
	public UILabel	GameVersionLB;
	
	// 메세지 확인용
	public GameObject	MessageBoxPanel;
	public UILabel		MessageLB;

	// 접속종료 메세지박스
	public GameObject	ConnectionKillMessageBoxObj;
	public UILabel		ConnectionKillMessageLB;

	// 로딩패널
	public GameObject	LoadingPanel;

	/// 게임관리 환경변수
	// > 디스플레이 출력 설정
	public GameObject[]	DisplayOffProtectBlinds;

	// > 진동 설정
	public GameObject[]	VibrationBlinds;

	// > 푸시알림 설정
	public GameObject[]	PushAlramBlinds;

	// > 도전던전 입장확인 설정
	public GameObject[]	ChallengeDPBlinds;

	// > BGM 설정
	public GameObject[]	BGMBlinds;

	// > EffectSound 설정
	public GameObject[]	EffectBlinds;

	/// 쿠폰입력화면
	// Panel
	public GameObject	Coopon_Panel;

	// Input Number
	public UILabel InputLB;
	
	// 쿠폰입력 오류관련 Label
	public UILabel	MessageTitleLB;

	/// 옮겨갈 씬 찾기
	public static ObscuredString _pssBeforeSceneName;

	/// 사용되는 변수
	// 캐릭터 머니
	private ObscuredInt char_gold;
	private ObscuredInt char_gam;

	// 캐릭터 행동력
	private ObscuredInt char_action;

	// fpoint
	private ObscuredInt char_fpoint;

	// 캐릭터 정보
	private ObscuredInt	char_id;

	// 현재 스테이지
	private ObscuredInt	level_id;

	// 소모된 행동력
	protected ObscuredInt _actionCnt;

	// 전에 누른 오브젝트의 이름을 가져오는 변수
	private ObscuredString	_beforeDisplayObj;
	private ObscuredString	_beforeVibratioinObj;
	private ObscuredString	_beforePushObj;
	private ObscuredString	_beforeChallengeDPObj;
	private ObscuredString	_beforeBGMObj;
	private ObscuredString	_beforeEffectObj;

	// 현재탭 정보
	private ObscuredString	_beforeTabName		= string.Empty;

//////////////////////개발자 영역//////////////////////
	// 관리자 패널
	public GameObject	Admin_Panel;

	// 관리자 패널 메세지
	public UILabel AdminMessageTitleLB;

	// 아이디변경 입력박스
	public UILabel	AdminInputIDLB;
//////////////////////개발자 영역//////////////////////
	
	private void Awake(){
		// 옵션의 버전정보 
		GameVersionLB.text = GMNewIntro._pssWFANVer;
	}

	/// <summary>
	/// The session is checked first. MyInfo, which fills the labels and option state, runs only if
	/// that check passes.
	/// </summary>
	private void Start() {
		StartCoroutine(LoginCheck());
	}

	private void Update() {
		// Escape (the Android back key) acts the same as the back button.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			ClickBackBtn();
		}
	}

	///// 연결 체크
	// 로그인 체크
	IEnumerator LoginCheck() {
		LoadingPanel.SetActive(true);

		// 서버에 보낼 고유 값 및 ID 리턴 체크
		WWWForm _form = new WWWForm();

		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("phone_id", GMNewHome._phoneID);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);

		yield return _www;

		if(_www.error == null) {
			// Json파일 분석
			JsonData _Json = JsonMapper.ToObject(_www.text);
			// Assumes the response always holds a "UserInfo" array with at least one entry.
			// resultVal must be numeric or Convert.ToInt32 throws.
			JsonData _UserInfo = _Json["UserInfo"];

			// 캐릭터 정보
			JsonData _User = _UserInfo[0];
			ObscuredInt _resultVal = System.Convert.ToInt32(_User["resultVal"].ToString());

			// 리턴 값 체크
			if(_resultVal != 1) {
				// 프리팹 비활성화
				LoadingPanel.SetActive(false);

				// 오류 메세지
				ConnectionKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";

				// 오류 메세지 박스 활성화
				ConnectionKillMessageBoxObj.SetActive(true);
			}
			else {
				// 설정화면 타이틀 표시
				Title.text = "환경설정";

				// 로딩패널 비활성화
				LoadingPanel.SetActive(false);

				// 내 정보를 가져오는 함수 호출
				StartCoroutine(MyInfo());
			}
		}
		else {
			Debug.Log("오류 : " + _www.error);

			// 오류 메세지
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}
	
	// 내 정보
	IEnumerator MyInfo() {
		LoadingPanel.SetActive(true);

		// 서버에 보낼 ID
		WWWForm _form = new WWWForm();

		_form.AddField("id", GMNewHome._googleID);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);

		yield return _www;

		if(_www.error == null) {
			// Json파일 분석
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			ObscuredInt _count = _UserInfo.Count;

			// 사용자 정보가 있을 경우
			if(_count != 0) {
				// 캐릭터 정보
				JsonData _User = _UserInfo[0];
				char_id = System.Convert.ToInt32(_User["char_id"].ToString());
				char_gam = System.Convert.ToInt32(_User["gam"].ToString());
				char_gold = System.Convert.ToInt32(_User["gold"].ToString());
				char_action = System.Convert.ToInt32(_User["action"].ToString());
				ObscuredInt char_action_plus = System.Convert.ToInt32(_User["action_plus"].ToString());
				char_fpoint = System.Convert.ToInt32(_User["fpoint"].ToString());
				level_id = System.Convert.ToInt32(_User["level_id"].ToString());
				// The shown action count is base plus bonus, e.g. action 30 + action_plus 5 gives
				// 35.
				_actionCnt = char_action + char_action_plus;

				// 캐릭터 스탯
				ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
				FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
				GoldLB.text = string.Format("{0:#,##0}", char_gold);
				GamLB.text = string.Format("{0:#,##0}", char_gam);

				// 초기 탭 기능 비활성화
				TabInit();

				// 초기 탭 활성화
				TabSelectImg[0].SetActive(true);
				TabContents[0].SetActive(true);

				// 게임 관리 설정값 가져오기
				StartGetData();
			}
			else {
				Debug.Log("정보 없음");
			}

			// 로딩패널 비활성화
			LoadingPanel.SetActive(false);
		}
		else {
			Debug.Log("오류 : " + _www.error);

			// 오류 메세지
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}
	
	// Tab 초기화
	void TabInit() {
		// TabContents must be at least as long as TabSelectImg, because both are indexed by the
		// same i and paired by position.
		for(int i = 0; i < TabSelectImg.Length; i++) {
			TabSelectImg[i].SetActive(false);
			TabContents[i].SetActive(false);
		}		
	}

	// Tab 클릭시 기능 함수
	public void TabClick(GameObject TabName) {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		// 현재 선택한 탭과 클릭한 탭이 같지 않다면...
		if(_beforeTabName != TabName.name) {
			TabInit();

			// Only "Tab1" and "Tab2" map to tabs. Any other name leaves every tab hidden but is
			// still recorded as the current tab.
			switch(TabName.name) {
			case "Tab1":
				TabSelectImg[0].SetActive(true);
				TabContents[0].SetActive(true);
				break;

			case "Tab2":
				TabSelectImg[1].SetActive(true);
				TabContents[1].SetActive(true);
				break;
			}

			_beforeTabName = TabName.name;
		}
	}

	// 게임관리 설정값 가져오기
	void StartGetData() {
		// 데이터 가져오기 성공
		if(NewSaveData.LoadOption()) {
			InitDisplaySetting(true);
		}
		// 데이터 가져오기 실패
		else {
			InitDisplaySetting(false);
		}
	}

	void InitDisplaySetting(bool _isData) {
		// 정상적으로 설정값을 가져왔다면...
		if(_isData) {
			/// 디스플레이 출력 설정
			switch(NewSaveData._psiDisplayOffProtect) {
			case 0:
				DisplayOffProtectBlinds[0].SetActive(true);
				DisplayOffProtectBlinds[1].SetActive(false);
				break;

			case 1:
				DisplayOffProtectBlinds[0].SetActive(false);
				DisplayOffProtectBlinds[1].SetActive(true);
				break;
			}
	
			/// 진동 설정
			switch(NewSaveData._psiVibration) {
			case 0:
				VibrationBlinds[0].SetActive(true);
				VibrationBlinds[1].SetActive(false);
				break;

			case 1:
				VibrationBlinds[0].SetActive(false);
				VibrationBlinds[1].SetActive(true);
				break;
			}

			/// 푸시알림 설정
			switch(NewSaveData._psiPushAlram) {
			case 0:
				PushAlramBlinds[0].SetActive(true);
				PushAlramBlinds[1].SetActive(false);
				break;

			case 1:
				PushAlramBlinds[0].SetActive(false);
				PushAlramBlinds[1].SetActive(true);
				break;
			}

			/// 도전던전 입장확인 설정
			switch(NewSaveData._psiChallengeDP) {
			case 0:
				ChallengeDPBlinds[0].SetActive(true);
				ChallengeDPBlinds[1].SetActive(false);
				break;

			case 1:
				ChallengeDPBlinds[0].SetActive(false);
				ChallengeDPBlinds[1].SetActive(true);
				break;
			}

			/// BGM 설정
			switch(NewSaveData._psiBGMSound) {
			case 0:
				BGMBlinds[0].SetActive(true);
				BGMBlinds[1].SetActive(false);
				break;

			case 1:
				BGMBlinds[0].SetActive(false);
				BGMBlinds[1].SetActive(true);
				break;
			}

			/// Effect Sound 설정
			switch(NewSaveData._psiEffectSound) {
			case 0:
				EffectBlinds[0].SetActive(true);
				EffectBlinds[1].SetActive(false);
				break;

			case 1:
				EffectBlinds[0].SetActive(false);
				EffectBlinds[1].SetActive(true);
				break;
			}
		}
		// 정상적으로 설정값을 가져오지 못했다면 기본설정을 부여...
		else {
			// Defaults when no saved options load: everything on except the challenge dungeon
			// entry check. BGM volume is 1.0, CSE/MSE 0.8 and ESE 1.0. These only set NewSaveData
			// fields until SaveOption is called.
			DisplayOffProtectBlinds[0].SetActive(false);
			DisplayOffProtectBlinds[1].SetActive(true);
			NewSaveData._psiDisplayOffProtect = 1;

			VibrationBlinds[0].SetActive(false);
			VibrationBlinds[1].SetActive(true);
			NewSaveData._psiVibration = 1;

			PushAlramBlinds[0].SetActive(false);
			PushAlramBlinds[1].SetActive(true);
			NewSaveData._psiPushAlram = 1;

			ChallengeDPBlinds[0].SetActive(true);
			ChallengeDPBlinds[1].SetActive(false);
			NewSaveData._psiChallengeDP = 0;

			BGMBlinds[0].SetActive(false);
			BGMBlinds[1].SetActive(true);
			NewSaveData._psiBGMSound = 1;
			NewSaveData.SoundBGMVolume = 1.0f;

			EffectBlinds[0].SetActive(false);
			EffectBlinds[1].SetActive(true);
			NewSaveData._psiEffectSound = 1;
			NewSaveData.SoundCSEVolume = 0.8f;
			NewSaveData.SoundMSEVolume = 0.8f;
			NewSaveData.SoundESEVolume = 1.0f;
		}	
	}

	// 디스플레이 출력 설정
	public void ClickDisplayOffProtectBtn(GameObject Obj) {
		// 전에 누른 값과 이번에 누른 값이 동일하면...
		if(_beforeDisplayObj == Obj.name) {
			return;
		}

		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		switch(Obj.name) {
		// OnBtn 선택시
		case "OnBtn":
			// The toggle handlers only change NewSaveData fields. Writing them out happens in
			// ClickGameManagerSaveBtn.
			DisplayOffProtectBlinds[0].SetActive(false);
			DisplayOffProtectBlinds[1].SetActive(true);
			NewSaveData._psiDisplayOffProtect = 1;
			break;

		// OffBtn 선택시
		case "OffBtn":
			DisplayOffProtectBlinds[0].SetActive(true);
			DisplayOffProtectBlinds[1].SetActive(false);
			NewSaveData._psiDisplayOffProtect = 0;
			break;
		}

		_beforeDisplayObj = Obj.name;
	}

	// 진동 설정
	public void ClickVibrationBtn(GameObject Obj) {
		// 전에 누른 값과 이번에 누른 값이 동일하면...
		if(_beforeVibratioinObj == Obj.name) {
			return;
		}

		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		switch(Obj.name) {
		// OnBtn 선택시
		case "OnBtn":
			VibrationBlinds[0].SetActive(false);
			VibrationBlinds[1].SetActive(true);
			NewSaveData._psiVibration = 1;
			break;

		// OffBtn 선택시
		case "OffBtn":
			VibrationBlinds[0].SetActive(true);
			VibrationBlinds[1].SetActive(false);
			NewSaveData._psiVibration = 0;
			break;
		}

		_beforeVibratioinObj = Obj.name;
	}

	// 푸시 알림 여부
	public void ClickPushAlramBtn(GameObject Obj) {
		// 전에 누른 값과 이번에 누른 값이 동일하면...
		if(_beforePushObj == Obj.name) {
			return;
		}

		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		// Push has inverted values: On sends deny "0" and Off sends deny "1". The blinds and
		// _psiPushAlram change only after the server answers without an error.
		switch(Obj.name) {
		// OnBtn 선택시
		case "OnBtn":
			// 사용자 GCM 수신거부 설정
			StartCoroutine(UserGCMPushAlram("0"));
			break;

		// OffBtn 선택시
		case "OffBtn":
			// 사용자 GCM 수신거부 설정
			StartCoroutine(UserGCMPushAlram("1"));
			break;
		}

		// The button name is recorded before the request finishes. If the request fails, pressing
		// the same button again is ignored by the guard above until the other button is pressed.
		_beforePushObj = Obj.name;
	}

	// 사용자 GCM 수신거부 설정
	IEnumerator UserGCMPushAlram(ObscuredString _deny) {
		LoadingPanel.SetActive(true);

		// 서버에 보낼 데이터 처리
		WWWForm _form = new WWWForm();
		
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("deny", _deny);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserGCMPush_DI.asp", _form);
		
		yield return _www;
		
		if(_www.error == null) {
			// ObscuredString can't be used directly as a switch expression, so it is cast to
			// string first. The cases match the "0"/"1" values that ClickPushAlramBtn passes in.
			switch((string)_deny) {
			// 푸시 On 일 경우..
			case "0":
				PushAlramBlinds[0].SetActive(false);
				PushAlramBlinds[1].SetActive(true);
				NewSaveData._psiPushAlram = 1;
				break;

			// 푸시 Off 일 경우..
			case "1":
				PushAlramBlinds[0].SetActive(true);
				PushAlramBlinds[1].SetActive(false);
				NewSaveData._psiPushAlram = 0;
				break;
			}

			LoadingPanel.SetActive(false);
		}
		else {
			Debug.Log("오류 : " + _www.error);
			
			// 오류 메세지
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	// 도전던전 입장확인 설정
	public void ClickChallengeDPBtn(GameObject Obj) {
		// 전에 누른 값과 이번에 누른 값이 동일하면...
		if(_beforeChallengeDPObj == Obj.name) {
			return;
		}

		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		switch(Obj.name) {
		// OnBtn 선택시
		case "OnBtn":
			ChallengeDPBlinds[0].SetActive(false);
			ChallengeDPBlinds[1].SetActive(true);
			NewSaveData._psiChallengeDP = 1;
			break;

		// OffBtn 선택시
		case "OffBtn":
			ChallengeDPBlinds[0].SetActive(true);
			ChallengeDPBlinds[1].SetActive(false);
			NewSaveData._psiChallengeDP = 0;
			break;
		}

		_beforeChallengeDPObj = Obj.name;
	}

	// BGM 켜고 끄기
	public void ClickBGMBtn(GameObject Obj) {
		// 전에 누른 값과 이번에 누른 값이 동일하면...
		if(_beforeBGMObj == Obj.name) {
			return;
		}

		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		switch(Obj.name) {
		// OnBtn 선택시
		case "OnBtn":
			BGMBlinds[0].SetActive(false);
			BGMBlinds[1].SetActive(true);
			NewSaveData._psiBGMSound = 1;
			// Turning BGM on or off also sets its volume to 1.0 or 0.0, so the flag and the volume
			// stay in step.
			NewSaveData.SoundBGMVolume = 1.0f;
			break;

		// OffBtn 선택시
		case "OffBtn":
			BGMBlinds[0].SetActive(true);
			BGMBlinds[1].SetActive(false);
			NewSaveData._psiBGMSound = 0;
			NewSaveData.SoundBGMVolume = 0.0f;
			break;
		}

		_beforeBGMObj = Obj.name;
	}

	// Effect 켜고 끄기
	public void ClickEffectBtn(GameObject Obj) {
		// 전에 누른 값과 이번에 누른 값이 동일하면...
		if(_beforeEffectObj == Obj.name) {
			return;
		}

		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		switch(Obj.name) {
		// OnBtn 선택시
		case "OnBtn":
			EffectBlinds[0].SetActive(false);
			EffectBlinds[1].SetActive(true);
			// Turning effects on sets all three effect volumes to 0.8. Turning them off sets all
			// three to 0.0.
			NewSaveData._psiEffectSound = 1;
			NewSaveData.SoundCSEVolume = 0.8f;
			NewSaveData.SoundMSEVolume = 0.8f;
			NewSaveData.SoundESEVolume = 0.8f;
			break;

		// OffBtn 선택시
		case "OffBtn":
			EffectBlinds[0].SetActive(true);
			EffectBlinds[1].SetActive(false);
			NewSaveData._psiEffectSound = 0;
			NewSaveData.SoundCSEVolume = 0.0f;
			NewSaveData.SoundMSEVolume = 0.0f;
			NewSaveData.SoundESEVolume = 0.0f;
			break;
		}

		_beforeEffectObj = Obj.name;
	}

	// 게임관리 설정 저장버튼
	public void ClickGameManagerSaveBtn() {
		LoadingPanel.SetActive(true);

		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		// 정상적으로 저장했다면...
		if(NewSaveData.SaveOption()) {
			LoadingPanel.SetActive(false);
			MessageLB.text = "게임관리 설정이 정상적으로 적용되었습니다";
			MessageBoxPanel.SetActive(true);
		}
		// 정상적으로 저장이 되지 않았다면...
		else {
			LoadingPanel.SetActive(false);
			MessageLB.text = "설정이 적용되지 않았습니다\n다시 저장을 해주시기 바랍니다";
			MessageBoxPanel.SetActive(true);
		}
	}

	// 쿠폰 입력확인 버튼
	public void ClickCooponNumInputOk() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		// 쿠폰번호 체크 프로세스
		StartCoroutine(CooponNumInputProcess());
	}

	// 쿠폰번호 체크 프로세스
	IEnumerator CooponNumInputProcess() {
		LoadingPanel.SetActive(true);

		// 서버에 보낼 계정정보와 쿠폰번호 처리
		WWWForm _form = new WWWForm();

		_form.AddField("id", GMNewHome._googleID);
		// The coupon number is sent exactly as the label text shows it, with no trimming or format
		// check.
		_form.AddField("coopon_num", InputLB.text);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserCooponInfoAndReward_SI.asp", _form);

		yield return _www;
        
		if(_www.error == null) {
			// Json파일 분석
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			JsonData _User = _UserInfo[0];
			ObscuredString _resultVal = _User["resultVal"].ToString();

			// 리턴 값 표시
			MessageTitleLB.text = _resultVal;

			LoadingPanel.SetActive(false);
		}
		else {
			Debug.Log("오류 : '" + _www.error + "'");

			// 500 Internal Server Error가 발생할 경우 보상 지급 메세지 표시
			if(_www.error == "500 Internal Server Error") {
				MessageTitleLB.text = "쿠폰 보상이 지급되었습니다";
			}
			else {
				// 오류 메세지
				MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
				MessageBoxPanel.SetActive(true);
			}

			LoadingPanel.SetActive(false);
		}
	}
	
	// 쿠폰입력 울타리 열기
	public void ClickCooponInputGo() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		Coopon_Panel.SetActive(true);
	}
	
	// 쿠폰입력 울타리 닫기
	public void ClickCooponClose() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		Coopon_Panel.SetActive(false);
	}

	// 카페 이동버튼
	public void ClickCafeGo() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		Application.OpenURL("http://community.example/gamecafe");
	}

	// 게임가이드 이동버튼
	public void ClickGuideGo() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		Application.OpenURL("http://community.example/gamecafe/book5084889");
	}

	// 공지사항 열기 기능
	public void ClickNoticeGo() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		// The current scene is stored before loading so the notice scene knows where to return.
		// The attend and store branches below follow the same rule.
		GMNewNotice._pssNoticeBeforeSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("01_NewNoticeScene");
	}

	// 출석체크
	public void ClickAttendGo() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		GMNewAttend._pssAttendBeforeSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("85_NewAttend");
	}

	// 개인정보취급방침
	public void ClickPersonInfoBtn() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		Application.OpenURL("http://community.example/gamecafe/130");
	}

    // 상점으로 이동 ( + 버튼 클릭시 )
    public void TopPlusBtnClick(GameObject PlusBtn)
    {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
        
        switch (PlusBtn.name)
        {
            // 골드
            case "PlusBG_01":
                // Each store button sets its own store kind and return scene before loading the
                // store scene.
                GMNewStore._psiStoreKind = 5;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;

            // FP
            case "PlusBG_02":
                SceneManager.LoadSceneAsync("50_NewFriend");
                break;

            // FP 상점
            case "PlusBG_03":
                GMNewStore._psiStoreKind = 6;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;

            // 행동력 상점
            case "PlusBG_04":
                GMNewStore._psiStoreKind = 7;
                GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
                SceneManager.LoadSceneAsync("40_NewStore");
                break;
        }
    }

	// 뒤로가기
	public void ClickBackBtn() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play ();

		LoadingPanel.SetActive(true);
		// _pssBeforeSceneName must be set by whichever scene opened this one. Both the back button
		// and Escape come through here.
		SceneManager.LoadSceneAsync(_pssBeforeSceneName);
	}

	// 메세지박스 닫기
	public void MessageBoxClose() {
		// 공통 닫기 사운드
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		
		MessageBoxPanel.SetActive(false);
	}
	
	// 접속종로 메세지 닫기
	public void ConnectionKillMessageClose() {
		// 공통 닫기 사운드
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		
		// 로딩패널 활성화
		LoadingPanel.SetActive(true);
		
		// 접속종로 메세지박스 비활성화
		ConnectionKillMessageBoxObj.SetActive(false);
		
		// 접속 강제 종료
		SA_Singleton<GooglePlayConnection>.Instance.Disconnect();

		// 게임 강제 종료
		Application.Quit();
	}

	// 관리자 아이디 변경창 열기
	public void ClickManagerIDChangeWindowOpen() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		Admin_Panel.SetActive(true);
	}
	
	// 관리자 아이디 변경
	public void ClickIDInputOk() {
		// Replaces the IDs that every later request on this screen sends. A new random phone ID is
		// generated and then registered through MyLogin.
		GMNewHome._googleID = AdminInputIDLB.text;
		GMNewHome._phoneID = Random.Range(1000000000f, 10000000000f).ToString();

		StartCoroutine(MyLogin());		
	}

	// 관리자 로그인
	IEnumerator MyLogin() {
		LoadingPanel.SetActive(true);

		// 서버에 보낼 고유 값 및 ID 저장
		WWWForm _form = new WWWForm();
		
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("phone_id", GMNewHome._phoneID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_Login_U.asp", _form);
		
		yield return _www;

		if(_www.error == null && _www.isDone) {
			AdminMessageTitleLB.text = "ID 변경처리가 완료되었습니다";
			LoadingPanel.SetActive(false);
		}
		else {
			LoadingPanel.SetActive(false);
			Debug.Log("DB 연결 오류 : " + _www.error);

			// 오류 메세지
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
		}
	}
	
	// 관리자 아이디 변경창 닫기
	public void ClickManagerIDChangeWindowClose() {
		// 공통 클릭 사운드
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		
		Admin_Panel.SetActive(false);
	}

}
