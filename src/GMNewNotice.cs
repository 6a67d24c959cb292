/*
 * Runs the notice screen: Start picks which notice list to request from the scene the player came
 * from, then LoginCheck asks the server whether this phone still owns the account before NewsInfo
 * downloads the list and builds one NoticeUnit per entry in the grid. NoticeContentsCall opens the
 * content popup, NewsContentsImgShow downloads and sizes the image, and UserNewsRead reports the
 * notice as read once the image has loaded. LoadingPanel is shown at the start of each request and
 * hidden on every exit path. The static _pssNoticeBeforeSceneName decides both the list requested
 * and the scene that ClickBackBtn returns to.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes; // 안티치팅코드

/// <summary>
/// 게임 공지사항 새로운 버전
/// </summary>
public class GMNewNotice : MonoBehaviour
{
	public Transform Notice_SV; //공지 스크롤
	public GameObject Notice_Grid; //공지 그리드
	public GameObject NoticeUnit; // 공지 단위
	public GameObject Contents_Panel; // 이미지컨텐츠 패널
	public Transform Contents_SV; //컨텐츠 스크롤
	public GameObject Contents_Grid; //컨텐츠 그리드
	public UITexture ContentsImg; //참조할 이미지 객체
	public GameObject MessageBoxPanel; // 메세지 팝업
	public UILabel MessageLB; // 메세지 LB
	public GameObject ConnectionKillMessagePanel;
	public UILabel ConnectionKillMessageLB;
	public GameObject LoadingPanel; //로딩 패널
	
	/// <summary>
	/// Holds "0" or "1", set once in Start and sent unchanged as the news_location field; "1" also
	/// makes an empty list leave the scene at once.
	/// </summary>
	ObscuredString _newsLocation; //참조할 데이터(0 로비, 1 메인씬전)
	
	protected string _thisTag = "[GMNewNotice]"; // 디버깅 확인용 태그
	
	/// <summary>
	/// Static, so it keeps its value across scene loads and must be set before this scene starts;
	/// "01_MainDoorScene" selects list "1", and "80_NewSetting" makes the back button return there,
	/// while any other value, including empty, selects "0" and the home scene.
	/// </summary>
	public static string _pssNoticeBeforeSceneName = string.Empty; //공지씬으로 오기 전 씬확인
	
	void Awake() 
	{
		Contents_Panel.SetActive(false); //컨텐츠 팝업 시작은 꺼진상태
	}
	// Use this for initialization
	void Start () 
	{
		if(_pssNoticeBeforeSceneName == "01_MainDoorScene")
		{
			_newsLocation = "1";
		}
		else
		{
			_newsLocation = "0";
		}
		// The notice list is only requested after this check succeeds, so a second device on the
		// same account never sees it.
		StartCoroutine(LoginCheck());
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The Escape key (Android back button) takes the same path as the on-screen back button,
		// including its click sound.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ClickBackBtn();
		}
	}
	
	IEnumerator LoginCheck()
	{
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("phone_id", GMNewHome._phoneID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
		
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			
			JsonData _UserInfo = _Json["UserInfo"];
			
			JsonData _User = _UserInfo[0];
			
			// Only the first UserInfo entry is read; any resultVal other than 1 counts as a
			// duplicate login.
			ObscuredInt _resultVal = System.Convert.ToInt32(_User["resultVal"].ToString());
			
			if(_resultVal != 1)
			{
				LoadingPanel.SetActive(false);
				// The kill panel's close button quits the application, so this path does not retry
				// or continue.
				ConnectionKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectionKillMessagePanel.SetActive(true);
			}
			else
			{
				LoadingPanel.SetActive(false);
				StartCoroutine(NewsInfo(_newsLocation));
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
	
	/// <summary>
	/// Clears units from an earlier list by tag, so each NoticeUnit prefab instance must carry the
	/// "NoticeUnit" tag or it will pile up on reload.
	/// </summary>
	void ItemDataDelete()
	{
		GameObject[] _obj = GameObject.FindGameObjectsWithTag("NoticeUnit");
		
		for(int i=0; i<_obj.Length; i++)
		{
			if(_obj.Length > 0)
			{
				GameObject.DestroyObject(_obj[i]);
			}
		}
	}

	IEnumerator NewsInfo(ObscuredString _location)
	{
		LoadingPanel.SetActive(true);
		ItemDataDelete(); //기존 적용되어 있는 아이템 초기화
		
		Notice_SV.GetComponent<UIScrollView>().ResetPosition();
		
		WWWForm _form = new WWWForm();
		
		_form.AddField("news_location", _location);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_NoticeInfo.asp", _form);
		
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			
			JsonData _UserInfo = _Json["UserInfo"];
			
			// An empty UserInfo array takes the else branch below rather than building nothing.
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count > 0)
			{
				for(int i=0; i<_count; i++)
				{
					JsonData _User = _UserInfo[i];
					
					ObscuredInt news_id = System.Convert.ToInt32(_User["news_id"].ToString());
					ObscuredString news_titleimg = _User["news_titleimg"].ToString();
					ObscuredString news_contentsimg = _User["news_contentsimg"].ToString();
					ObscuredString news_link = _User["news_link"].ToString();
					
					GameObject makeUnit = Instantiate(NoticeUnit, Notice_Grid.transform.position, Quaternion.identity) as GameObject;
							
					// The three-digit index keeps names in list order when sorted as text, e.g. i
					// = 7 gives "Notice_007" and i = 12 gives "Notice_012".
					makeUnit.gameObject.name = string.Format("Notice_{0:000}", i);
					// After parenting, scale and local position are reset so the unit takes the
					// grid's space and the grid's Reposition call can place it.
					makeUnit.transform.parent = Notice_Grid.transform;
					makeUnit.transform.localScale = Vector3.one;
					makeUnit.transform.localPosition = Vector3.zero;
					
					NewNoticeUnit NewStageUnit = makeUnit.GetComponent<NewNoticeUnit>();
					NewStageUnit.NoticeSetting(news_id, news_titleimg, news_contentsimg, news_link);
				}
				// Called once after all units exist so the grid lays them out in a single pass.
				Notice_Grid.GetComponent<UIGrid>().Reposition();
				
				LoadingPanel.SetActive(false);
			}
			else
			{
				// 게임 시작시 불러온 공지사항 내용이 없을 경우 바로 씬이동
				if(_location == "1")
				{
					// With location "1" and no notices the scene is left at once; the lobby list
					// ("0") stays open empty.
					ClickBackBtn();
				}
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
	
	//유니티 스프라이트에 이미지 입력
	public void NoticeContentsCall(ObscuredString _newsContentsImg, ObscuredInt _newsID)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		// The content file name is appended to the server's NewsImg folder to form the full image
		// URL.
		StartCoroutine(NewsContentsImgShow(GMNewIntro.HTTP_IP_VerCheck + "games/NewsImg/" + _newsContentsImg, _newsID));
	}
	
	IEnumerator NewsContentsImgShow(ObscuredString _url, ObscuredInt _newsID)
	{
		LoadingPanel.SetActive(true);
		Contents_Panel.SetActive(true); //임시 컨텐츠 출력 패널
		
		Contents_SV.GetComponent<UIScrollView>().ResetPosition();
		// Scroll position and grid are reset before the new image is added so the popup opens at
		// the top.
		Contents_Grid.GetComponent<UIGrid>().Reposition();
		
		UITexture makeUnit = Instantiate(ContentsImg, Contents_Grid.transform.position, Quaternion.identity) as UITexture;
		
		makeUnit.gameObject.name = "Contents";
		makeUnit.transform.parent = Contents_Grid.transform;
		makeUnit.transform.localScale = Vector3.one;
		makeUnit.transform.localPosition = Vector3.zero;
		
		WWW _www = new WWW(_url);
		
		yield return _www;
		
		if(_www.isDone && _www.error == null)
		{
			UITexture _texture = makeUnit.GetComponent<UITexture>();
			_texture.mainTexture = _www.texture;
			
			makeUnit.GetComponent<UIWidget>().MakePixelPerfect();
			
			// The grid's cell height is set to the image's pixel-perfect height so the scroll view
			// spans the whole image.
			Contents_Grid.GetComponent<UIGrid>().cellHeight = makeUnit.GetComponent<UIWidget>().localSize.y;
			
			// The collider is resized to the image's width and height so drags anywhere on it
			// reach the scroll view.
			makeUnit.GetComponent<BoxCollider>().size = new Vector3(makeUnit.GetComponent<UIWidget>().localSize.x ,makeUnit.GetComponent<UIWidget>().localSize.y, 0);
			
			LoadingPanel.SetActive(false);
			
			// The read report is sent only after the image shows; a failed download leaves the
			// notice unreported.
			StartCoroutine(UserNewsRead(_newsID));
		}
		else
		{
			Debug.Log(_thisTag + " NewsContentsImgShow() 오류 : " + _www.error);
			LoadingPanel.SetActive(false);
		}
	}
	
	IEnumerator UserNewsRead(ObscuredInt _newsID)
	{
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		
		_form.AddField("news_id", _newsID);
		_form.AddField("id", GMNewHome._googleID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserNewsRead_I.asp", _form);
		
		yield return _www;
		
		if(_www.isDone && _www.error == null)
		{
			LoadingPanel.SetActive(false);
		}
		else
		{
			Debug.Log(_thisTag + " NewsContentsImgShow() 오류 : " + _www.error);
			LoadingPanel.SetActive(false);
		}
	}
	
	// 버튼 액션 모음
	public void ClickNoticeListGo()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		// Closes the popup by destroying whatever object has the "ContentsUnit" tag before hiding
		// the panel.
		GameObject.DestroyObject(GameObject.FindGameObjectWithTag("ContentsUnit"));
		Contents_Panel.SetActive(false);
	}
	
	public void ClickBackBtn()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);
		if(_pssNoticeBeforeSceneName == "80_NewSetting")
		{
			SceneManager.LoadSceneAsync("80_NewSetting");
		}
		else
		{
			SceneManager.LoadSceneAsync("01_NewHomeScene");
		}
	}
	
	public void MessageBoxClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		MessageBoxPanel.SetActive(false);
	}
	
	public void ConnectionKillMessageClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		// LoadingPanel is shown first so no other button can be pressed while the application
		// quits.
		LoadingPanel.SetActive(true);
		ConnectionKillMessagePanel.SetActive(false);
		Application.Quit();
	}
}
