/*
 * Runs the unlimited-stage lobby scene. Start chains server requests as coroutines: login check,
 * user info, ranking list, own rank, then start permission. Each step starts the next only when
 * its request succeeds, and a network error ends the chain with a message box. Between requests
 * the player fills four item slots, copied into GMNewItemSelect's static arrays, and picks a start
 * level that sets _psiSelectedLevel and an extra gold cost. Every local gold change goes through
 * AItemGoldMinus, whose running total MyGoldSave posts to the server before the stage scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;


public class GMNewUnLimitStageRank : MonoBehaviour {

	/// <summary>
	/// Entry fee charged on every start. Awake sets it back to 5000, so an inspector value has no
	/// effect.
	/// </summary>
	public ObscuredInt _enterGold = 5000;
	/// <summary>
	/// Net gold spent in this scene, positive for spending. Refunds pass negative values to
	/// AItemGoldMinus so they cancel out here, and MyGoldSave posts the total as minus_gold.
	/// </summary>
	ObscuredInt _minusGold = 0;
	ObscuredBool _isEnterGold = true;

	public UILabel SceneTitleLB;

	public UILabel ActionLB;
	public UILabel GoldLB;
	public UILabel FPointLB;
	public UILabel GamLB;

	/// <summary>
	/// Slot arrays are parallel and indexed by slot number. The index is found by comparing the
	/// clicked object against BItems or BItemSelectDelBtn by reference.
	/// </summary>
	public GameObject[] BItems;
	public GameObject[] BItemSelectTxts;
	public UISprite[] BItemSelectImgs;
	public UILabel[] BItemSelectCntLB;
	public GameObject[] BItemSelectDelBtn;

	/// <summary>
	/// Local slot state, four entries, where an ID of 0 means the slot is empty. Every change is
	/// also written to the same-named static arrays on GMNewItemSelect.
	/// </summary>
	ObscuredInt [] _newSelectedItemIDs;
	ObscuredString [] _newSelectedItemImgs;
	ObscuredInt [] _newSelectedItemNums;
	
	ObscuredBool _isClickAItem01, _isClickAItem02, _isClickAItem03, _isClickAItem04;

	/// <summary>
	/// Set by ItemWindowOpen and read later by ItemSelected and UserItemSelectWindowsClose. It
	/// keeps its previous value when the clicked object is not in BItems.
	/// </summary>
	ObscuredInt _selectedBItemIndex;
	ObscuredInt _deleteBItemIndex;
	
	public GameObject ItemSelect_Panel;
	public Transform ItemScrollView;
	public GameObject ItemGrid, ItemUnit;
	
	public GameObject UnLimitStageRankUnit;
	public Transform UnLimitRankSV;
	public GameObject UnLimitRankGrid;
	public UILabel NoPlayerTitle;
	public UILabel MySelf_Title;

	public GameObject MyUnLimitRank;
	public UILabel MyRankNumLB;
	public GameObject MyRankCharImg;
	public UILabel MyUnLimitLevelLB;
	public UILabel MyNameLB;
	public UILabel MyScoreLB;

	public GameObject GameStartBtn;
	public GameObject GameStopBtn;

	public GameObject UnLimitRewardPanel;

	public GameObject RewardGoldBtn, NoRewardGoldBtn;

	public GameObject UnLimitLevelSelectPanel;
	public GameObject [] SelectBtn;
	/// <summary>
	/// Extra gold for the chosen start level, added to _enterGold when the game starts.
	/// </summary>
	ObscuredInt _selectedLevelGold = 0;

	/// <summary>
	/// Filled once by MyInfo. After that char_gold changes only locally, through AItemGoldMinus and
	/// the ad reward.
	/// </summary>
	ObscuredInt char_gold, char_gam, char_action, char_fpoint;
	ObscuredInt char_id, weapon_id, level_id; 
	
	ObscuredInt [] itemLifeNum, itemDefNum, itemAtkNum, itemAllNum;

	/// <summary>
	/// Sum of action and action_plus from MyInfo. ClickPlay requires at least 3.
	/// </summary>
	protected ObscuredInt _actionCnt;

	public GameObject MessageBoxPanel, ConnectionKillMessageBoxObj, ADShowMessagePanel;
	public UILabel MessageLB, ConnectionKillMessageLB, ADShowMessageLB;
	/// <summary>
	/// While true, Update ignores Escape so the ad flow cannot be left midway.
	/// </summary>
	ObscuredBool _isShowAd;
	public GameObject YesBtn;

	public GameObject LoadingPanel;

	/// <summary>
	/// Static start level for later scenes. HowLevelSelect_Click sets it to 1, 11, 21, 31, 41 or
	/// 51.
	/// </summary>
	public static ObscuredInt _psiSelectedLevel = 1;

	void Awake () {
		// Before a fixed cutoff date the reward-ad button is hidden and its disabled variant
		// shown. From that date on, the buttons keep their scene state.
		if(System.DateTime.Today < Convert.ToDateTime("2017-01-05 00:00:00")) {
			RewardGoldBtn.SetActive(false);
			NoRewardGoldBtn.SetActive(true);
		}
		
		_isShowAd= false;

		NoPlayerTitle.gameObject.SetActive(false);
		MySelf_Title.gameObject.SetActive(true);

		GameStartBtn.SetActive(false);
		GameStopBtn.SetActive(false);

		_enterGold = 5000;

		GMNewGameGuide._psbPlayFirst = false;
		
		GMNewItemSelect._pssModeName = "UnLimit";

		_newSelectedItemIDs = new ObscuredInt[4];
		_newSelectedItemImgs = new ObscuredString[4];
		_newSelectedItemNums = new ObscuredInt[4];
		_minusGold = 0;

		GMNewItemSelect._newSelectedItemIDs = new ObscuredInt[4];
		GMNewItemSelect._newSelectedItemImgs = new ObscuredString[4];
		GMNewItemSelect._newSelectedItemNums = new ObscuredInt[4];
		
		// Clears all four slots both locally and on GMNewItemSelect, so a selection from an
		// earlier visit does not carry into this one.
		for(ObscuredInt i = 0; i < 4; i ++) {				
			_newSelectedItemIDs[i] =  0;
			_newSelectedItemImgs[i] = string.Empty;
			_newSelectedItemNums[i] = 0;
	
			GMNewItemSelect._newSelectedItemIDs[i] =  0;
			GMNewItemSelect._newSelectedItemImgs[i] = string.Empty;
			GMNewItemSelect._newSelectedItemNums[i] = 0;
		}

		_isClickAItem04 = true;
		GMNewItemSelect._isClickAItem04 = true;

		GMNewItemSelect._isGameRepeatOn = false;

		// Defaults the level choice to the same state as the "Level_1" case: first highlight on,
		// level 1, no extra gold.
		UnLimitLevelSelectInit();
		SelectBtn[0].SetActive(true);

		_psiSelectedLevel = 1;
		_selectedLevelGold = 0;
	}

	/// <summary>
	/// Hides every level highlight. Callers then turn exactly one back on.
	/// </summary>
	void UnLimitLevelSelectInit() {
		for(ObscuredInt i = 0; i < SelectBtn.Length; i ++) {
			SelectBtn[i].SetActive(false);
		}
	}

	void Start () {
		// Options load before the request chain. GameStart later branches on
		// NewSaveData._psiChallengeDP.
		NewSaveData.LoadOption();

		StartCoroutine(LoginCheck());
	}

	/// <summary>
	/// Posts the account and phone IDs. A resultVal of 1 continues to MyInfo; any other value shows
	/// the connection-kill box, whose close button quits the application.
	/// </summary>
	IEnumerator LoginCheck() {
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

			ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());

			if(_resultVal != 1) {
				ConnectionKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectionKillMessageBoxObj.SetActive(true);

				LoadingPanel.SetActive(false);
			}

			else {
				LoadingPanel.SetActive(false);

				SceneTitleLB.text = "아이템선택";
				StartCoroutine(MyInfo());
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
	#region MyInfo Function
	/// <summary>
	/// Loads the player record into the fields and top labels, then starts UnLimitRanking. Action
	/// is action plus action_plus, e.g. 2 + 4 = 6, which passes ClickPlay's check. "#,##0" formats
	/// 12345 as 12,345. With no record the chain stops, and neither start button is shown because
	/// Awake hid both.
	/// </summary>
	IEnumerator MyInfo() {
		LoadingPanel.SetActive(true);

		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			
			JsonData _UserInfo = _Json["UserInfo"];

			ObscuredInt _count = _UserInfo.Count;
			
			if(_count != 0) {
								
				JsonData _User = _UserInfo[0];
				char_id = Convert.ToInt32(_User["char_id"].ToString());
				weapon_id = Convert.ToInt32(_User["weapon_id"].ToString());
				char_gam = Convert.ToInt32(_User["gam"].ToString());
				char_gold = Convert.ToInt32(_User["gold"].ToString());
				char_action = Convert.ToInt32(_User["action"].ToString());
				
				ObscuredInt char_action_plus = Convert.ToInt32(_User["action_plus"].ToString());
				char_fpoint = Convert.ToInt32(_User["fpoint"].ToString());
				level_id = Convert.ToInt32(_User["level_id"].ToString());
				
				_actionCnt = char_action + char_action_plus;
				
				ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
				FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
				GoldLB.text = string.Format("{0:#,##0}", char_gold);
				GamLB.text = string.Format("{0:#,##0}", char_gam);

				LoadingPanel.SetActive(false);
				StartCoroutine(UnLimitRanking());
			}
			else {
				LoadingPanel.SetActive(false);
				Debug.Log("사용자 정보가 없음");				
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
	#endregion
	#region UnLimit Ranking Function
	/// <summary>
	/// Deletes earlier rank rows by tag and resets the scroll view before the request, so a refresh
	/// does not stack rows. With rows it goes on to UnLimitMyRanking; with none it shows the
	/// no-player title and goes straight to CanGameStart.
	/// </summary>
	IEnumerator UnLimitRanking() {
		LoadingPanel.SetActive(true);

		ItemDataDelete("UnLimitUnit");
		UnLimitRankSV.GetComponent<UIScrollView>().ResetPosition();

		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserUnLimitRanking_S.asp", _form);
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count != 0) {
				NoPlayerTitle.gameObject.SetActive(false);
				
				for(int i = 0; i < _count; i ++) {					
					JsonData _User = _UserInfo[i];

					ObscuredString _unlimitID = _User["id"].ToString();
					ObscuredInt _playRank = Convert.ToInt32(_User["play_rank"].ToString());
					ObscuredInt _unlimitCharID = Convert.ToInt32(_User["char_id"].ToString());
					ObscuredInt _unlimitLevelID = Convert.ToInt32(_User["level_id"].ToString());
					ObscuredString _unlimitName = _User["name"].ToString();
					ObscuredInt _unlimitScore = Convert.ToInt32(_User["score_best"].ToString());
					
					// Each row is created at the grid position, then parented with unit scale and
					// zero local position. UIGrid.Reposition after the loop lays the rows out;
					// names Rank000, Rank001 and so on keep them in server order.
					GameObject makeUnit = Instantiate (UnLimitStageRankUnit, UnLimitRankGrid.transform.position, Quaternion.identity) as GameObject;
					makeUnit.gameObject.name = string.Format ("Rank{0:000}", i);
					makeUnit.transform.parent = UnLimitRankGrid.transform;
					makeUnit.transform.localScale = Vector3.one;
					makeUnit.transform.localPosition = Vector3.zero;
					
					NewUnLimitRankUnit NewUnLimitRankUnit = makeUnit.GetComponent<NewUnLimitRankUnit>();
					NewUnLimitRankUnit.ItemSetting(_playRank, _unlimitCharID, _unlimitLevelID, _unlimitName, _unlimitScore, false);
				}
				
				UnLimitRankGrid.GetComponent<UIGrid>().Reposition();

				LoadingPanel.SetActive(false);

				NoPlayerTitle.gameObject.SetActive(false);

				StartCoroutine(UnLimitMyRanking());
			}

			else {
				NoPlayerTitle.gameObject.SetActive(true);

				LoadingPanel.SetActive(false);

				StartCoroutine(CanGameStart());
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
	#endregion
	#region UnLimit My Ranking Function
	/// <summary>
	/// Reads only the first row for the player's own rank panel. After any successful request it
	/// continues to CanGameStart, whether or not a row came back.
	/// </summary>
	IEnumerator UnLimitMyRanking() {
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_MyUnLimitRanking_S.asp", _form);
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count != 0) {						
				JsonData _User = _UserInfo[0];

				ObscuredString _unlimitID = _User["id"].ToString();
				ObscuredInt _playRank = Convert.ToInt32(_User["play_rank"].ToString());
				ObscuredInt _unlimitCharID = Convert.ToInt32(_User["char_id"].ToString());
				ObscuredInt _unlimitLevelID = Convert.ToInt32(_User["level_id"].ToString());
				ObscuredString _unlimitName = _User["name"].ToString();
				ObscuredInt _unlimitScore = Convert.ToInt32(_User["score_best"].ToString());

				MySelf_Title.gameObject.SetActive(false);
				MyUnLimitRank.SetActive(true);

				MyRankNumLB.text = _playRank.ToString();
				
				ObscuredString _myPlayerImg = "Play_Char_01";
				
				// Character IDs 1 to 3 choose their sprite. Any other ID keeps the default
				// "Play_Char_01".
				switch(_unlimitCharID) {
					case 1:
						_myPlayerImg = "Play_Char_01";
					break;
					case 2:
						_myPlayerImg = "Play_Char_02";
					break;
					case 3:
						_myPlayerImg = "Play_Char_03";
					break;
				}

				MyRankCharImg.GetComponent<UISprite>().spriteName = _myPlayerImg;
				MyUnLimitLevelLB.text = "Lv." + _unlimitLevelID;
				MyNameLB.text = _unlimitName;
				MyScoreLB.text = _unlimitScore.ToString();

				MySelf_Title.gameObject.SetActive(false);
			}
			else {
				MySelf_Title.gameObject.SetActive(true);
			}

			LoadingPanel.SetActive(false);

			StartCoroutine(CanGameStart());
		}
		else 
		{
			Debug.Log("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}
	#endregion
	#region CanGameStart Function
	/// <summary>
	/// Plain request with no form. A canStart of 0, an empty list or a network error all show the
	/// stop button; any other value shows the start button.
	/// </summary>
	IEnumerator CanGameStart() {
		LoadingPanel.SetActive(true);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserCanGameStart_S.asp");
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count != 0) {						
				JsonData _User = _UserInfo[0];
				ObscuredInt _canStart = Convert.ToInt32(_User["canStart"].ToString());

				if(_canStart == 0) {
					GameStartBtn.SetActive(false);
					GameStopBtn.SetActive(true);
				}
				else {
					GameStartBtn.SetActive(true);
					GameStopBtn.SetActive(false);
				}
			}
			else {
				GameStartBtn.SetActive(false);
				GameStopBtn.SetActive(true);
			}

			LoadingPanel.SetActive(false);
		}

		else {
			Debug.Log("오류 : " + _www.error);
			GameStartBtn.SetActive(false);
			GameStopBtn.SetActive(true);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}

	}
	#endregion

	#region Item Set Function
	/// <summary>
	/// Refuses while the item panel is open. Slot 0 opens free. An empty slot above 0 charges 10000
	/// up front, e.g. 15000 gold leaves 5000, while 8000 would fall to -2000 and shows the shortage
	/// prompt instead. A filled slot reopens without a second charge.
	/// </summary>
	public void ItemWindowOpen(GameObject ItemSelectObj) {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		
		if (ItemSelect_Panel.activeInHierarchy) {
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("아이템 선택 창이 열려있습니다", 1);
		}
		else {
			for(ObscuredInt i = 0; i < BItems.Length; i ++) {
				if(ItemSelectObj == BItems[i]) {
					_selectedBItemIndex = i;
				}
			}

			if(_selectedBItemIndex > 0 ) {
				if(_newSelectedItemIDs[_selectedBItemIndex] == 0) {
					ObscuredInt _tempGold = char_gold;
					_tempGold -= 10000;

					if(_tempGold < 0) {
						ADShowMessageLB.text = "골드가 부족합니다\n\n골드를 충전하시겠습니까?";
						ADShowMessagePanel.SetActive(true);
					}
					else {
						AItemGoldMinus(10000);

						ItemSelect_Panel.SetActive(true);
						StartCoroutine(MyItemInfo());
					}	
				}
				else {
					ItemSelect_Panel.SetActive(true);
					StartCoroutine(MyItemInfo());	
				}
			}
			else {
				ItemSelect_Panel.SetActive(true);
				StartCoroutine(MyItemInfo());
			}

		}
		
	}
	/// <summary>
	/// Destroys every scene object carrying the given tag. The list panel and the ranking panel use
	/// this to clear old units before refilling.
	/// </summary>
	void ItemDataDelete(ObscuredString _tag) {
		GameObject[] Items = GameObject.FindGameObjectsWithTag(_tag);
		for (int i = 0; i < Items.Length; i++) {
			if (Items.Length > 0) {
				DestroyObject(Items[i]);
			}
		}
	}

	/// <summary>
	/// Lists owned items minus the counts already placed in slots, and creates a unit only when
	/// something remains. For example, 7 owned with 5 in a slot shows 2; 5 owned with 5 placed is
	/// hidden.
	/// </summary>
	IEnumerator MyItemInfo() {
		LoadingPanel.SetActive(true);
		
		ItemDataDelete("ItemUnit");
		ItemScrollView.GetComponent<UIScrollView>().ResetPosition();
		

		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserItem_S.asp",_form);
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			
			JsonData _UserInfo = _Json["UserInfo"];
			
			ObscuredInt _count = _UserInfo.Count;
			
			if(_count > 0) {
				
				for(int i = 0; i < _count; i ++) {					
					JsonData _User = _UserInfo[i];

					ObscuredInt item_id = Convert.ToInt32(_User["item_id"].ToString());
					ObscuredInt item_total_cnt = Convert.ToInt32(_User["item_total_cnt"].ToString());
					ObscuredString item_imgname = _User["item_imgname"].ToString();
					ObscuredString item_name = _User["item_name"].ToString();
					
					// Subtracts once per matching slot, so an item placed in two slots is deducted
					// twice.
					for(ObscuredInt k = 0; k < 4; k ++) {
						if(_newSelectedItemIDs[k] == item_id) {
							item_total_cnt -= _newSelectedItemNums[k];
						}
					}
					
					if(item_total_cnt > 0) {
						GameObject makeUnit = Instantiate (ItemUnit, ItemGrid.transform.position, Quaternion.identity) as GameObject;
						makeUnit.gameObject.name = string.Format ("Item{0:000}", i);
						makeUnit.transform.parent = ItemGrid.transform;
						makeUnit.transform.localScale = Vector3.one;
						makeUnit.transform.localPosition = Vector3.zero;
						
						NewUnLimitItemUnit NewUnLimitItemUnit = makeUnit.GetComponent<NewUnLimitItemUnit>();
						NewUnLimitItemUnit.ItemSetting(item_id, item_imgname, item_name, item_total_cnt);
					}
				}
				
				ItemGrid.GetComponent<UIGrid>().Reposition();

				LoadingPanel.SetActive(false);
			}
			else {
				Debug.Log("정보 없음");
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

	/// <summary>
	/// Stores the picked item in slot _selectedBItemIndex, both locally and on GMNewItemSelect. The
	/// count is capped at 5, so 8 becomes 5 while 3 stays 3. Closing through ItemSelectWindowsClose
	/// refunds nothing, so the slot charge stands.
	/// </summary>
	public void ItemSelected(int _tempItemID, string _tempItemImgName, string _tempItemName, int _tempItemCnt) {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		if(_tempItemCnt >= 5) {
			_tempItemCnt = 5;
		}

		BItemSelectTxts[_selectedBItemIndex].SetActive(false);
		BItemSelectImgs[_selectedBItemIndex].spriteName = _tempItemImgName;
		BItemSelectCntLB[_selectedBItemIndex].text = _tempItemCnt.ToString();
		
		_newSelectedItemIDs[_selectedBItemIndex] = _tempItemID;
		_newSelectedItemImgs[_selectedBItemIndex] = _tempItemImgName;
		_newSelectedItemNums[_selectedBItemIndex] = _tempItemCnt;

		GMNewItemSelect._newSelectedItemIDs[_selectedBItemIndex] = _tempItemID;
		GMNewItemSelect._newSelectedItemImgs[_selectedBItemIndex] = _tempItemImgName;
		GMNewItemSelect._newSelectedItemNums[_selectedBItemIndex] = _tempItemCnt;

		ItemSelectWindowsClose();
	}

	/// <summary>
	/// Blocked while the item panel is open. The 10000 refund applies only to a filled slot above
	/// 0, mirroring the charge in ItemWindowOpen, and the slot is then cleared in both arrays.
	/// </summary>
	public void ItemSelectDel(GameObject DelItemBtn) {		
		if (ItemSelect_Panel.activeInHierarchy) {
			PeltaTixSound.instance.ESE_COMM_ALERT.Play();
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("아이템 선택 창을 닫고 해당 아이템을 제거해주세요", 1);
		}
		else {
			PeltaTixSound.instance.ESE_COMM_CLICK.Play();

			for(ObscuredInt i = 0; i < BItemSelectDelBtn.Length; i ++) {
				if(DelItemBtn == BItemSelectDelBtn[i]) {
					_deleteBItemIndex = i;
				}
			}

			if(_deleteBItemIndex > 0 && _newSelectedItemIDs[_deleteBItemIndex] != 0) {
				AItemGoldMinus(-10000);
			}
			
			BItemSelectTxts[_deleteBItemIndex].SetActive(true);
			
			_newSelectedItemIDs[_deleteBItemIndex] = 0;
			_newSelectedItemImgs[_deleteBItemIndex] = string.Empty;
			_newSelectedItemNums[_deleteBItemIndex] = 0;

			GMNewItemSelect._newSelectedItemIDs[_deleteBItemIndex] = 0;
			GMNewItemSelect._newSelectedItemImgs[_deleteBItemIndex] = string.Empty;
			GMNewItemSelect._newSelectedItemNums[_deleteBItemIndex] = 0;
		}		
	}
	
	public void ItemSelectWindowsClose() {
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		ItemSelect_Panel.SetActive(false);
	}
	
	/// <summary>
	/// Closing without a pick refunds the 10000 that ItemWindowOpen charged, when the slot is above
	/// 0 and still empty. Slot 0 was never charged, so nothing is returned for it.
	/// </summary>
	public void UserItemSelectWindowsClose() {		
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

		if(_selectedBItemIndex > 0 && _newSelectedItemIDs[_selectedBItemIndex] == 0) {
			AItemGoldMinus(-10000);
		}

		ItemSelect_Panel.SetActive(false);
	}

	#endregion
	/// <summary>
	/// Escape acts as the back button unless an ad is in progress.
	/// </summary>
	void Update () {
		if(!_isShowAd) {
			if(Input.GetKeyDown(KeyCode.Escape)) {
				ClickBackBtn();
			}
		}
	}

	#region Top Button Function
	public void ClickBackBtn() {
		LoadingPanel.SetActive(true);
		
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		SceneManager.LoadSceneAsync("200_StageMainMap");
	}

	/// <summary>
	/// Checks run in order: panel open, gold for the entry fee, action of at least 3, then the
	/// level window. Gold of 4999 against the 5000 fee is refused; exactly 5000 passes. No gold or
	/// action is deducted here.
	/// </summary>
	public void ClickPlay() {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		if(ItemSelect_Panel.activeInHierarchy) {
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("아이템 선택 창이 열려있습니다", 1);
		}
		else {
			if(char_gold - _enterGold < 0) {
				PeltaTixSound.instance.ESE_COMM_ALERT.Play();
				ADShowMessageLB.text = "골드가 부족합니다\n\n무료로 골드를 충전해보세요";
				ADShowMessagePanel.SetActive(true);
			}
			else {			
				if(_actionCnt < 3) {
					PeltaTixSound.instance.ESE_COMM_ALERT.Play();
					MessageLB.text = "행동력이 부족합니다\n행동력을 충전해주세요!";
					MessageBoxPanel.SetActive(true);
				}
				else {
					HowLevelWindowOpen();
				}
			}
		}		
	}

	void HowLevelWindowOpen() {
		UnLimitLevelSelectPanel.SetActive(true);
	}
	
	public void HowLevelWindowClose() {		
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		UnLimitLevelSelectPanel.SetActive(false);
	}
	
	/// <summary>
	/// Matches the button object's name to a level and extra gold, e.g. "Level_40" gives 41 and
	/// 50000. An unmatched name leaves every highlight off but keeps the previous level and gold.
	/// </summary>
	public void HowLevelSelect_Click(GameObject LevelSelectObj) {
		UnLimitLevelSelectInit();

		switch(LevelSelectObj.name){
		case "Level_1":
			SelectBtn[0].SetActive(true);
			_selectedLevelGold = 0;
			_psiSelectedLevel = 1;
			break;
		case "Level_10":
			SelectBtn[1].SetActive(true);
			_selectedLevelGold = 10000;
			_psiSelectedLevel = 11;
			break;
		case "Level_20":
			SelectBtn[2].SetActive(true);
			_selectedLevelGold = 20000;
			_psiSelectedLevel = 21;
			break;
		case "Level_30":
			SelectBtn[3].SetActive(true);	
			_selectedLevelGold = 30000;
			_psiSelectedLevel = 31;
			break;
		case "Level_40":
			SelectBtn[4].SetActive(true);	
			_selectedLevelGold = 50000;
			_psiSelectedLevel = 41;
			break;
		case "Level_50":
			SelectBtn[5].SetActive(true);	
			_selectedLevelGold = 100000;
			_psiSelectedLevel = 51;
			break;
		}
	}

	public void ClickLevelSelectAndGameStart() {
		// Requires gold for the fee plus the level cost. With 40000 gold, "Level_30" costs 35000
		// and leaves 5000; "Level_40" costs 55000 and is refused.
		if(char_gold - (_enterGold + _selectedLevelGold) < 0) {
			PeltaTixSound.instance.ESE_COMM_ALERT.Play();
			MessageLB.text = "골드가 부족합니다\n\n레벨 선택을 변경해 주세요";
			MessageBoxPanel.SetActive(true);
		}
		else {
			PeltaTixSound.instance.ESE_COMM_CLICK.Play();

			// Deducts locally before saving, so _minusGold already includes this cost when
			// MyGoldSave posts it.
			AItemGoldMinus(_enterGold + _selectedLevelGold);

			StartCoroutine(MyGoldSave());
		}
	}

	/// <summary>
	/// Posts all of _minusGold, including slot charges. Two paid slots and "Level_10" send 20000 +
	/// 5000 + 10000 = 35000. On failure only the fee and level cost are given back locally; the
	/// slot charges stay.
	/// </summary>
	IEnumerator MyGoldSave() {	
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("minus_gold", _minusGold);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_MyGoldSave_U.asp",_form);
		yield return _www;
		
		if(_www.error == null && _www.isDone)
		{	
			LoadingPanel.SetActive(false);
			
			GameStart();
		} else {
			Debug.Log("DB 연결 오류 : " + _www.error);
			AItemGoldMinus(-(_enterGold + _selectedLevelGold));
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Challenge option 0 loads the standard stage scene and 1 the alternative. Any other value
	/// loads nothing and leaves the loading panel up.
	/// </summary>
	void GameStart() 
	{
		LoadingPanel.SetActive(true);

		switch(NewSaveData._psiChallengeDP) 
        {
            case 0:
				SceneManager.LoadSceneAsync("402_UnLimitStage");
                break;
            case 1:
				SceneManager.LoadSceneAsync("402_UnLimitStage_Raw");
                break;
        }
	}

	/// <summary>
	/// A negative value is a refund. From 20000 gold, 10000 leaves 10000 and raises _minusGold by
	/// 10000; -10000 then restores both.
	/// </summary>
	void AItemGoldMinus(ObscuredInt _itemValue) {
		char_gold -= _itemValue;
		GoldLB.text = string.Format("{0:#,##0}", char_gold);
		_minusGold += _itemValue;
	}

	public void ClickUnLimitRewardOpen() {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		UnLimitRewardPanel.SetActive(true);
	}

	public void ClickUnLimitRewardClose() {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		UnLimitRewardPanel.SetActive(false);
	}

	/// <summary>
	/// Button names choose the target. The store buttons set store kinds 5, 6 or 7 and record the
	/// current scene name for the return trip; "PlusBG_02" opens the friend scene.
	/// </summary>
	public void TopPlusBtnClick (GameObject PlusBtn)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		switch(PlusBtn.name) {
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
		}
	}

	public void GotoSetting() {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		LoadingPanel.SetActive(true);
		
		// Records the current scene so the settings scene can return to it.
		GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync ("80_NewSetting");
	}
	#endregion

	#region Message Box

	public void MessageBoxClose() {
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		MessageBoxPanel.SetActive(false);
	}

	/// <summary>
	/// Reached after LoginCheck rejects the login. It shows loading and quits the application.
	/// </summary>
	public void ConnectionKillMessageClose() {
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		LoadingPanel.SetActive(true);

		ConnectionKillMessageBoxObj.SetActive(false);
		Application.Quit();
	}

	public void ClickADShowMessageBoxClose() {
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

		ADShowMessagePanel.SetActive(false);
	}

	/// <summary>
	/// Sets _isShowAd so Escape is ignored, and disables the reward and Yes buttons so the ad
	/// cannot be requested twice. It then shows an interstitial and starts the delayed reward.
	/// </summary>
	public void ClickRewardADShow() {
		LoadingPanel.SetActive(true);

		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		_isShowAd = true;

		RewardGoldBtn.SetActive(false);
		NoRewardGoldBtn.SetActive(true);
		YesBtn.SetActive(false);

		SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();

		StartCoroutine(TimeDelayAndReward());
	}

	/// <summary>
	/// Waits one second after showing the ad, loads the next interstitial, then asks the server for
	/// the reward.
	/// </summary>
	IEnumerator TimeDelayAndReward() {
		yield return new WaitForSeconds(1.0f);		
		
			SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
			
		LoadingPanel.SetActive(false);

		StartCoroutine(RewardADShow());
	}

	/// <summary>
	/// The server sets reward_gold, which is added to char_gold only and not to _minusGold, so the
	/// later MyGoldSave does not subtract it. Success starts the button cooldown; either way
	/// _isShowAd is cleared afterward.
	/// </summary>
	IEnumerator RewardADShow() {
		LoadingPanel.SetActive(true);

		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ADShowReward_US.asp",_form);
		yield return _www;
		
		if(_www.error == null && _www.isDone)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			
			JsonData _UserInfo = _Json["UserInfo"];
			
			JsonData _User = _UserInfo[0];
			
			ObscuredInt _rewardGold = Convert.ToInt32(_User["reward_gold"].ToString());
			// The label shows the sum before char_gold is updated; the displayed value matches the
			// new total.
			GoldLB.text = string.Format("{0:#,##0}", char_gold + _rewardGold);
			char_gold += _rewardGold;
			
			ADShowMessagePanel.SetActive(false);

			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(string.Format("{0:#,##0} 골드가 지급되었습니다", _rewardGold), 1);

			StartCoroutine(RewardADWaitTime());
		}
		else {
			Debug.Log("DB 연결 오류 : " + _www.error);
			ADShowMessagePanel.SetActive(false);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
		}		

		LoadingPanel.SetActive(false);

		_isShowAd = false;
	}	
	
	/// <summary>
	/// Keeps the reward and Yes buttons off for five seconds, then turns them back on. This also
	/// overrides the date-based hiding from Awake.
	/// </summary>
	IEnumerator RewardADWaitTime() {
		RewardGoldBtn.SetActive(false);
		NoRewardGoldBtn.SetActive(true);
		YesBtn.SetActive(false);
		
		yield return new WaitForSeconds(5.0f);

		RewardGoldBtn.SetActive(true);
		NoRewardGoldBtn.SetActive(false);
		YesBtn.SetActive(true);
	}
	#endregion
}
