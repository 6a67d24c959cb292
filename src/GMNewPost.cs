/*
 * Drives a mailbox screen: a server check that the account's phone ID matches comes first, then
 * the user's currency totals and the per-tab counts of new posts are loaded, and the chosen tab's
 * posts are listed as units instantiated under that tab's grid. A tab index k is sent to the
 * server as post_kind k+1; tabs 0 to 3 use one unit prefab, tab 4 a chest prefab and tab 5 a key
 * prefab. Claiming a post sends its ID to a reward endpoint and then reloads the current tab. A
 * chest post first fetches what the chest holds and swaps the main panels for the chest view, then
 * either lets the chest open or offers to buy keys. Each request turns LoadingPanel on while it
 * runs, and the static fields carry a return scene and a starting tab across scene loads.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using LitJson;
using UnityEngine.SceneManagement;

public class GMNewPost : MonoBehaviour {

	public UILabel PostTitle;
	public UILabel ActionLB;
	public UILabel GoldLB;
	public UILabel FPointLB;
	public UILabel GamLB;

	public GameObject[] TabSelectImg;
	public GameObject[] TabContents;

	public Transform PostItemScrollView;
	public GameObject PostUnit;
	public GameObject PostUnit_Chest;
	public GameObject PostUnit_Key;

	public GameObject[] TabNewImg;

	public GameObject PostRewardMessagePanel;
	public UILabel PostRewardMessageLB;

	public GameObject Main_Panel;
	public GameObject Tab_Panel;
	public GameObject Tab_Contents_BG;
	public GameObject Tab_Contents_Panel;

	public GameObject Rewards;
	public GameObject RewardItemImg;
	public GameObject RewardMaterialImg_01;
	public GameObject RewardMaterialImg_02;
	public UILabel RewardCnt;

	public GameObject Notice;
	public UILabel NoticeLB;

	public GameObject Chest_Panel;
	public GameObject ThreeDUI;
	public GameObject Chest_Item;
	public GameObject Chest_NMaterial;
	public GameObject Chest_SMaterial;

	public GameObject YesNoMessagePanel;
	public UILabel YesNoMessageLB;

	public GameObject MessageBoxPanel;
	public UILabel MessageLB;

	public GameObject ConnectionKillMessageBoxObj;
	public UILabel ConnectionKillMessageLB;

	public GameObject LoadingPanel;

	/// <summary>
	/// GetChestReward sets this from the server's key count, true only when key_cnt is above 0;
	/// Awake and every chest load reset both flags.
	/// </summary>
	[NonSerialized]
	public ObscuredBool _pbCanChestOpen = false;
	[NonSerialized]
	public ObscuredBool _pbIsChestOpened = false;

	/// <summary>
	/// Name of the last clicked tab object, so a repeated click on the same tab does not reload it;
	/// TabNewInfo's automatic selection does not set it.
	/// </summary>
	ObscuredString _beforeTabName = string.Empty;

	/// <summary>
	/// Scene that the back button loads; ClickBackBtn falls back to the home scene when it is empty
	/// or null.
	/// </summary>
	public static ObscuredString _pssPostBeforeSceneName;
	/// <summary>
	/// Tab to open when the screen starts, set before the scene loads; TabNewInfo reads it once and
	/// resets it to 0, and 0 means "choose from the new-post counts".
	/// </summary>
	public static ObscuredInt _psiPostTabIndex = 0;

	ObscuredInt char_gold;
	ObscuredInt char_gam;
	ObscuredInt char_action;
	ObscuredInt char_fpoint;
	ObscuredInt char_id;
	ObscuredInt weapon_id;
	ObscuredInt level_id;
	/// <summary>
	/// Current tab, which is reloaded after a normal claim and after the chest view closes.
	/// </summary>
	ObscuredInt _tabIndex;
	
	/// <summary>
	/// Sum of action and action_plus from MyInfo, e.g. 30 + 5 gives 35, which ActionLB shows as
	/// "35".
	/// </summary>
	protected ObscuredInt _actionCnt;
	
	/// <summary>
	/// Kept by the two-argument PostChestReward so the parameterless overload can later claim the
	/// same post.
	/// </summary>
	ObscuredInt _chestPostID;
	ObscuredInt _keyCnt;
	/// <summary>
	/// Records which chest model was closed (0 none, 1 item, 2 normal material, 3 special
	/// material), so ChestCloseCheck knows which one to wait on.
	/// </summary>
	ObscuredInt _openCheck;

	FCMain ItemFCMain;
	FCMain NMaterialFCMain;
	FCMain SMaterialFCMain;

	static Dictionary<string,int> rp;
	static Dictionary<string,int> rq;
	static Dictionary<string,int> rr;
	
	/// <summary>
	/// Starts with the main panels shown and the chest view, chest models and Rewards hidden;
	/// RewardUISelect(false) is what hides Rewards.
	/// </summary>
	private void Awake()
	{
		RewardUISelect(false);
		
		Chest_Item.SetActive(false);
		Chest_NMaterial.SetActive(false);
		Chest_SMaterial.SetActive(false);
		
		Notice.SetActive(false);
		
		_pbCanChestOpen = false;
		_pbIsChestOpened = false;
	}

	/// <summary>
	/// Everything else waits on LoginCheck; no post or total is loaded until the phone ID check
	/// passes.
	/// </summary>
	void Start () 
	{
		StartCoroutine(LoginCheck());
	}

	/// <summary>
	/// Escape routes to the same handler as the on-screen back button.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClickBackBtn();
		}
	}

	/// <summary>
	/// Posts the account ID and phone ID together; a resultVal other than 1 opens the
	/// connection-kill box, whose close button quits the app.
	/// </summary>
	IEnumerator LoginCheck()
	{
		LoadingPanel.SetActive(true);

		WWWForm _form = new WWWForm();
		_form.AddField("id",GMNewHome._googleID);
		_form.AddField("phone_id",GMNewHome._phoneID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
		
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			// Only the first row is read, so the reply must hold at least one UserInfo entry.
			JsonData _User = _UserInfo[0];
			
			ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());
			if(_resultVal != 1)
			{
				LoadingPanel.SetActive(false);
				ConnectionKillMessageLB.text = "Error Code : 00001\n\n동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectionKillMessageBoxObj.SetActive(true);
			}
			else
			{
				PostTitle.text = "우편함";

				LoadingPanel.SetActive(false);

				// Both coroutines run in parallel and each toggles LoadingPanel, so the panel
				// hides as soon as the first of them finishes.
				StartCoroutine(MyInfo());
				StartCoroutine(TabNewInfo());
			}
		}
		else
		{
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Refreshes the four currency labels; GetUserPost calls it again after every successful list
	/// load, so claimed rewards appear in the totals.
	/// </summary>
	IEnumerator MyInfo()
	{
		LoadingPanel.SetActive(true);

		WWWForm _form = new WWWForm();
		_form.AddField("id",GMNewHome._googleID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
		
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count != 0)
			{
				JsonData _User = _UserInfo[0];
				
				char_id = Convert.ToInt32(_User["char_id"].ToString());
				weapon_id = Convert.ToInt32(_User["weapon_id"].ToString());
				char_gam = Convert.ToInt32(_User["gam"].ToString());
				char_gold = Convert.ToInt32(_User["gold"].ToString());
				char_action = Convert.ToInt32(_User["action"].ToString());
				ObscuredInt char_action_plus = Convert.ToInt32(_User["action_plus"].ToString());
				char_fpoint = Convert.ToInt32(_User["fpoint"].ToString());
				level_id = Convert.ToInt32(_User["level_id"].ToString());
				_actionCnt = (int)char_action + (int)char_action_plus;
				// "#,##0" adds thousands separators, e.g. 12345 is shown as "12,345" and 0 as "0".
				ActionLB.text = string.Format("{0:#,##0}",_actionCnt);
				FPointLB.text = string.Format("{0:#,##0}",char_fpoint);
				GoldLB.text = string.Format("{0:#,##0}",char_gold);
				GamLB.text = string.Format("{0:#,##0}",char_gam);
			}
			else
			{
				Debug.Log("정보 없음");
			}
			LoadingPanel.SetActive(false);
		}
		else
		{
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Lights a "new" marker on each tab that has unclaimed posts and chooses which tab to open and
	/// fetch.
	/// </summary>
	IEnumerator TabNewInfo()
	{
		LoadingPanel.SetActive(true);

		TabInit();

		WWWForm _form = new WWWForm();
		_form.AddField("id",GMNewHome._googleID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPostKindCheck_S.asp", _form);
		
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count > 0)
			{
				JsonData _User = _UserInfo[0];
				
				int _tab1 = Convert.ToInt32(_User["tab1Cnt"].ToString());
				int _tab2 = Convert.ToInt32(_User["tab2Cnt"].ToString());
				int _tab3 = Convert.ToInt32(_User["Tab3Cnt"].ToString());
				int _tab4 = Convert.ToInt32(_User["Tab4Cnt"].ToString());
				int _tab5 = Convert.ToInt32(_User["Tab5Cnt"].ToString());
				int _tab6 = Convert.ToInt32(_User["Tab6Cnt"].ToString());

				// Each positive count lights its marker, and later tabs overwrite _tabIndex, so
				// the highest-numbered tab with posts becomes the default; e.g. counts 2,0,3,0,0,0
				// light tabs 0 and 2 and select tab 2.
				if(_tab1 > 0)
				{
					TabNewImg[0].SetActive(true);
					_tabIndex = 0;
				}

				if(_tab2 > 0)
				{
					TabNewImg[1].SetActive(true);
					_tabIndex = 1;
				}

				if(_tab3 > 0)
				{
					TabNewImg[2].SetActive(true);
					_tabIndex = 2;
				}
				
				if(_tab4 > 0)
				{
					TabNewImg[3].SetActive(true);
					_tabIndex = 3;
				}

				if(_tab5 > 0)
				{
					TabNewImg[4].SetActive(true);
					_tabIndex = 4;
				}

				if(_tab6 > 0)
				{
					TabNewImg[5].SetActive(true);
					_tabIndex = 5;
				}

				// A tab requested by the previous scene overrides that choice, but only for
				// indexes above 0, so a request for tab 0 acts like no request.
				if(_psiPostTabIndex > 0)
				{
					TabSelectImg[_psiPostTabIndex].SetActive(true);
					TabContents[_psiPostTabIndex].SetActive(true);

					LoadingPanel.SetActive(false);

					_tabIndex = _psiPostTabIndex;
					StartCoroutine(GetUserPost(_tabIndex));
					_psiPostTabIndex = 0;
				}
				else
				{
					// With no new posts at all, _tabIndex stays 0 and tab 0's marker stays off;
					// tab 0 is highlighted but its contents stay hidden and nothing is fetched.
					if(_tabIndex == 0 && TabNewImg[0].activeInHierarchy == false)
					{
						TabSelectImg[0].SetActive(true);

						LoadingPanel.SetActive(false);
					}
					else
					{
						TabSelectImg[_tabIndex].SetActive(true);
						TabContents[_tabIndex].SetActive(true);

						LoadingPanel.SetActive(false);

						StartCoroutine(GetUserPost(_tabIndex));
					}
				}
			}
			else
			{
				// An empty UserInfo leaves every tab unselected.
				LoadingPanel.SetActive(false);
			}
		}
		else
		{
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Indexes TabContents by TabSelectImg's length, so both arrays need the same length.
	/// </summary>
	void TabInit()
	{
		for(int i = 0; i < this.TabSelectImg.Length; i++)
		{
			TabSelectImg[i].SetActive(false);

			TabContents[i].SetActive(false);
		}
	}

	/// <summary>
	/// Maps the clicked object's name "Tab1" to "Tab6" onto indexes 0 to 5; any other name clears
	/// all tabs, shows nothing, and is still recorded in _beforeTabName.
	/// </summary>
	public void TabClick(GameObject TabName = null)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		if(_beforeTabName != TabName.name)
		{
			TabInit();

			switch (TabName.name) 
			{
			case "Tab1":
				TabSelectImg[0].SetActive(true);

				TabContents[0].SetActive(true);
				StartCoroutine(GetUserPost(0));
				_tabIndex = 0;
				break;
			case "Tab2":
				TabSelectImg[1].SetActive(true);

				TabContents[1].SetActive(true);
				StartCoroutine(GetUserPost(1));
				_tabIndex = 1;
				break;
			case "Tab3":
				TabSelectImg[2].SetActive(true);

				TabContents[2].SetActive(true);
				StartCoroutine(GetUserPost(2));
				_tabIndex = 2;
				break;
			case "Tab4":
				TabSelectImg[3].SetActive(true);

				TabContents[3].SetActive(true);
				StartCoroutine(GetUserPost(3));
				_tabIndex = 3;
				break;
			case "Tab5":
				TabSelectImg[4].SetActive(true);

				TabContents[4].SetActive(true);
				StartCoroutine(GetUserPost(4));
				_tabIndex = 4;
				break;
			case "Tab6":
				TabSelectImg[5].SetActive(true);

				TabContents[5].SetActive(true);
				StartCoroutine(GetUserPost(5));
				_tabIndex = 5;
				break;
			default:
				break;
			}
			_beforeTabName = TabName.name;
		}
	}

	/// <summary>
	/// Removes every object tagged PostUnit in the scene, whichever tab holds it; Destroy takes
	/// effect at the end of the frame, so the old units vanish while the new request is pending.
	/// </summary>
	void ItemDataDelete()
	{
		GameObject[] deleteTargets = GameObject.FindGameObjectsWithTag("PostUnit");
		for(int i = 0; i < deleteTargets.Length; i++)
		{
			if(deleteTargets.Length > 0)
			{
				Destroy(deleteTargets[i]);
			}
		}
	}

	/// <summary>
	/// Clears the old units and fetches the posts of one tab, then builds a unit per row, lays out
	/// the grid and refreshes the totals.
	/// </summary>
	IEnumerator GetUserPost(int _kind)
	{
		LoadingPanel.SetActive(true);

		ItemDataDelete();
		PostItemScrollView.GetComponent<UIScrollView>().ResetPosition();

		WWWForm _form = new WWWForm();
		_form.AddField("id",GMNewHome._googleID);
		// Tab index 0 to 5 is sent as post_kind 1 to 6.
		_form.AddField("post_kind",(_kind+1).ToString());

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPostInfo_S.asp", _form);
		
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count > 0)
			{
				for(int i = 0; i < _count; i++)
				{
					JsonData _User = _UserInfo[i];
					
					ObscuredInt _postID = Convert.ToInt32(_User["post_id"].ToString());
					ObscuredString _title = _User["post_title1"].ToString();
					ObscuredString _subTitle = _User["post_title2"].ToString();
					ObscuredString _remainTime = _User["remainTime"].ToString();

					if(_kind < 4)
					{
						// Instantiated at the tab's position, then reparented with local position
						// zero and scale one so that UIGrid.Reposition alone places it.
						GameObject makeUnit = Instantiate(PostUnit, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
						// Zero-padded index, e.g. row 7 is named "Post007".
						makeUnit.gameObject.name = string.Format("Post{0:000}", i);
						makeUnit.transform.parent = TabContents[_kind].transform;
						makeUnit.transform.localScale = Vector3.one;
						makeUnit.transform.localPosition = Vector3.zero;
						NewPostUnit NewPostUnit = makeUnit.GetComponent<NewPostUnit>();
						NewPostUnit.ItemSetting(_postID,_title,_subTitle,_remainTime);
						NewPostRewardBtn NewPostRewardBtn = makeUnit.GetComponentInChildren<NewPostRewardBtn> ();
						NewPostRewardBtn.BtnSetting(_postID);
					}
					else
					{
						if(_kind == 4)
						{
							// Chest and key rows also pass the row's own post_kind to the unit;
							// only the chest button receives it, and the key tab uses the plain
							// reward button.
							ObscuredString _postKind = _User["post_kind"].ToString();

							GameObject makeUnit = Instantiate(PostUnit_Chest, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
							makeUnit.gameObject.name = string.Format("PostChest{0:000}", i);
							makeUnit.transform.parent = TabContents[_kind].transform;
							makeUnit.transform.localScale = Vector3.one;
							makeUnit.transform.localPosition = Vector3.zero;
							NewPostUnit_Chest NewPostUnit_Chest = makeUnit.GetComponent<NewPostUnit_Chest>();
							NewPostUnit_Chest.ItemSetting(_postID,_postKind,_title,_subTitle,_remainTime);
							NewPostChestRewardBtn NewPostChestRewardBtn = makeUnit.GetComponentInChildren<NewPostChestRewardBtn> ();
							NewPostChestRewardBtn.BtnSetting(_postID,_postKind);
						}
						else if(_kind == 5)
						{
							ObscuredString _postKind = _User["post_kind"].ToString();

							GameObject makeUnit = Instantiate(PostUnit_Key, TabContents[_kind].transform.position, Quaternion.identity) as GameObject;
							makeUnit.gameObject.name = string.Format("PostChest{0:000}", i);
							makeUnit.transform.parent = TabContents[_kind].transform;
							makeUnit.transform.localScale = Vector3.one;
							makeUnit.transform.localPosition = Vector3.zero;
							NewPostUnit_Key NewPostUnit_Key = makeUnit.GetComponent<NewPostUnit_Key>();
							NewPostUnit_Key.ItemSetting(_postID,_postKind,_title,_subTitle,_remainTime);
							NewPostRewardBtn NewPostRewardBtn = makeUnit.GetComponentInChildren<NewPostRewardBtn> ();
							NewPostRewardBtn.BtnSetting(_postID);
						}
					}
				}
				TabContents[_kind].GetComponent<UIGrid>().Reposition();

				LoadingPanel.SetActive(false);
			}
			else
			{
				// A tab with no posts loses its "new" marker.
				TabNewImg[_kind].SetActive(false);
				LoadingPanel.SetActive(false);
			}
			StartCoroutine(MyInfo());
		}
		else
		{
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Entry point for claiming a normal post; it always runs the non-chest path.
	/// </summary>
	public void PostReward(int _postID)
	{
		StartCoroutine(PostRewardProcess(_postID));
	}

	/// <summary>
	/// On success the reply body is not read: a chest claim shows the Rewards panel, and any other
	/// claim reloads the current tab. The progress message is hidden in both outcomes.
	/// </summary>
	IEnumerator PostRewardProcess(int _postID, bool _isChest = false)
	{
		LoadingPanel.SetActive(true);

		if(_isChest)
		{
			PostRewardMessageLB.text = "보물상자 뽑기 처리 중";
		}
		else
		{
			PostRewardMessageLB.text = "보상 처리 중";
		}
		PostRewardMessagePanel.SetActive(true);

		WWWForm _form = new WWWForm();
		_form.AddField("id",GMNewHome._googleID);
		_form.AddField("post_id",_postID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPostKindReward_UID.asp", _form);
		
		yield return _www;
		
		if(_www.error == null)
		{
			PostRewardMessagePanel.SetActive(false);
			LoadingPanel.SetActive(false);
			if(_isChest)
			{
				Rewards.SetActive(true);
			}
			else
			{
				StartCoroutine(GetUserPost(_tabIndex));
			}
		}
		else
		{
			Debug.Log("우편함 보상처리 실패 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			PostRewardMessagePanel.SetActive(false);
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	/// <summary>
	/// The ID is stored before the request so a later parameterless PostChestReward claims the same
	/// post.
	/// </summary>
	public void PostChestReward(ObscuredInt _postID, ObscuredString _postKind)
	{
		_chestPostID = _postID;

		StartCoroutine(GetChestReward(_postID,_postKind));
	}

	/// <summary>
	/// Loads the chest's contents and key count, shows the chest model and reward image that match,
	/// and switches to the chest view.
	/// </summary>
	IEnumerator GetChestReward(ObscuredInt _postID, ObscuredString _postKind)
	{
		LoadingPanel.SetActive(true);

		WWWForm _form = new WWWForm();
		_form.AddField("id",GMNewHome._googleID);
		_form.AddField("post_id",_postID.ToString());
		_form.AddField("post_kind",_postKind);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPostChestInfo_S.asp", _form);
		
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count > 0)
			{
				JsonData _User = _UserInfo[0];

				ObscuredInt _postKindCnt = Convert.ToInt32(_User["post_kind_cnt"].ToString());
				ObscuredString _imgName = _User["imgname"].ToString();
				// Stored for the whole screen; a key count of 0 or less leads to the store prompt
				// below.
				_keyCnt = Convert.ToInt32(_User["key_cnt"].ToString());

				// Only "5", "6" and "7" are handled; any other kind leaves the chest models and
				// reward images as they were.
				switch ((string)_postKind) 
				{
				//아이템
				case "5":
					Chest_Item.SetActive(true);
					Chest_NMaterial.SetActive(false);
					Chest_SMaterial.SetActive(false);

					RewardItemImg.GetComponent<UISprite>().spriteName = _imgName;
					RewardItemImg.SetActive(true);
					RewardMaterialImg_01.SetActive(false);
					RewardMaterialImg_02.SetActive(false);
					break;

				case "6":
					Chest_Item.SetActive(false);
					Chest_NMaterial.SetActive(true);
					Chest_SMaterial.SetActive(false);

					// These three image names use the second material image, and every other name
					// uses the first.
					if(_imgName == "M_073" || _imgName == "M_074" || _imgName == "M_075")
					{
						RewardMaterialImg_02.GetComponent<UISprite>().spriteName = _imgName;
						RewardMaterialImg_02.SetActive(true);
						RewardMaterialImg_01.SetActive(false);
						RewardItemImg.SetActive(false);
					}
					else
					{
						RewardMaterialImg_01.GetComponent<UISprite>().spriteName = _imgName;
						RewardMaterialImg_01.SetActive(true);
						RewardMaterialImg_02.SetActive(false);
						RewardItemImg.SetActive(false);
					}
					break;

				case "7":
					Chest_Item.SetActive(false);
					Chest_NMaterial.SetActive(false);
					Chest_SMaterial.SetActive(true);

					if(_imgName == "M_073" || _imgName == "M_074" || _imgName == "M_075")
					{
						RewardMaterialImg_02.GetComponent<UISprite>().spriteName = _imgName;
						RewardMaterialImg_02.SetActive(true);
						RewardMaterialImg_01.SetActive(false);
						RewardItemImg.SetActive(false);
					}
					else
					{
						RewardMaterialImg_01.GetComponent<UISprite>().spriteName = _imgName;
						RewardMaterialImg_01.SetActive(true);
						RewardMaterialImg_02.SetActive(false);
						RewardItemImg.SetActive(false);
					}
					break;
				}

				// With keys the reward count and chest view are shown and opening is allowed;
				// without keys the chest view still opens but the yes/no prompt offers the key
				// store.
				if(_keyCnt > 0)
				{
					_pbCanChestOpen = true;
					_pbIsChestOpened = false;
					
					RewardCnt.text = _postKindCnt.ToString();
					RewardCnt.gameObject.SetActive(true);
					RewardUISelect(true);
				}
				else
				{
					_pbCanChestOpen = false;
					_pbIsChestOpened = false;
					
					RewardUISelect(true);
					YesNoMessageOpen();
				}
			}
			else
			{
				Debug.Log("오류 : 보상 정보 없음");
			}

			LoadingPanel.SetActive(false);

		}
		else
		{
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Claims the stored chest post with the chest flag, so success shows Rewards instead of
	/// reloading the list.
	/// </summary>
	public void PostChestReward()
	{
		StartCoroutine(PostRewardProcess(_chestPostID, true));
	}

	/// <summary>
	/// Toggles between the mailbox panels and the chest view, and always hides Rewards, so the
	/// reward panel shows only after a successful chest claim.
	/// </summary>
	void RewardUISelect(bool _isReward)
	{
		Main_Panel.SetActive(!_isReward);
		Tab_Panel.SetActive(!_isReward);
		Tab_Contents_BG.SetActive(!_isReward);
		Tab_Contents_Panel.SetActive(!_isReward);

		Chest_Panel.SetActive(_isReward);

		ThreeDUI.SetActive(_isReward );

		Rewards.SetActive(false);
	}
	
	/// <summary>
	/// Closing the chest view also hides the notice, then closes any open chest model before
	/// returning to the list.
	/// </summary>
	public void Click3DUIClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		
		Notice.SetActive(false);
		
		ChestWindowsCloseProcess();
	}

	/// <summary>
	/// Checks the item, normal and special chest objects in that order and handles only the first
	/// active one, closing it if it is open and recording which in _openCheck.
	/// </summary>
	void ChestWindowsCloseProcess()
	{
		_openCheck = 0;

		if(Chest_Item.activeInHierarchy)
		{
			if(Chest_Item.GetComponent<FCMain>().IsOpened())
			{
				Chest_Item.GetComponent<FCMain>().Close();
				_openCheck = 1;
			}
		}
		else if(Chest_NMaterial.activeInHierarchy)
		{
			if(Chest_NMaterial.GetComponent<FCMain>().IsOpened())
			{
				Chest_NMaterial.GetComponent<FCMain>().Close();
				_openCheck = 2;
			}
		}
		else if(Chest_SMaterial.activeInHierarchy)
		{
			if(Chest_SMaterial.GetComponent<FCMain>().IsOpened())
			{
				Chest_SMaterial.GetComponent<FCMain>().Close();
				_openCheck = 3;
			}
		}

		StartCoroutine(ChestCloseCheck(_openCheck));
	}

	/// <summary>
	/// Yields whatever IsClosed() returns for the recorded chest, or 0 (one frame) when nothing was
	/// closed, then restores the main panels and reloads the current tab.
	/// </summary>
	IEnumerator ChestCloseCheck(int _check)
	{
		switch (_openCheck) 
		{
		case 1:
			yield return Chest_Item.GetComponent<FCMain>().IsClosed();
			break;
		case 2:
			yield return Chest_NMaterial.GetComponent<FCMain>().IsClosed();
			break;
		case 3:
			yield return Chest_SMaterial.GetComponent<FCMain>().IsClosed();
			break;
		default:
			yield return 0;
			break;
		}

		RewardUISelect(false);
		
		StartCoroutine(GetUserPost(_tabIndex));
	}

	/// <summary>
	/// Shown by GetChestReward when the user has no keys.
	/// </summary>
	void YesNoMessageOpen()
	{
		PeltaTixSound.instance.ESE_COMM_OPEN.Play();
		
		YesNoMessageLB.text = "열쇠가 부족합니다\n\n열쇠를 구매하러 가시겠습니까?";
		YesNoMessagePanel.SetActive(true);
	}

	public void YesNoMessageClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		
		YesNoMessagePanel.SetActive(false);
	}

	/// <summary>
	/// Opens the store with store kind 8 and records this scene so the store can return here.
	/// </summary>
	public void Click_YesBtn()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		GMNewStore._psiStoreKind = 8;
		GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("40_NewStore");
	}

	/// <summary>
	/// In the chest view back only restores the mailbox panels, with no reload; otherwise it loads
	/// the stored return scene, or the home scene when none is set.
	/// </summary>
	public void ClickBackBtn()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		if(ThreeDUI.activeInHierarchy)
		{
			RewardUISelect(false);
		}
		else
		{
			LoadingPanel.SetActive(true);
			if(_pssPostBeforeSceneName == string.Empty || _pssPostBeforeSceneName == null)
			{
				_pssPostBeforeSceneName = "01_NewHomeScene";
			}

			SceneManager.LoadSceneAsync(_pssPostBeforeSceneName);
		}
	}

	/// <summary>
	/// The button's name picks the target; the store buttons set a store kind and return scene
	/// first, while PlusBG_02 loads the friend scene without setting them.
	/// </summary>
	public void TopPlusBtnClick(GameObject PlusBtn)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		switch (PlusBtn.name) 
		{
		case "PlusBG_01":
			GMNewStore._psiStoreKind = 5;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync("40_NewStore");
			break;
		case "PlusBG_02":
			SceneManager.LoadSceneAsync("50_NewFriend");
			break;
		case "PlusBG_03":
			GMNewStore._psiStoreKind = 6;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync("40_NewStore");
			break;
		case "PlusBG_04":
			GMNewStore._psiStoreKind = 7;
			GMNewStore._pssStoreBeforeScene = SceneManager.GetActiveScene().name;
			SceneManager.LoadSceneAsync("40_NewStore");
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Records this scene so the settings screen can return to it.
	/// </summary>
	public void GotoSetting()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		LoadingPanel.SetActive(true);
		
		GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("80_NewSetting");
	}

	public void MessageBoxClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		
		MessageBoxPanel.SetActive(false);
	}
	
	/// <summary>
	/// Disconnects from Google Play and quits the app; Application.Quit has no effect inside the
	/// editor.
	/// </summary>
	public void ConnectionKillMessageClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		
		LoadingPanel.SetActive(true);
		
		ConnectionKillMessageBoxObj.SetActive(false);
		
		SA_Singleton<GooglePlayConnection>.Instance.Disconnect();
		
		Application.Quit();
	}
}
