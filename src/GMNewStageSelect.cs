/*
 * Runs the stage selection screen for the map kind picked on the main map. On start it chains
 * server requests, each started only when the previous one succeeds: a duplicate login check, the
 * player's currencies, the last stage position for this map kind, and then the stage list for that
 * position. Static fields keep the chosen difficulty, page and scene name across scene loads.
 * ClickDiffPointBtn is the shared refresh step: it resets the difficulty highlights and arrow
 * buttons, then reloads the stage units. The arrow and difficulty buttons change the static
 * position and then call it again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;	// 씬매니저
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using LitJson;

public class GMNewStageSelect : MonoBehaviour
{
	[NonSerialized]
	public static ObscuredString _pssStageSceneName;	
	[NonSerialized]
	public static ObscuredInt _psiStageLevel = 0;		// 난이도
	[NonSerialized]
	public static ObscuredInt _psiStageID1;		// 스테이지ID-1
	[NonSerialized]
	public static ObscuredInt _psiStageID2;		// 스테이지ID-2

	public UILabel StageTitleLB;
	public UILabel ActionLB;
	public UILabel GoldLB;
	public UILabel FPointLB;
	public UILabel GamLB;
	/// <summary>
	/// Each scroll view's position is reset before every stage list reload.
	/// </summary>
	public Transform[] StageScrollView;
	/// <summary>
	/// Two grids: stage_id2 1 to 5 goes under index 0, 6 to 10 under index 1.
	/// </summary>
	public GameObject[] StageContent;
	public GameObject StageUnit;
	/// <summary>
	/// One highlight per difficulty, indexed by level minus one.
	/// </summary>
	public GameObject[] SelectedDiffPoint;
	public GameObject StageLeftBtn;
	public GameObject StageRightBtn;

	public GameObject MessageBoxPanel;
	public UILabel MessageLB;

	public GameObject ConnectionKillMessagePanel;
	public UILabel ConnectionKillMessageLB;
	public GameObject LoadingPanel;

	private ObscuredInt char_gam;
	private ObscuredInt char_gold;
	private ObscuredInt char_action;
	private ObscuredInt char_fpoint;
	private ObscuredInt weapon_id;
	
	/// <summary>
	/// Base action plus charged action, shown in ActionLB.
	/// </summary>
	protected ObscuredInt _actionCnt;

	#region < Global Variable >
	protected string _thisTag = "GMNewStageSelect ";
	#endregion

	// Use this for initialization
	void Awake()
	{
		// Tells the item select scene which mode it was reached from.
		GMNewItemSelect._pssModeName = "stage";
		
		Time.timeScale = 1;
		// Static values survive scene loads, so the difficulty is cleared here; the real value
		// arrives in LastUserStageInfo.
		_psiStageLevel = 0;
	}

	void Start()
	{
		StartCoroutine(LoginCheck());	// DB에 중복 접속 체크

		// Title follows the map kind set on the main map; any other kind leaves the label as it
		// is.
		switch(GMNewStageMainMap._psiStageKind)
		{
		case GMNewStageMainMap.StageKind.CA: StageTitleLB.text = "아마존"; break;
		case GMNewStageMainMap.StageKind.CM: StageTitleLB.text = "파와산"; break;
		case GMNewStageMainMap.StageKind.CK: StageTitleLB.text = "에베니르"; break;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// 스마트폰 뒤로가기 버튼 클릭
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ClickBackBtn();
		}
	}

		// DB 처리
	IEnumerator LoginCheck()
	{
		//  로딩 패널 켬
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("phone_id", GMNewHome._phoneID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form); // 보내기 
		
		yield return _www;  // 응답을 기다릴 때까지 양보						
		
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			JsonData _User = _UserInfo[0];
			ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());
			
			// Any value other than 1 counts as a second session on the same account: the chain
			// stops and the kill panel's close button quits the app.
			if (_resultVal != 1)  // 동일 계정 중복 접속
			{
				LoadingPanel.SetActive(false);
				ConnectionKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectionKillMessagePanel.SetActive(true);
			}
			else
			{
				//  패널 끔
				LoadingPanel.SetActive(false);
				// The profile request starts only after the login check passes.
				StartCoroutine(MyInfo()); // 나의 정보 체크
			}
			
		}
		else
		{
			Debug.Log("오류 : " + _www.error);
		
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			
			//  로딩 패널 끔
			LoadingPanel.SetActive(false);
			
		}
	}

	// 나의 정보
	IEnumerator MyInfo()
	{
		//  로딩 패널 켬
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form); // 보내기 
		
		yield return _www;  // 응답을 기다릴 때까지 양보						
		
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			// An empty list hides the loading panel and ends the chain, so no stage list is
			// loaded.
			ObscuredInt _count = _UserInfo.Count;
			
			if (_count != 0)
			{
				JsonData _User = _UserInfo[0];
				
				weapon_id = Convert.ToInt32(_User["weapon_id"].ToString());
				
				char_gam = Convert.ToInt32(_User["gam"].ToString());
				char_gold = Convert.ToInt32(_User["gold"].ToString());
				
				char_action = Convert.ToInt32(_User["action"].ToString()); // 기본 액션
				ObscuredInt char_action_plus = Convert.ToInt32(_User["action_plus"].ToString()); // 충전 액션
				char_fpoint = Convert.ToInt32(_User["fpoint"].ToString());
				
				// Example: 30 base and 10 charged show as 40.
				_actionCnt = char_action + char_action_plus;
				
				// "#,##0" adds group separators, so 12345 shows as "12,345".
				ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
				FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
				GoldLB.text = string.Format("{0:#,##0}", char_gold);
				GamLB.text = string.Format("{0:#,##0}", char_gam);
				
				//  패널 끔
				LoadingPanel.SetActive(false);
				
				StartCoroutine(LastUserStageInfo());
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
			
			//  로딩 패널 끔
			LoadingPanel.SetActive(false);
			
		}
		
	}

	IEnumerator LastUserStageInfo()	// 최종 진행중인 스테이지 정보
	{
		//  로딩 패널 켬
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		// The map kind is sent as char_id, so progress is kept per map.
		_form.AddField("char_id", GMNewStageMainMap._psiStageKind);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_LastUserStageInfo_S.asp", _form); // 보내기 
		
		yield return _www;  // 응답을 기다릴 때까지 양보						
		
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if (_count > 0)
			{
				JsonData _User = _UserInfo[0];
				
				_psiStageLevel = Convert.ToInt32(_User["stage_level"].ToString());
				_psiStageID1 = Convert.ToInt32(_User["stage_id1"].ToString());
				_psiStageID2 = Convert.ToInt32(_User["stage_id2"].ToString());
			}
			else
			{
				// No saved progress starts the player at difficulty 1, page 1, stage 1.
				_psiStageLevel = 1;
				_psiStageID1 = 1;
				_psiStageID2 = 1;
			}
			
			LoadingPanel.SetActive(false);
			
			// Called without an argument so the highlight follows the server's level and the
			// server's page is kept.
			ClickDiffPointBtn();
		}
		else
		{
			Debug.Log("오류 : " + _www.error);
		
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			
			//  로딩 패널 끔
			LoadingPanel.SetActive(false);
			
		}
	}

	/// <summary>
	/// With null it highlights the current level and keeps the page; with a title object it sets
	/// the level from the object's name and returns to page 1. Both paths then update the arrows
	/// and reload the stage list. A name that matches no case leaves every highlight off and the
	/// level unchanged.
	/// </summary>
	public void ClickDiffPointBtn(GameObject DiffPointTitle = null)
	{
		for (int i = 0; i < SelectedDiffPoint.Length; i++)
		{
			SelectedDiffPoint[i].SetActive(false);	
		}

		if (DiffPointTitle == null)
		{
			// Needs _psiStageLevel between 1 and SelectedDiffPoint.Length.
			SelectedDiffPoint[_psiStageLevel-1].SetActive(true);	
		}
		else
		{
			PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

			switch(DiffPointTitle.name)
			{
				case "EasyTitle" : SelectedDiffPoint[0].SetActive(true); _psiStageLevel = 1; break;
				case "NormalTitle" : SelectedDiffPoint[1].SetActive(true); _psiStageLevel = 2; break;
				case "HardTitle" : SelectedDiffPoint[2].SetActive(true); _psiStageLevel = 3; break;
				case "BossTitle" : SelectedDiffPoint[3].SetActive(true); _psiStageLevel = 4; break;
			}
			
			// A difficulty change always starts from the first page.
			_psiStageID1 = 1;	// 첫번째 포인터로 이동
		}
		
		StageArrowBtnIni();
 		
		StartCoroutine(StageInfo());
	}

	void ItemDataDelete()
	{
		// Finds earlier units by tag, so the StageUnit prefab must carry the "NewStageUnit" tag to
		// be cleared.
		GameObject[] _NewStageUnit = GameObject.FindGameObjectsWithTag("NewStageUnit");
		
		for (int i = 0; i < _NewStageUnit.Length; i++)
		{
			if ( _NewStageUnit.Length > 0)
			{
				GameObject.DestroyObject(_NewStageUnit[i]);		
			}
		}
	}

	IEnumerator StageInfo()
	{
		//  로딩 패널 켬
		LoadingPanel.SetActive(true);

		// Old units are removed before the request so a reload does not add to the previous list.
		ItemDataDelete();

		for (int i = 0; i < StageScrollView.Length; i++)
		{
			StageScrollView[i].GetComponent<UIScrollView>().ResetPosition();	// 스크롤 초기화
		}
		
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("char_id", GMNewStageMainMap._psiStageKind);
		_form.AddField("stage_level", _psiStageLevel);
		// Only the page is sent; every returned row is one stage on that page.
		_form.AddField("stage_id1", _psiStageID1);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StageInfo_S.asp", _form); // 보내기 
		
		yield return _www;  // 응답을 기다릴 때까지 양보						
		
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if (_count > 0)
			{
				for(int i = 0; i < _count; i++)
				{				
					JsonData _User = _UserInfo[i];
					ObscuredInt _canPlay = Convert.ToInt32(_User["can_play"].ToString());
					ObscuredInt _completePlay = Convert.ToInt32(_User["complete_play"].ToString());
					ObscuredInt _presentPlay = Convert.ToInt32(_User["present_play"].ToString());
					ObscuredInt _stageID2 = Convert.ToInt32(_User["stage_id2"].ToString());
					ObscuredString _stageRewardName = _User["reward_name"].ToString();
					ObscuredString _stageRewardImgName = _User["reward_imgname"].ToString();
		
					ObscuredString _materialKind = _User["material_cansale"].ToString();
					
					// Example: stage_id2 3 goes to the first grid and 7 to the second; IDs above
					// 10 get no unit.
					if (_stageID2 <= 5)
					{
						GameObject makeUnit = Instantiate(StageUnit, StageContent[0].transform.position, Quaternion.identity) as GameObject; //unit 생성
	
						// Names are zero-padded page and stage, e.g. page 1 stage 7 becomes
						// "01_07".
						makeUnit.gameObject.name = string.Format("{0:00}_{1:00}", _psiStageID1, _stageID2);
						 
						 // After parenting, the local scale and position are reset so the unit
						 // sits at the grid's origin until Reposition lays it out.
						 makeUnit.transform.parent = StageContent[0].transform;
						makeUnit.transform.localScale = Vector3.one;
						makeUnit.transform.localPosition = Vector3.zero;
						
						NewStageUnit NewStageUnit = makeUnit.GetComponent<NewStageUnit>();

						NewStageUnit.StageSetting(_stageID2, _stageRewardName, _stageRewardImgName, _canPlay, _completePlay, _presentPlay, _materialKind);
					}
					else if (_stageID2 > 5 && _stageID2 <= 10)
					{
						GameObject makeUnit = Instantiate(StageUnit, StageContent[1].transform.position, Quaternion.identity) as GameObject; //unit 생성
						
						makeUnit.gameObject.name = string.Format("{0:00}_{1:00}", _psiStageID1, _stageID2);
						
						makeUnit.transform.parent = StageContent[1].transform;
						makeUnit.transform.localScale = Vector3.one;
						makeUnit.transform.localPosition = Vector3.zero;
						
						NewStageUnit NewStageUnit = makeUnit.GetComponent<NewStageUnit>();

						NewStageUnit.StageSetting(_stageID2, _stageRewardName, _stageRewardImgName, _canPlay, _completePlay, _presentPlay, _materialKind);
					}
				}
				
				// 재정렬
				for(int i = 0; i < StageContent.Length; i++)
				{
					// Runs once after every unit is added, so each grid arranges all of its
					// children together.
					StageContent[i].GetComponent<UIGrid>().Reposition();
				}
				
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
			
			//  로딩 패널 끔
			LoadingPanel.SetActive(false);
			
		}
	}

	/// <summary>
	/// Page 1 hides the left arrow and page 3 hides the right one, which keeps the page within 1 to
	/// 3.
	/// </summary>
	void StageArrowBtnIni()
	{
		if (_psiStageID1 == 1)
		{
			StageLeftBtn.SetActive(false);
			StageRightBtn.SetActive(true);
		}
		else if (_psiStageID1 == 3)
		{
			StageLeftBtn.SetActive(true);
			StageRightBtn.SetActive(false);
		}
		else
		{
			StageLeftBtn.SetActive(true);
			StageRightBtn.SetActive(true);
		}
	}

	public void ClickStageLeftBtn()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		// Stays at 1 or above only because the left arrow is hidden on page 1.
		_psiStageID1 -= 1;
		
		ClickDiffPointBtn();
	}

	public void ClickStageRightBtn()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		_psiStageID1 += 1;

		ClickDiffPointBtn();
	}

	public void ItemSelectSceneMove()		// 장비 선택한 후 바로 클리어할 때 용
	{
		LoadingPanel.SetActive(true);
		// Stored before the scene load so the item select scene knows which stage scene comes
		// next.
		_pssStageSceneName = "202_Stage";
		SceneManager.LoadSceneAsync("101_ItemSelect");
	}

	public void ClickBackBtn()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);
		SceneManager.LoadSceneAsync("200_StageMainMap"); // 씬전환
	}

	public void TopPlusBtnClick(GameObject PlusBtn)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		switch(PlusBtn.name)
		{
			case "PlusBG_01":	// 골드
				GMNewStore._psiStoreKind = 5;
				// The store gets a kind code (5 gold, 6 action, 7 F-point) and the current scene
				// name to return to.
				GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("40_NewStore");
				break;
			case "PlusBG_02":	// 친구
				SceneManager.LoadSceneAsync("50_NewFriend");
				break;
			case "PlusBG_03":	// 액션 포인트
				GMNewStore._psiStoreKind = 6;
				GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("40_NewStore");
				break;
			case "PlusBG_04":	// F-포인트
				GMNewStore._psiStoreKind = 7;
				GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("40_NewStore");
				break;
		}
	}

	public void GotoSetting()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);
		GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("80_NewSetting");
	}

	public void GotoStoreWeapon()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);
		GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
		// The store kind is the selected player kind minus one.
		GMNewStore._psiStoreKind = GMNewHome._selectedPlayerKind-1;
		SceneManager.LoadSceneAsync("40_NewStore");
	}

	public void GotoBook()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);
		GMNewBook._pssBookBeforeScene = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("20_NewBook");
	}

	public void GotoPost()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);
		GMNewPost._pssPostBeforeSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("30_NewPost");
	}

	public void GotoInventory()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);
		GMNewInventory._pssInventoryBeforeSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("10_NewInventory");
	}

	public void MessageBoxClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play(); // 클릭 사운드

		MessageBoxPanel.SetActive(false);
	}
	
	public void ConnectionKillMessageClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);
		ConnectionKillMessagePanel.SetActive(false);
		// Closing the duplicate login message ends the application.
		Application.Quit();
	}

}
