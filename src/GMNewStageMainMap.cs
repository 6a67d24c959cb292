using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;	// 씬매니저
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using LitJson;

public class GMNewStageMainMap : MonoBehaviour 
{
	public GameObject MessagePanel;
	public GameObject ConnectKillMessagePanel;
	public UILabel MessageLB;
	public UILabel ConnectKillMessageLB;
	public GameObject LoadingPanel;

	/// <summary>
	/// Read by the stage select scene as the char_id sent to the server and to pick the title;
	/// Awake resets it to 0 each time this map loads.
	/// </summary>
	public static class StageKind { public const int NON = 0, CA = 1, CM = 2, CK = 3; }
	public static ObscuredInt _psiStageKind;						// 0: 전사, 1: 궁수, 2: 마법사, 3: 기사, 4:무제한스테이지

	private Ray ray;
	private RaycastHit hit;

	#region < Global Variable >
	protected string _thisTag = "GMNewStageMainMap ";
	#endregion

	void Awake()
	{
		_psiStageKind = StageKind.NON;
	}

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(LoginCheck()); // DB에 중복 접속 체크
	}

	/// <summary>
	/// Only shows the forced-quit panel when resultVal is not 1; unlike the stage select copy, it
	/// starts no follow-up request on success.
	/// </summary>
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
			
			// Assumes UserInfo holds at least one row; an empty array would throw here and the
			// loading panel would stay on.
			JsonData _User = _UserInfo[0];
			ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());
			
			if (_resultVal != 1)  // 동일 계정 중복 접속
			{
				ConnectKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectKillMessagePanel.SetActive(true);
			}
			
			//  패널 끔
			LoadingPanel.SetActive(false);
			
		}
		else
		{
			Debug.Log(this._thisTag + "] 오류 : " + _www.error);
		
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessagePanel.SetActive(true);
			
			//  로딩 패널 끔
			LoadingPanel.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// 스마트폰 뒤로가기 버튼 클릭
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GameMain();
			return;
		}

		// A ray is built every frame, but only a left press or first touch goes on to the raycast.
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);		// 1색로 pick과 같이 Touch의 좌표를 가져온다
		
		if (Input.GetMouseButtonDown(0))								// Touch했을때의 ray에 돌격하는 Collider가 없다면 return 해준다
			if (Physics.Raycast(ray, out hit, 100.0f))									// 있을경우 해당 if문 안을 실행시킨다
			{

				// Vector4 converts to Color, whose channels are 0..1, so 255 is taken as full
				// white.
				hit.collider.GetComponent<SpriteRenderer>().color = new Vector4(255, 255, 255, 255);

				// Any other tag, including one for the warrior region, leaves the kind unchanged
				// and loads nothing.
				switch(hit.collider.tag)
				{
				case "Archer":
					_psiStageKind = StageKind.CA;
					StartCoroutine(GotoStageKind());
					break;
				case "Magic":
					_psiStageKind = StageKind.CM;
					StartCoroutine(GotoStageKind());
					break;
				case "Knight":
					_psiStageKind = StageKind.CK;
					StartCoroutine(GotoStageKind());
					break;
				case "UnLimitUnit":
					_psiStageKind = 4;
					StartCoroutine(GotoStageKind(true));
					break;
				default:
					break;
				}
			}
	}

	/// <summary>
	/// The half-second wait lets the click sound play before the scene load starts; the loading
	/// panel also covers the screen during the wait.
	/// </summary>
	IEnumerator GotoStageKind(bool _isUnLimit = false)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);

		yield return new WaitForSeconds(0.5f);

		if (_isUnLimit)
		{
			SceneManager.LoadSceneAsync("401_UnLimitStageRank");
		}
		else
		{
			SceneManager.LoadSceneAsync("201_StageSelect");
		}
	}

	public void GameMain()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play(); // 클릭 사운드

		// Resets timeScale to 1 so the home scene does not start paused if an earlier scene left
		// it at 0.
		Time.timeScale = 1;
		
		LoadingPanel.SetActive(true);
		SceneManager.LoadSceneAsync("01_NewHomeScene"); // 씬전환
	}

	public void ConnectionKillMessageClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play(); // 클릭 사운드

		LoadingPanel.SetActive(true);
		ConnectKillMessagePanel.SetActive(false);
		// Quits on closing this panel so the second session does not go on; in the editor,
		// Application.Quit does nothing.
		Application.Quit();
	}

	public void ClickMessageBoxClose()		// 메시지창 - 닫기
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play(); // 클릭 사운드

		MessagePanel.SetActive(false);
	}
	
}
