using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

/// <summary>
/// The friends screen. It checks for a duplicate login, shows currencies, and builds the request,
/// recommendation and friend lists. It also handles friend actions, bulk friendship point sends and
/// the weapon info panel for a friend.
/// </summary>
public class GMNewFriend : MonoBehaviour {

	public UILabel 							FriendTitle;							// 친구

	public UILabel							ActionLB;								// 보유 Action
	public UILabel							GoldLB;									// 보유 Gold
	public UILabel							FPointLB;								// 보유 FPoint
	public UILabel							GamLB;									// 보유 Gam

	public GameObject[]						TabSelectImg;							// 탭 선택 이미지
	public GameObject[]						TabSelect;								// 탭 선택
	public GameObject[]						TabContents;							// 아이템 콘텐츠
	public Transform[]						ItemScrollView;							// 아이템 스크롤뷰
	public GameObject[]						FriendUnit;								// 친구 오브젝트
	public GameObject[]						TabNewImg;								// 탭 new 표시

	public UILabel							FriendWaitLB;							// 친구요청
	public UILabel							FriendLB;								// 나의 친구
	public UILabel							InputLB;								// 검색할 친구 닉네임
	public UILabel							FPointTransFNameLB;						// 우정포인트 일괄전송 결과

	public GameObject						ToastMessagePanel;						// 토스트메세지 패널
	public UILabel							ToastMessageLB;							// 토스트메세지 LB

	public GameObject						FriendDeleteMessagePanel;				// 친구삭제 메세지
	public UILabel							FriendDeleteLB;							// 친구삭제 메세지 LB

	public GameObject						StrongPanel;							// 친구 강화정보 패널
	public UILabel							FriendNameLB;							// 강화친구 닉네임 LB
	public GameObject						WeaponUsedBG;							// 착용중인 무기 표시
	public UILabel							WeaponNameLB;							// 보유무기 이름
	public UISprite							WeaponImg;								// 보유무기 이미지
	public UILabel							WeaponLevelLB;							// 보유무기 레벨
	public UILabel							HPStrongLevelLB;						// HP강화레벨
	public UILabel							HPLB;									// HP
	public UILabel							DefStrongLevelLB;						// Def강화레벨
	public UILabel							DefLB;									// Def
	public UILabel							AtkStrongLevelLB;						// Atk강화레벨
	public UILabel							AtkLB;									// Atk
	public UISprite							Skill1Img;								// 스킬1 이미지
	public UISprite							Skill2Img;								// 스킬2 이미지
	public UISprite							Skill3Img;								// 스킬3 이미지
	public UISprite							Skill4Img;								// 스킬4 이미지
	public UILabel							Skill1LB;								// 스킬1
	public UILabel							Skill2LB;								// 스킬2
	public UILabel							Skill3LB;								// 스킬3
	public UILabel							Skill4LB;								// 스킬4
	public UILabel							WeaponNumLB;							// 보유무기
	public UILabel							PetNumLB;								// 보유펫

	public GameObject						MessageBoxPanel;						// 메세지박스 오브젝트
	public UILabel							MessageLB;								// 메세지박스 토스트

	public GameObject						ConnectionKillMessageBoxObj;			// 접속종료 메세지박스 오브젝트
	public UILabel							ConnectionKillMessageLB;				// 접속종료 메세지박스

	public GameObject						LoadingPanel;

	private ObscuredInt 					char_gold;								// 보유골드
	private ObscuredInt 					char_gam;								// 보유캐시(겜)
	private ObscuredInt 					char_action;							// 보유액션
	private ObscuredInt 					char_fpoint;							// 보유우정점수
	// 이전선택된 탭이름
	private ObscuredString					_beforeTabName = string.Empty;			// 이전선택된 탭이름

	// 친구 승락, 거절, 삭제 등을 체크할 정보 저장
	private ObscuredString					_copyFriendID;							// 복사될 ID
	private ObscuredInt						_copyFriendKind;						// 복사될 친구 종류
	private ObscuredInt						_copyKind;								// 복사될 카테고리

	protected ObscuredInt					_actionCnt;

	// 친구 강화정보 보여지는 속성 초기 비주얼 동적할당을 위해 저장할 변수
	ObscuredString							_pFriendID = string.Empty;				// 친구 강화정보 보여지는 속성 초기 비주얼 동적할당을 위해 저장할 변수

	// 강화수치 Dictionary저장을 위한 변수
	static Dictionary<string, int>         strongValueDict1;
	static Dictionary<string, int>         strongValueDict2;
	static Dictionary<string, int>         strongValueDict3;

	// 접근제한, 로그인 체크, 나의정보 불러오기
	void Start()
	{
		StartCoroutine( LoginCheck() );
	}

	/// <summary>
	/// Escape is also the Android back key, so the hardware back button acts like the back button.
	/// </summary>
	void Update()
	{
		// 뒤로가기 버튼 Fun
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			ClickBackBtn();
		}
	}
	
	// 접근제한, 중복 접속 체크
	IEnumerator LoginCheck()
	{
		LoadingPanel.SetActive( true );

		// 통신체크
		WWWForm form = new WWWForm ();

		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		form.AddField( "phone_id", 		  GMNewHome._phoneID );

		// 서버 파일 Link
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", form );
		
		yield return www;

		// 통신 성공 유무 체크, 데이터가 있으면 저장하고 없으면 롤백
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );
			
			JsonData	childJson;
			childJson = json["UserInfo"];

			JsonData tmpData;
			tmpData = childJson[0];

			ObscuredInt resultVal;
			string		tmpResultVal;

			tmpResultVal = tmpData["resultVal"].ToString();
			resultVal = Convert.ToInt32( tmpResultVal );
			
			// Any result other than 1 means the server found this account active on another
			// device. Only 1 lets the screen load.
			if( resultVal != 1 )
			{
				// Closing this box calls ConnectionKillMessageClose, which disconnects and quits,
				// so the screen goes no further.
				ConnectionKillMessageLB.text = "Error Code : 00001\n\n" + "동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectionKillMessageBoxObj.SetActive(true);
				LoadingPanel.SetActive(false);
			}
			else
			{
				FriendTitle.text = "친구";

				// Player info is requested only after the duplicate-login check passes, so a
				// rejected session never builds the lists.
				StartCoroutine( MyInfo() );
				LoadingPanel.SetActive(false);
			}

		}
		// 통신오류
		else
		{
			LoadingPanel.SetActive(false);

			Debug.Log ("오류 : " + www.error);

			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
		}
	}
	
	// 나의 정보 받아오기
	IEnumerator	MyInfo()
	{
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );

		// 통신체크
		WWWForm form = new WWWForm ();
		
		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		
		// 서버 파일 Link
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", form );
		
		yield return www;
		
		// 통신 성공 유무 체크, 데이터가 있으면 저장하고 없으면 에러열기
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );

			JsonData	childJson;
			childJson = json["UserInfo"];
			
			ObscuredInt cnt;
			cnt = childJson.Count;

			if( cnt != 0 )
			{
				JsonData tmpData;
				tmpData = childJson[0];
				
				ObscuredString	tmp;
				
				tmp			= tmpData["gam"].ToString();
				char_gam		= Convert.ToInt32( tmp );
				
				tmp			= tmpData["gold"].ToString();
				char_gold		= Convert.ToInt32( tmp );
				
				tmp			= tmpData["action"].ToString();
				char_action		= Convert.ToInt32( tmp );
				
				tmp			= tmpData["action_plus"].ToString();
				ObscuredInt char_action_plus = Convert.ToInt32( tmp );
				
				tmp			= tmpData["fpoint"].ToString();
				char_fpoint	= Convert.ToInt32( tmp );

				// The action shown is the sum of both pools, for example action 5 plus action_plus
				// 3 shows 8.
				_actionCnt	= char_action + char_action_plus;

				// The format "#,##0" groups thousands, so 12345 shows as "12,345" and 0 shows as
				// "0".
				ActionLB.text	= string.Format("{0:#,##0}", _actionCnt );
				FPointLB.text	= string.Format("{0:#,##0}", char_fpoint );
				GoldLB.text		= string.Format("{0:#,##0}", char_gold );
				GamLB.text		= string.Format("{0:#,##0}", char_gam );
				// All tab highlights are cleared before TabNewInfo switches on the starting tab.
				TabInit();

				StartCoroutine( TabNewInfo() );

				LoadingPanel.SetActive( false );
			}
			else
			{

				LoadingPanel.SetActive( false );
			}

		}
		// 통신오류
		else
		{
			Debug.Log ("오류 : " + www.error);

			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);

			LoadingPanel.SetActive( false );
		}
	}

	// 탭별 신규 정보 확인
	IEnumerator	TabNewInfo()
	{
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );

		// 통신연계정보 설정
		WWWForm form = new WWWForm ();
		
		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		
		// 판별식
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserFriendStateCount_S.asp", form );
		
		yield return www;

		// 통신 성공 유무 체크
		if( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );

			JsonData	childJson;
			childJson = json["UserInfo"];
			
			ObscuredInt cnt;
			cnt = childJson.Count;

			if( cnt > 0 )
			{
				JsonData tmpData;
				tmpData = childJson[0];
				
				ObscuredInt _tab1;
				ObscuredInt _tab2;
				
				ObscuredString tmpTab1;
				ObscuredString	tmpTab2;

				tmpTab1			= tmpData["resultVal"].ToString();
				tmpTab2			= tmpData["resultVal2"].ToString();

				_tab1 			= Convert.ToInt32( tmpTab1 );
				_tab2			= Convert.ToInt32( tmpTab2 );
				
				// new 출력
				if( _tab1 > 0 )
				{
					TabNewImg[0].SetActive(true);
				}

				// new 출력
				if( _tab2 > 0 )
				{
					TabNewImg[1].SetActive(true);
				}

				// 처음 접근 탭 선택 분류
				// 친구요청이 있으면 첫번째 탭
				if( _tab1 > 0 )
				{
					TabSelectImg[0].SetActive(true);
					TabSelect[0].SetActive(true);
					TabSelect[1].SetActive(true);
					
					// The first tab holds two lists at once: requests in slot 0 and
					// recommendations in slot 1.
					StartCoroutine( GetFriendWaiting(0) );
					StartCoroutine( GetFriendRecommand(1) );
				}
				// 친구요청이 없고 친구가 있으면 두번째 탭
				else if( _tab2 > 0 )
				{
					TabSelectImg[1].SetActive(true);
					TabSelect[2].SetActive(true);
					
					StartCoroutine( GetUserFriend(2) );
				}
				// 친구요청이 없고 친구가 없으면 첫번째 탭
				else
				{
					TabSelectImg[0].SetActive(true);
					TabSelect[0].SetActive(true);
					TabSelect[1].SetActive(true);
					
					StartCoroutine( GetFriendWaiting(0) );
					StartCoroutine( GetFriendRecommand(1) );
				}

				LoadingPanel.SetActive( false );
			}
			else
			{
				LoadingPanel.SetActive( false );
			}
		}
		// 통신오류
		else
		{
			// 콘솔에 오류 출력
			Debug.Log ("오류 : " + www.error);

			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);

			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
	}

	/// <summary>
	/// Tab select indexes 0 and 1 belong to the first tab and 2 to the second, so TabSelect needs
	/// at least three entries and TabSelectImg at least two.
	/// </summary>
	private void TabInit()
	{
		for( int i = 0 ; i < 2 ; i ++ )
		{
			TabSelectImg[i].SetActive(false);

			TabSelect[i].SetActive(false);
		}

		TabSelect[2].SetActive(false);
	}

	public void TabClick( GameObject TabName )
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		string		name;
		name = TabName.name;

		// Clicking the tab that is already open does nothing. _beforeTabName starts empty and is
		// not set by TabNewInfo, so the first click on any tab reloads it, even the one chosen
		// automatically.
		if( _beforeTabName != name)
		{
			TabInit();

			switch( name )
			{
			case "Tab1" :
				TabSelectImg[0].SetActive(true);
				TabSelect[0].SetActive(true);
				TabSelect[1].SetActive(true);

				StartCoroutine( GetFriendWaiting(0) );
				StartCoroutine( GetFriendRecommand(1) );
				
				break;
				
			case "Tab2" :
				TabSelectImg[1].SetActive(true);
				TabSelect[2].SetActive(true);

				StartCoroutine( GetUserFriend(2) );
				
				break;
				
			}
			_beforeTabName = name;
		}
	}

	// 보유리스트 데이터 삭제
	void	ItemDataDelete( string _unitTag )
	{
		// Clearing works by tag, so each list's unit prefab needs its own tag. If two prefabs
		// shared a tag, clearing one list would also empty the other.
		GameObject[] FindCraftMtUnits = GameObject.FindGameObjectsWithTag( _unitTag );
		
		for (int i = 0; i < FindCraftMtUnits.Length; i++)
		{
			// This check is always true inside the loop. When no objects are found, the loop body
			// never runs.
			if (FindCraftMtUnits.Length > 0)
			{
				DestroyObject (FindCraftMtUnits [i]);
			}
		}
	}

	// 친구요청 리스트
	IEnumerator GetFriendWaiting( int _kind )
	{
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );

		// 함수를 계속 호출하니 오브젝트 생성/삭제 충돌이 간간이 일어나서 기존 에 생성한 오브젝트 삭제
		ItemDataDelete( FriendUnit[_kind].tag );
		// Idle Unit 리스트 스크롤 셋팅
		ItemScrollView[_kind].GetComponent<UIScrollView>().ResetPosition();

		// 통신연계정보 설정
		WWWForm form = new WWWForm ();
		
		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		// State 1 asks this endpoint for pending requests. GetUserFriend sends state 2 to the same
		// endpoint for the friend list.
		form.AddField( "friend_state", 	"1" );
		
		// 판별식
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserFriendStateList_S.asp", form );
		
		// Destroy in Unity completes at the end of the frame. Because this wait spans at least one
		// frame, the old units removed above are gone before the new ones are instantiated under
		// the same parent.
		yield return www;

		// 통신 성공 유무 체크
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );

			JsonData	childJson;
			childJson = json["UserInfo"];
			
			// 데이터 Count 파악
			ObscuredInt dataCount;
			dataCount = childJson.Count;

			// With an empty reply the count label keeps its previous text, and the list stays
			// empty because it was cleared above.
			if( dataCount > 0 )
			{
				// 리스트 몇개인지 보여주면서 max값 터치
				FriendWaitLB.text = "[FF0000]" + dataCount + "[-] / 30 명";

				for( int i = 0 ; i < dataCount ; i ++ )
				{
					JsonData tmpData;
					tmpData = childJson[i];
					
					ObscuredString	_friendID;
					ObscuredInt		_friendCharID;
					ObscuredString	_friendLevel;
					ObscuredString	_friendName;

					_friendID		= tmpData["friend_id"].ToString();
					_friendCharID	= Convert.ToInt32(tmpData["friend_char_id"].ToString());
					_friendLevel	= tmpData["friend_level"].ToString();
					_friendName		= tmpData["friend_name"].ToString();

					GameObject	makeUnit = Instantiate( FriendUnit[_kind],
					                           				TabContents[_kind].transform.position,
					                           				Quaternion.identity ) as GameObject;
					
					
					// The three-digit zero padding keeps name order equal to server order past
					// nine rows. For example, Friend010 sorts after Friend009, whereas "Friend10"
					// would sort before "Friend9".
					makeUnit.gameObject.name = string.Format ("Friend{0:000}", i ) ;
					// Instantiate places the unit at a world position. Reparenting and then
					// resetting local scale and position lets the UIGrid below lay it out.
					// Reposition only arranges children that are already under the grid.
					makeUnit.transform.parent = TabContents[_kind].transform;
					makeUnit.transform.localScale = Vector3.one;
					makeUnit.transform.localPosition = Vector3.zero;

					NewFriendUnit1	NewFriendUnit1 = makeUnit.GetComponent<NewFriendUnit1>();
					NewFriendUnit1.ItemSetting( _friendID,
					                           _friendCharID,
					                           _friendLevel,
					                           _friendName );

					NewFriendBtn NewFriendBtn = makeUnit.GetComponentInChildren<NewFriendBtn>();
					// Each button carries the friend id, an action code and a list index. Codes 1
					// and 2 act on a request, 3 on a recommendation, 4 on a friendship point send
					// and 5 on a delete. Indexes 0, 1 and 2 choose which list
					// FriendKindSaveProcess reloads afterward.
					NewFriendBtn.BtnSetting(_friendID, 1, 0);

					NewFriendRejectBtn NewFriendRejectBtn = makeUnit.GetComponentInChildren<NewFriendRejectBtn>();
					NewFriendRejectBtn.BtnSetting(_friendID, 2, 0);
				}

				// 아이템 표시
				TabContents[_kind].GetComponent<UIGrid>().Reposition();

				// 로딩패널 비활성화
				LoadingPanel.SetActive( false );
			}
			else
			{
				// 로딩패널 비활성화
				LoadingPanel.SetActive( false );
			}
		}
		// 통신오류
		else
		{
			// 콘솔에 오류 출력
			Debug.Log ("오류 : " + www.error);
			
			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);

			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
	}

	// 친구추천
	IEnumerator GetFriendRecommand( ObscuredInt _kind )
	{
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );

		// 함수를 계속 호출하니 오브젝트 생성/삭제 충돌이 간간이 일어나서 기존 에 생성한 오브젝트 삭제
		ItemDataDelete( FriendUnit[_kind].tag );
		// Idle Unit 리스트 스크롤 셋팅
		ItemScrollView[_kind].GetComponent<UIScrollView>().ResetPosition();

		// 통신연계정보 설정
		WWWForm form = new WWWForm ();
		
		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		
		// 판별식
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_FriendRecommandList_S.asp", form );
		
		yield return www;

		// 통신 성공 유무 체크
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );

			JsonData	childJson;
			childJson = json["UserInfo"];
			
			// 데이터 Count 파악
			ObscuredInt dataCount;
			dataCount = childJson.Count;
			
			if( dataCount > 0 )
			{
				for( int i = 0 ; i < dataCount ; i ++ )
				{
					JsonData tmpData;
					tmpData = childJson[i];
					
					ObscuredString	_friendID;
					ObscuredInt		_friendCharID;
					ObscuredString	_friendLevel;
					ObscuredString	_friendName;

					_friendID		= tmpData["friend_id"].ToString();
					_friendCharID	= Convert.ToInt32(tmpData["friend_char_id"].ToString());
					_friendLevel	= tmpData["friend_level"].ToString();
					_friendName		= tmpData["friend_name"].ToString();

					GameObject	makeUnit = Instantiate( FriendUnit[_kind],
					                           				TabContents[_kind].transform.position,
					                           				Quaternion.identity ) as GameObject;
					
					
					makeUnit.gameObject.name = string.Format ("Friend{0:000}", i ) ;
					makeUnit.transform.parent = TabContents[_kind].transform;
					makeUnit.transform.localScale = Vector3.one;
					makeUnit.transform.localPosition = Vector3.zero;

					NewFriendUnit2	NewFriendUnit2 = makeUnit.GetComponent<NewFriendUnit2>();
					NewFriendUnit2.ItemSetting( _friendID,
					                           _friendCharID,
					                           _friendLevel,
					                           _friendName );

					NewFriendBtn NewFriendBtn = makeUnit.GetComponentInChildren<NewFriendBtn>();
					NewFriendBtn.BtnSetting(_friendID, 3, 1);
				}

				// 아이템 표시
				TabContents[_kind].GetComponent<UIGrid>().Reposition();

				// 로딩패널 비활성화
				LoadingPanel.SetActive( false );
			}
			else
			{
				// 로딩패널 비활성화
				LoadingPanel.SetActive( false );
			}
		}
		// 통신오류
		else
		{
			// 콘솔에 오류 출력
			Debug.Log ("오류 : " + www.error);
			
			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);

			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
	}

	// 나의 친구
	IEnumerator GetUserFriend( int _kind )
	{
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );

		// 함수를 계속 호출하니 오브젝트 생성/삭제 충돌이 간간이 일어나서 기존 에 생성한 오브젝트 삭제
		ItemDataDelete( FriendUnit[_kind].tag );
		// Idle Unit 리스트 스크롤 셋팅
		ItemScrollView[_kind].GetComponent<UIScrollView>().ResetPosition();

		// 통신연계정보 설정
		WWWForm form = new WWWForm ();
		
		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		form.AddField( "friend_state", 	"2" );
		
		// 판별식
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserFriendStateList_S.asp", form );
		
		yield return www;

		// 통신 성공 유무 체크
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );

			JsonData	childJson;
			childJson = json["UserInfo"];
			
			// 데이터 Count 파악
			ObscuredInt dataCount;
			dataCount = childJson.Count;


			if( dataCount > 0 )
			{
				// 리스트 몇개인지 보여주면서 max값 터치
				FriendLB.text = "[FF0000]" + dataCount + "[-] / 50 명";

				for( int i = 0 ; i < dataCount ; i ++ )
				{
					JsonData tmpData;
					tmpData = childJson[i];
					
					ObscuredString	_friendID;
					ObscuredInt		_friendCharID;
					ObscuredString	_friendLevel;
					ObscuredString	_friendName;
					ObscuredString	_friendLoginTime;
					ObscuredString	_canFPoint;
					ObscuredString	_remainTime;

					_friendID		= tmpData["friend_id"].ToString();
					_friendCharID	= Convert.ToInt32(tmpData["friend_char_id"].ToString());
					_friendLevel	= tmpData["friend_level"].ToString();
					_friendName		= tmpData["friend_name"].ToString();
					_friendLoginTime= tmpData["friend_logintime"].ToString();
					_canFPoint		= tmpData["canFPoint"].ToString();
					_remainTime		= tmpData["remainTime"].ToString();

					GameObject	makeUnit = Instantiate( FriendUnit[_kind],
					                           				TabContents[_kind].transform.position,
					                           				Quaternion.identity ) as GameObject;
					
					
					makeUnit.gameObject.name = string.Format ("Friend{0:000}", i ) ;
					makeUnit.transform.parent = TabContents[_kind].transform;
					makeUnit.transform.localScale = Vector3.one;
					makeUnit.transform.localPosition = Vector3.zero;

					NewFriendInfoBtn NewFriendInfoBtn = makeUnit.GetComponentInChildren<NewFriendInfoBtn>();
					NewFriendInfoBtn.BtnSetting(_friendID);

					NewFriendUnit3	NewFriendUnit3 = makeUnit.GetComponent<NewFriendUnit3>();
					NewFriendUnit3.ItemSetting(_friendID,
					                           _friendCharID,
					                           _friendLevel,
					                           _friendName,
					                           _friendLoginTime ,
					                           _canFPoint,
					                           _remainTime);

					// The send button is configured only when the server reports "y". In other
					// rows it keeps whatever the prefab set up.
					if( _canFPoint == "y" )
					{
						NewFriendBtn NewFriendBtn = makeUnit.GetComponentInChildren<NewFriendBtn>();
						NewFriendBtn.BtnSetting(_friendID, 4, 2);
					}


					NewFriendRejectBtn NewFriendRejectBtn = makeUnit.GetComponentInChildren<NewFriendRejectBtn>();
					NewFriendRejectBtn.BtnSetting(_friendID, 5, 2);
				}

				// 아이템 표시
				TabContents[_kind].GetComponent<UIGrid>().Reposition();

				// 로딩패널 비활성화
				LoadingPanel.SetActive( false );
			}
			else
			{
				// 로딩패널 비활성화
				LoadingPanel.SetActive( false );
			}
		}
		// 통신오류
		else
		{
			// 콘솔에 오류 출력
			Debug.Log ("오류 : " + www.error);
			
			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);

			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
	}

	// 친구관계 저장하기
	public void	FriendKindSave( string _friendID, int _friendKind, int _kind)
	{
		// 친구 삭제 일경우
		if( _friendKind == 5 )
		{
			// 복사
			_copyFriendID		= _friendID;
			_copyFriendKind		= _friendKind;
			_copyKind			= _kind;

			FriendDeleteLB.text = "선택한 친구를 삭제하시겠습니까?";
			FriendDeleteMessagePanel.SetActive( true );
		}
		// 친구추가, 수락, 거절
		else
		{
			StartCoroutine( FriendKindSaveProcess( _friendID, _friendKind, _kind) );
		}
	}

	// 친구삭제 창 답변 Yes
	public void	ClickFriendDeleteYes()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		// This uses the values stored by FriendKindSave when the confirmation panel opened.
		StartCoroutine( FriendKindSaveProcess( _copyFriendID,
		                                      _copyFriendKind,
		                                      _copyKind) );

		FriendDeleteMessagePanel.SetActive( false );
	}

	// 친구삭제 창 답변 No
	public void	ClickFriendDeleteNo()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

		// 복사된 변수 초기화
		_copyFriendID = string.Empty;
		// Clearing the stored values means a later Yes cannot reuse a cancelled deletion.
		_copyFriendKind = 0;
		_copyKind = 0;

		FriendDeleteMessagePanel.SetActive( false );
	}

	// 친구관계 저장
	IEnumerator	FriendKindSaveProcess( string _friendID, int _friendKind, int _kind, bool _isAll = false )
	{
		LoadingPanel.SetActive( true );

		// 통신체크
		WWWForm form = new WWWForm ();
		
		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		form.AddField( "friend_id", 	_friendID );
		form.AddField( "friend_kind", 	_friendKind );
		
		// 판별식
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserFriendRequest_UIS.asp", form );
		
		yield return www;
		
		// 통신 성공 유무 체크
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );
			
			JsonData	childJson;
			childJson = json["UserInfo"];
			
			// 데이터 Count 파악
			ObscuredInt _count;
			_count = childJson.Count;

			if( _count > 0 )
			{
				JsonData tmpData;
				tmpData = childJson[0];
				
				ObscuredString _resultVal;
				
				_resultVal	= tmpData["resultVal"].ToString();
				
				// A single action shows the server's result text as a short toast. A bulk send
				// writes it to FPointTransFNameLB instead, so each reply overwrites the previous
				// one and the last reply stays visible.
				if( !_isAll )
				{
					ToastMessageLB.text = _resultVal;

					ToastMessagePanel.SetActive( true );

					// The toast stays on screen for half a second. The list reload below starts
					// only after this wait, so the refreshed list appears after the toast
					// disappears.
					yield return new WaitForSeconds(0.5f);

					ToastMessagePanel.SetActive( false );
				}
				else
				{
					FPointTransFNameLB.text = _resultVal;

					FPointTransFNameLB.gameObject.SetActive (true);
				}
			}
			// 처리 실패
			else
			{
				MessageLB.text = "정상적으로 처리되지 않았습니다";
				
				MessageBoxPanel.SetActive( true );
			}

			// Only kinds 0, 1 and 2 reload a list here. The bulk send passes kind 3, which matches
			// no case, so each per-friend request skips the reload and FriendsPointSaveProcess
			// reloads the friend list once at the end.
			switch( _kind )
			{
			case 0 :
				StartCoroutine( GetFriendWaiting(_kind) );
				break;
				
			case 1 :
				StartCoroutine( GetFriendRecommand(_kind) );
				break;
				
			case 2 :
				StartCoroutine( GetUserFriend(_kind) );
				break;
			}

			// In bulk mode the loading panel stays up between requests. FriendsPointSaveProcess
			// hides it after its loop ends.
			if( !_isAll )
			{
				LoadingPanel.SetActive( false );
			}
		}
		// 통신오류
		else
		{
			// 콘솔에 오류 출력
			Debug.Log ("오류 : " + www.error);
			
			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);

			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
	}

	// 우정포인트 일괄 저장
	public void	FriendsPointSave()
	{
		StartCoroutine( FriendsPointSaveProcess() );
	}

	// 우정포인트 저장
	IEnumerator	FriendsPointSaveProcess()
	{
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );
		
		// 나의 친구리스트 가져오기
		// 나의 친구정보 가져오기
		WWWForm form = new WWWForm ();
		
		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		form.AddField( "friend_state", 	"2" );
		
		// 판별식
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserFriendStateList_S.asp", form );
		
		yield return www;
		
		// 통신 성공 유무 체크
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );
			
			JsonData	childJson;
			childJson = json["UserInfo"];
			
			// 데이터 Count 파악
			ObscuredInt dataCount;
			dataCount = childJson.Count;

			ObscuredInt _isFpoint;
			_isFpoint = 0;
			
			if( dataCount > 0 )
			{
				for( int i = 0 ; i < dataCount ; i ++ )
				{
					JsonData tmpData;
					tmpData = childJson[i];
					
					ObscuredString	_friendID;
					ObscuredString	_canFPoint;

					_friendID		= tmpData["friend_id"].ToString();
					_canFPoint		= tmpData["canFPoint"].ToString();

					// 우정포인트 처리가능한 친구일경우 확인
					if( _canFPoint == "y" )
					{
						// This counts how many friends were sent points. Zero means nothing was
						// sent and no reload is needed.
						_isFpoint = _isFpoint + 1;
						
						// 우정포인트 저장하는 함수 호출
						StartCoroutine( FriendKindSaveProcess( _friendID, 4, 3, true ) );

						// Sends are spaced one second apart, but this coroutine does not wait for
						// each reply. Replies can therefore arrive out of order, and
						// FPointTransFNameLB shows whichever arrives last.
						yield return new WaitForSeconds( 1.0f );
					}
				}

				// The friend list is reloaded only if at least one friend could receive points, so
				// the canFPoint flags refresh. The result label is hidden right after the reload
				// starts.
				if( _isFpoint > 0 )
				{
					StartCoroutine( GetUserFriend( 2 ) );

					FPointTransFNameLB.gameObject.SetActive (false);
				}

				LoadingPanel.SetActive( false );
			}
			else
			{
				FPointTransFNameLB.gameObject.SetActive (false);

				LoadingPanel.SetActive( false );
			}
		}
		// 통신오류
		else
		{
			FPointTransFNameLB.gameObject.SetActive (false);

			// 콘솔에 오류 출력
			Debug.Log ("오류 : " + www.error);
			
			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			
			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
	}

	#region 친구 검색 기능
	// 검색버튼 클릭함수
	public void	Click_FriendSearchBtn()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		// 입력된 데이터가 있는지 확인
		if(  InputLB.text.Trim().Length > 0  )
		{
			// 닉네임이 있으면 닉네임에 대한 친구리스트 함수 호출
			StartCoroutine( FriendSearch(  InputLB.text.Trim()  ) );
		}
		// 검색이 없다면 자동으로 친구추천 리스트 재로드
		else
		{
			Click_ReloadFriendRecommand();
		}
	}
	
	// 친구 검색
	IEnumerator FriendSearch(string _name)
	{
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );

		// 함수를 계속 호출하니 오브젝트 생성/삭제 충돌이 간간이 일어나서 기존 에 생성한 오브젝트 삭제
		ItemDataDelete( FriendUnit[1].tag );
		// Idle Unit 리스트 스크롤 셋팅
		ItemScrollView[1].GetComponent<UIScrollView>().ResetPosition();
		
		// 통신연계정보 설정
		WWWForm form = new WWWForm ();
		
		// 넘겨줄 값
		form.AddField( "id", 			GMNewHome._googleID );
		form.AddField( "friend_name", 	_name );
		
		// 판별식
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_FriendNameSearch_S.asp", form );
		
		yield return www;
		
		// 통신 성공 유무 체크
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );
			
			JsonData	childJson;
			childJson = json["UserInfo"];
			
			// 데이터 Count 파악
			ObscuredInt dataCount;
			dataCount = childJson.Count;
			
			// When nothing matches, the slot stays empty because it was already cleared before the
			// request.
			if( dataCount > 0 )
			{
				for( int i = 0 ; i < dataCount ; i ++ )
				{
					JsonData tmpData;
					tmpData = childJson[i];
					
					ObscuredString	_friendID;
					ObscuredInt		_friendCharID;
					ObscuredString	_friendLevel;
					ObscuredString	_friendName;
					
					_friendID		= tmpData["friend_id"].ToString();
					_friendCharID	= Convert.ToInt32(tmpData["friend_char_id"].ToString());
					_friendLevel	= tmpData["friend_level"].ToString();
					_friendName		= tmpData["friend_name"].ToString();
					
					GameObject	makeUnit = Instantiate( FriendUnit[1],
					                                   TabContents[1].transform.position,
					                                   Quaternion.identity ) as GameObject;
					
					
					makeUnit.gameObject.name = string.Format ("Friend{0:000}", i ) ;
					makeUnit.transform.parent = TabContents[1].transform;
					makeUnit.transform.localScale = Vector3.one;
					makeUnit.transform.localPosition = Vector3.zero;
					
					NewFriendUnit2	NewFriendUnit2 = makeUnit.GetComponent<NewFriendUnit2>();
					NewFriendUnit2.ItemSetting( _friendID,
					                           _friendCharID,
					                           _friendLevel,
					                           _friendName );
					
					NewFriendBtn NewFriendBtn = makeUnit.GetComponentInChildren<NewFriendBtn>();
					NewFriendBtn.BtnSetting(_friendID, 3, 1);
				}
				
				// 아이템 표시
				TabContents[1].GetComponent<UIGrid>().Reposition();
			}
			
			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
		// 통신오류
		else
		{
			// 콘솔에 오류 출력
			Debug.Log ("오류 : " + www.error);
			
			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);

			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
	}
	
	// 친구추천 리로드 버튼
	public void	Click_ReloadFriendRecommand()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		StartCoroutine( GetFriendRecommand(1) );
	}
	#endregion 친구 검색 기능
	
	// 친구 강화정보 탭 선택시
	public void	FriendWeaponBtn( GameObject CharKind )
	{
		// Button names map to character ids: ArcharBtn to 1, MagicBtn to 2 and KnightBtn to 3.
		// These buttons reuse the friend id stored when the panel opened.
		switch( CharKind.name )
		{
		case "ArcharBtn" :
			StartCoroutine( FriendWeaponInfo(_pFriendID, 1) );
			break;
			
		case "MagicBtn" :
			StartCoroutine( FriendWeaponInfo(_pFriendID, 2) );
			break;
			
		case "KnightBtn" :
			StartCoroutine( FriendWeaponInfo(_pFriendID, 3) );
			break;
		}
	}

	// 친구 강화정보 보기
	public void FriendWeaponInfoOpen( ObscuredString _friendID, int _charID = 1 )
	{
		// The friend id is kept so the character buttons can request other characters of the same
		// friend. FriendWeaponInfoClose clears it.
		_pFriendID = _friendID;

		StartCoroutine( FriendWeaponInfo(_friendID, _charID) );
	}

	// 친구 강화정보 불러오기
	IEnumerator	FriendWeaponInfo(ObscuredString _friendID, ObscuredInt _charID)
	{
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );

		// 통신체크
		WWWForm form = new WWWForm ();
		
		//넘겨줄 값
		form.AddField( "friend_id", 			_friendID );
		form.AddField( "char_id", 		  		_charID );
		
		// 판별식
		WWW www = new WWW( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_FriendWeaponStrongInfo_S.asp", form );
		
		yield return www;
		
		// 통신 성공 유무 체크, 데이터가 있으면 저장하고 없으면 롤백
		if ( www.error == null )
		{
			// Json파일 데이터 변환
			JsonData json = JsonMapper.ToObject( www.text );

			JsonData	childJson;
			childJson = json["UserInfo"];
			
			ObscuredInt cnt;
			cnt = childJson.Count;
			
			if( cnt != 0 )
			{
				JsonData tmpData;
				tmpData = childJson[0];
				
				ObscuredString	tmp;

				ObscuredInt		_weaponID;
				ObscuredInt		hp_strong_level;
				ObscuredInt		def_strong_level;
				ObscuredInt		atk_strong_level;
				
				tmp				= tmpData["weapon_id"].ToString();
				_weaponID		= Convert.ToInt32( tmp );
				
				tmp				= tmpData["hp_strong_level"].ToString();
				hp_strong_level	= Convert.ToInt32( tmp );
				
				tmp				= tmpData["def_strong_level"].ToString();
				def_strong_level= Convert.ToInt32( tmp );
				
				tmp				= tmpData["atk_strong_level"].ToString();
				atk_strong_level= Convert.ToInt32( tmp );

				// 닉네임
				FriendNameLB.text = tmpData["friend_name"].ToString();

				// 착용중 여부
				if( Convert.ToInt32(tmpData["wear_check"].ToString()) == 0 )
				{
					WeaponUsedBG.SetActive(false);
				}
				else
				{
					WeaponUsedBG.SetActive(true);
				}

				string		sprName;

				// 무기 이름
				WeaponNameLB.text 	= tmpData["weapon_name"].ToString();

				// 무기 이미지
				WeaponImg.spriteName = tmpData["weapon_img_name"].ToString();

				// 무기 레벨
				WeaponLevelLB.text = tmpData["weapon_level"].ToString();

				// 강화 레벨 및 속성 수치
				HPStrongLevelLB.text = string.Format("+{0}", hp_strong_level );
				HPLB.text 	= string.Format ("{0:#,##0}", Convert.ToInt32(tmpData["strong_hp"].ToString()) );

				DefStrongLevelLB.text = string.Format("+{0}", def_strong_level );
				DefLB.text 	= string.Format ("{0:#,##0}", Convert.ToInt32(tmpData["strong_def"].ToString()) );

				AtkStrongLevelLB.text = string.Format("+{0}", atk_strong_level );
				// Attack and skill values are parsed as decimal rather than int, so fractional
				// server values still format. The pattern "#,##0" rounds them to whole numbers, so
				// 1234.6 shows as "1,235".
				AtkLB.text 	= string.Format ("{0:#,##0}", Convert.ToDecimal(tmpData["strong_atk_n"].ToString()) );

				// 스킬 이미지 및 수치
				sprName = string.Format ("W_{0:0#}_{1:0#}_S1", _charID, _weaponID );
				Skill1Img.spriteName = sprName;
				Skill1LB.text 	= string.Format ("{0:#,##0}", Convert.ToDecimal(tmpData["strong_atk_s1"].ToString()) );

				sprName = string.Format ("W_{0:0#}_{1:0#}_S2", _charID, _weaponID );
				Skill2Img.spriteName = sprName;
				Skill2LB.text 	= string.Format ("{0:#,##0}", Convert.ToDecimal(tmpData["strong_atk_s2"].ToString()) );

				sprName = string.Format ("W_{0:0#}_{1:0#}_S3", _charID, _weaponID );
				Skill3Img.spriteName = sprName;
				Skill3LB.text 	= string.Format ("{0:#,##0}", Convert.ToDecimal(tmpData["strong_atk_s3"].ToString()) );

				sprName = string.Format ("W_{0:0#}_{1:0#}_S4", _charID, _weaponID );
				Skill4Img.spriteName = sprName;
				Skill4LB.text 	= string.Format ("{0:#,##0}", Convert.ToDecimal(tmpData["strong_atk_s4"].ToString()) );

				// 보유 무기, 펫
				WeaponNumLB.text	= string.Format ("{0:#,##0}", Convert.ToInt32(tmpData["weapon_num"].ToString()) );
				PetNumLB.text 		= string.Format ("{0:#,##0}", Convert.ToInt32(tmpData["pet_num"].ToString()) );

				// 창열기
				StrongPanel.SetActive(true);

				// 로딩패널 비활성화
				LoadingPanel.SetActive( false );
			}
			// 무기 정보 없음
			else
			{
				Debug.Log ("오류 : " + www.error);
				
				// 오류창 활성화
				MessageLB.text = "[10001] " + "무기에 대한 정보가 없습니다";
				MessageBoxPanel.SetActive(true);
				
				LoadingPanel.SetActive( false );
			}
		}
		// 통신오류
		else
		{
			// 콘솔에 오류 출력
			Debug.Log ("오류 : " + www.error);

			// 통신 오류창 활성화
			MessageLB.text = "[00002] " + "통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);

			// 로딩패널 비활성화
			LoadingPanel.SetActive( false );
		}
	}
	
	// 친구 강화정보 페이지 닫기
	public void	FriendWeaponInfoClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

		_pFriendID		= string.Empty;

		StrongPanel.SetActive(false);
	}

	// 위젯 버튼 클릭 함수
	public void	TopPlusBtnClick( GameObject PlusBtn )
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		switch( PlusBtn.name )
		{
			// 상점으로 아이템 확인하러가기
		case "PlusBG_01" :
			// The store kind is a static value that the store scene reads after loading. 5, 6 and
			// 7 select the store pages for items, diamonds and gold.
			GMNewStore._psiStoreKind = 5;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync("40_NewStore");
			break;
			
		case "PlusBG_02" :
			// This button reloads the friend scene itself.
			SceneManager.LoadSceneAsync ("50_NewFriend");
			break;
			
			// 상점으로 Diamond 구입하러가기
		case "PlusBG_03" :
			GMNewStore._psiStoreKind = 6;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync("40_NewStore");
			break;
			
			// 상점으로 Gold 구입하러가기
		case "PlusBG_04" :
			GMNewStore._psiStoreKind = 7;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync("40_NewStore");
			break;
		}
	}
	
	// Setting으로 이동
	public void	GotoSetting()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		// The loading panel stays up while the scene loads asynchronously, blocking further
		// clicks.
		LoadingPanel.SetActive( true );
		
		// The current scene name is stored so the settings screen can return here.
		GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
		
		SceneManager.LoadSceneAsync( "80_NewSetting" );
	}

	// 뒤로가기
	public void ClickBackBtn()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		// 로딩패널 활성화
		LoadingPanel.SetActive( true );
		
		// 이동
		SceneManager.LoadSceneAsync("01_NewHomeScene");
	}

	// 메세지박스 닫기
	public void	MessageBoxClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

		MessageBoxPanel.SetActive(false);
	}

	// 메세지박스 닫기, 강제 로그아웃
	public void	ConnectionKillMessageClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

		// 로딩패널 활성화
		LoadingPanel.SetActive( true );
		
		ConnectionKillMessageBoxObj.SetActive(false);

		// 로그아웃
		SA_Singleton<GooglePlayConnection>.Instance.Disconnect();
		
		// 게임 종료
		Application.Quit();
	}
}
