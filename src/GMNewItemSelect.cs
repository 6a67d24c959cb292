/*
 * Runs the pre-battle item selection screen. It checks the login session, loads the player's
 * currencies and item inventory over HTTP, lets the player toggle four buffs priced at 2000 gold
 * each and fill item slots from the inventory, then charges the buff total and loads the battle
 * scene. Start runs LoginCheck, which either jumps straight to GameStart or runs MyInfo; MyInfo
 * then re-applies remembered buff choices through AItemUsedProcess. Buff toggles change char_gold
 * only locally and add to _minusGold, which is sent to the server only through ClickPlay and
 * MyGoldSave. The public static fields keep their values across scene loads, and in stage mode
 * with repeat on, a countdown calls ClickPlay by itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class GMNewItemSelect : MonoBehaviour
{
#region "Item Select Object & Data Value Init"
	public UILabel			StoryTitleLB;
	public UILabel			ActionLB;
	public UILabel			GoldLB;
	public UILabel			FPointLB;
	public UILabel			GamLB;

	public GameObject[]		AitemNoSelectImg;
	public GameObject[]		AitemSelectImg;
	public UILabel			AItemDescLB;
	public GameObject		AItemLockImg;
	/// <summary>
	/// The buff flags are static, so a choice survives the scene change; AItemUsedProcess
	/// re-applies them by deducting their prices from the freshly loaded gold.
	/// </summary>
	public static ObscuredBool		_isClickAItem01;
	public static ObscuredBool		_isClickAItem02;
	public static ObscuredBool		_isClickAItem03;
	public static ObscuredBool		_isClickAItem04;
	/// <summary>
	/// Running total of gold spent on buffs during this visit. Turning a buff on raises it, turning
	/// one off lowers it, and MyGoldSave posts it.
	/// </summary>
	ObscuredInt			_minusGold	= 0;

	public GameObject[]		BItems;
	public GameObject[]		BItemSelectTxts;
	public UISprite[]		BItemSelectImgs;
	public UILabel[]		BItemSelectCntLB;
	public GameObject[]		BItemSelectDelBtn;
	/// <summary>
	/// Index of the item slot whose picker window is open; ItemSelected writes into this slot.
	/// </summary>
	public ObscuredInt		_selectedBItemIndex;
	/// <summary>
	/// Index of the slot that ItemSelectDel clears, found by matching the pressed delete button.
	/// </summary>
	public ObscuredInt		_deleteBItemIndex;

	public GameObject		ItemSelectWindow;
	public Transform		ItemScrollView;
	public GameObject		ItemGrid;
	public GameObject		ItemUnit;
	public GameObject		BItem_04_LevelLimitBG;

	/// <summary>
	/// Static repeat flag. When it is true on arrival, AItemUsedProcess starts AutoRepeatCount once
	/// the buffs are re-applied.
	/// </summary>
	public static ObscuredBool		_isGameRepeatOn	= false;
	public UILabel			GameRepeatOn;
	public GameObject		GameRepeatOff;

	/// <summary>
	/// Compared against "story", "stage" and "daily"; any other value makes ClickBackBtn and
	/// GameStart do nothing.
	/// </summary>
	public static ObscuredString _pssModeName;

	/// <summary>
	/// Three parallel four-slot arrays holding the item ID, sprite name and count for each slot; an
	/// ID of 0 marks an empty slot.
	/// </summary>
	public static ObscuredInt[]		_newSelectedItemIDs;
	public static ObscuredString[]	_newSelectedItemImgs;
	public static ObscuredInt[]		_newSelectedItemNums;

	public GameObject		MessageBoxPanel;
	public UILabel			MessageLB;
	public GameObject		ConnectionKillMessageBoxObj;
	public UILabel			ConnectionKillMessageLB;
	public GameObject		LoadingPanel;

	private ObscuredInt		char_gold;
	private ObscuredInt		char_gam;
	private ObscuredInt		char_action;
	private ObscuredInt		char_fpoint;
	private ObscuredInt		char_id;
	private ObscuredInt		weapon_id;
	private ObscuredInt		level_id;

	private ObscuredInt[]	itemLifeNum;
	private ObscuredInt[]	itemDefNum;
	private ObscuredInt[]	itemAtkNum;
	private ObscuredInt[]	itemAllNum;

	/// <summary>
	/// Action points from MyInfo (action plus action_plus); ClickPlay requires this to be above
	/// zero.
	/// </summary>
	protected ObscuredInt		_actionCnt;
#endregion

	private void Awake()
	{
		GMNewGameGuide._psbPlayFirst					= false;

        // The lock overlay is only touched outside the unlimited-rank scene. In story mode the
        // fourth buff is locked and its remembered flag is cleared, so AItemUsedProcess will not
        // charge for it.
        if (SceneManager.GetActiveScene().name != "401_UnLimitStageRank")
        {
            if (_pssModeName == "story")
            {
                AItemLockImg.SetActive(true);
                _isClickAItem04	= false;
            }
            else
            {
                AItemLockImg.SetActive(false);
            }
        }

        // The arrays are recreated on every Awake, so item slot choices never carry over between
        // visits, unlike the buff flags.
        _newSelectedItemIDs						= new ObscuredInt[4];
		_newSelectedItemImgs					= new ObscuredString[4];
		_newSelectedItemNums					= new ObscuredInt[4];
		_minusGold								= 0;

		for(int i = 0; i < 4; i++)
		{
			_newSelectedItemIDs[i]				= 0;
			_newSelectedItemImgs[i]				= string.Empty;
			_newSelectedItemNums[i]				= 0;
		}

		// Restores the repeat button's look from the static flag, because the flag may have been
		// left on by an earlier visit.
		if(_pssModeName == "stage")
		{
			if(_isGameRepeatOn == true)
			{
				GameRepeatOn.gameObject.SetActive(true);
				GameRepeatOff.SetActive(false);
			}
			else
			{
				GameRepeatOn.gameObject.SetActive(false);
				GameRepeatOff.SetActive(true);
			}
		}
	}

    void Start()
    {
        // In the unlimited-rank scene no server call is made, so currencies are never loaded and
        // buffs are never re-applied there.
        if (SceneManager.GetActiveScene().name != "401_UnLimitStageRank")
        {
            StartCoroutine(LoginCheck());
        }
    }

    #region "폰 아이디 체크"
    /// <summary>
    /// Posts the account id and phone id. A resultVal other than 1 shows the duplicate-login
    /// dialog, whose close handler quits the app.
    /// </summary>
    IEnumerator LoginCheck()
	{
		LoadingPanel.SetActive(true);

		WWWForm			_form;
		WWW				_www;

		_form			= new WWWForm();
		_form.AddField("id"								, GMNewHome._googleID);
		_form.AddField("phone_id"						, GMNewHome._phoneID);
		_www			= new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);

		yield return _www;

		if(_www.error == null)
		{
			// Expects a JSON object whose UserInfo array holds the result; only its first element
			// is read.
			LitJson.JsonData		_Json					= LitJson.JsonMapper.ToObject(_www.text);
			LitJson.JsonData		_UserInfo				= _Json["UserInfo"];
			LitJson.JsonData		_User					= _UserInfo[0];

			ObscuredInt				_resultVal				= System.Convert.ToInt32(_User["resultVal"].ToString());

			if(_resultVal != 1)
			{
				ConnectionKillMessageLB.text				= "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectionKillMessageBoxObj.SetActive(true);
				LoadingPanel.SetActive(false);
			}
			else
			{
				if(_pssModeName == "story")
				{
					// For these three story stages the selection is skipped and the battle loads
					// at once, while _minusGold is still 0, so no gold is charged.
					if(GMStoryStageSelect._storyStageName == "01_01" || GMStoryStageSelect._storyStageName == "02_01" || GMStoryStageSelect._storyStageName == "03_01")
					{
						LoadingPanel.SetActive(false);
						GameStart();
					}
					else
					{
						LoadingPanel.SetActive(false);
						StoryTitleLB.text	= "아이템선택";
						StartCoroutine(MyInfo());
					}
				}
				else
				{
					LoadingPanel.SetActive(false);
					StoryTitleLB.text		= "아이템선택";
					StartCoroutine(MyInfo());
				}
			}
		}
		else
		{
			Debug.Log("오류 : " + _www.error);
			MessageLB.text				= "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}
	#endregion

	/// <summary>
	/// Fills char_gold and the other currency fields before any buff toggle can run, then calls
	/// AItemUsedProcess, which depends on the real balance.
	/// </summary>
	IEnumerator MyInfo()
	{
		LoadingPanel.SetActive(true);

		WWWForm			_form;
		WWW				_www;

		_form			= new WWWForm();
		_form.AddField("id"								, GMNewHome._googleID);
		_www			= new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);

		yield return _www;

		if(_www.error == null)
		{
			LitJson.JsonData		_Json					= LitJson.JsonMapper.ToObject(_www.text);
			LitJson.JsonData		_UserInfo				= _Json["UserInfo"];

			ObscuredInt				_count					= _UserInfo.Count;

			if(_count != 0)
			{
				LitJson.JsonData		_User					= _UserInfo[0];

				char_id											= System.Convert.ToInt32(_User["char_id"].ToString());
				weapon_id										= System.Convert.ToInt32(_User["weapon_id"].ToString());
				char_gam										= System.Convert.ToInt32(_User["gam"].ToString());
				char_gold										= System.Convert.ToInt32(_User["gold"].ToString());
				char_action										= System.Convert.ToInt32(_User["action"].ToString());
				ObscuredInt		char_action_plus				= System.Convert.ToInt32(_User["action_plus"].ToString());
				char_fpoint										= System.Convert.ToInt32(_User["fpoint"].ToString());
				level_id										= System.Convert.ToInt32(_User["level_id"].ToString());

				// For example, action 5 and action_plus 3 give _actionCnt 8.
				_actionCnt										= char_action + char_action_plus;

				// The format groups thousands, so 12345 shows as "12,345" and 0 shows as "0".
				ActionLB.text									= string.Format("{0:#,##0}", _actionCnt);
				FPointLB.text									= string.Format("{0:#,##0}", char_fpoint);
				GoldLB.text										= string.Format("{0:#,##0}", char_gold);
				GamLB.text										= string.Format("{0:#,##0}", char_gam);

				// The level-limit cover on the fourth item slot is shown below level 10 and hidden
				// from level 10 up.
				if(level_id >= 10)
				{
					BItem_04_LevelLimitBG.SetActive(false);
				}
				else
				{
					BItem_04_LevelLimitBG.SetActive(true);
				}

				LoadingPanel.SetActive(false);

				AItemUsedProcess();
			}
			else
			{
				// An empty UserInfo leaves the currencies at 0 and skips AItemUsedProcess, so
				// remembered buffs are not re-applied.
				LoadingPanel.SetActive(false);
				Debug.Log("사용자 정보가 없음");
			}
		}
		else
		{
			Debug.Log("오류 : " + _www.error);
			MessageLB.text				= "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	#region "Item Select Event"
	/// <summary>
	/// Finds the clicked slot by reference comparison; if nothing matches, the previous index stays
	/// in place.
	/// </summary>
	public void ItemWindowOpen(GameObject ItemSelectObj)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		for(int i = 0; i < BItems.Length; i++)
		{
			if(ItemSelectObj == BItems[i])
			{
				_selectedBItemIndex			= i;
			}
		}

		ItemSelectWindow.SetActive(true);
		StartCoroutine(MyItemInfo());
	}

	/// <summary>
	/// Destroys every scene object tagged ItemUnit, so reopening the window does not stack rows on
	/// top of the old ones.
	/// </summary>
	void ItemDataDelete()
	{
		GameObject[] _tempItemList			= GameObject.FindGameObjectsWithTag("ItemUnit");

		for(int i = 0; i < _tempItemList.Length; i++)
		{
			if(_tempItemList.Length > 0)
			{
				Destroy(_tempItemList[i]);
			}
		}
	}

	/// <summary>
	/// Rebuilds the item list from the server each time the window opens, clearing the old rows and
	/// resetting the scroll position first.
	/// </summary>
	IEnumerator MyItemInfo()
	{
		LoadingPanel.SetActive(true);
		ItemDataDelete();
		ItemScrollView.GetComponent<UIScrollView>().ResetPosition();

		WWWForm			_form;
		WWW				_www;

		_form			= new WWWForm();
		_form.AddField("id"								, GMNewHome._googleID);
		_www			= new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserItem_S.asp", _form);

		yield return _www;

		if(_www.error == null)
		{
			LitJson.JsonData		_Json					= LitJson.JsonMapper.ToObject(_www.text);
			LitJson.JsonData		_UserInfo				= _Json["UserInfo"];
			ObscuredInt				_count					= _UserInfo.Count;

			if(_count > 0)
			{
				for(int i = 0; i < ((int)_count); i++)
				{
					LitJson.JsonData		_User					= _UserInfo[i];

					ObscuredInt				item_id					= System.Convert.ToInt32(_User["item_id"].ToString());
					ObscuredInt				item_total_cnt			= System.Convert.ToInt32(_User["item_total_cnt"].ToString());
					ObscuredString			item_imgname			= _User["item_imgname"].ToString();
					ObscuredString			item_name				= _User["item_name"].ToString();

					// Subtracts the counts already placed in any slot with the same item ID. For
					// example, owning 7 with 5 in a slot leaves 2 shown; an item reduced to 0 or
					// below gets no row.
					for(int k = 0; k < 4; k++)
					{
						if(_newSelectedItemIDs[k] == item_id)
						{
							item_total_cnt	= item_total_cnt - _newSelectedItemNums[k];
						}
					}

					if(item_total_cnt > 0)
					{
						GameObject	makeUnit								= Instantiate(ItemUnit, ItemGrid.transform.position, Quaternion.identity) as GameObject;
						// The row name uses the JSON index, zero-padded: index 7 becomes
						// "Item007".
						makeUnit.name										= string.Format("Item{0:000}", i);
						// The parent is set before localScale and localPosition so both apply
						// relative to the grid; Reposition after the loop lays the rows out.
						makeUnit.transform.parent							= ItemGrid.transform;
						makeUnit.transform.localScale						= Vector3.one;
						makeUnit.transform.localPosition					= Vector3.zero;

						NewItemUint		NewItemUnit							= makeUnit.GetComponent<NewItemUint>();
						NewItemUnit.ItemSetting((int)item_id, item_imgname, item_name, (int)item_total_cnt);
					}
				}

				ItemGrid.GetComponent<UIGrid>().Reposition();
				LoadingPanel.SetActive(false);
			}
			else
			{
				Debug.Log("정보 없음");
				LoadingPanel.SetActive(false);
			}
		}
		else
		{
			Debug.Log("오류 : " + _www.error);
			MessageLB.text				= "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Fills the slot chosen in ItemWindowOpen with the given item. The count is capped at 5, so
	/// owning 8 places 5.
	/// </summary>
	public void ItemSelected(int _tempItemID, string _tempItemImgName, string _tempItemName, int _tempItemCnt)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		if(_tempItemCnt >= 5)
		{
			_tempItemCnt								= 5;
		}

		BItemSelectTxts[_selectedBItemIndex].SetActive(false);
		BItemSelectImgs[_selectedBItemIndex].spriteName	= _tempItemImgName;
		BItemSelectCntLB[_selectedBItemIndex].text		= _tempItemCnt.ToString();

		_newSelectedItemIDs[_selectedBItemIndex]		= _tempItemID;
		_newSelectedItemImgs[_selectedBItemIndex]		= _tempItemImgName;
		_newSelectedItemNums[_selectedBItemIndex]		= _tempItemCnt;

		ItemSelectWindowsClose();
	}

	/// <summary>
	/// Shows the empty-slot text again and zeroes that slot's entries in the three shared arrays.
	/// </summary>
	public void ItemSelectDel(GameObject DelItemBtn)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		for(int i = 0; i < BItemSelectDelBtn.Length; i++)
		{
			if(DelItemBtn == BItemSelectDelBtn[i])
			{
				_deleteBItemIndex			= i;
			}
		}

		BItemSelectTxts[_deleteBItemIndex].SetActive(true);

		_newSelectedItemIDs[_deleteBItemIndex]		= 0;
		_newSelectedItemImgs[_deleteBItemIndex]		= string.Empty;
		_newSelectedItemNums[_deleteBItemIndex]		= 0;
	}

	public void ItemSelectWindowsClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		ItemSelectWindow.SetActive(false);
	}
	#endregion

	void Update()
	{
		//Esc키 처리 <핸드폰에서는 뒤로가기 키 처리>
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ClickBackBtn();
		}
	}

	/// <summary>
	/// Leaves the screen without posting _minusGold. In stage mode it also cancels repeat so the
	/// countdown does not restart later.
	/// </summary>
	public void ClickBackBtn()
	{
		LoadingPanel.SetActive(true);

		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		switch(_pssModeName)
		{
			case "story" :
				SceneManager.LoadSceneAsync("100_StoryStageSelect");
				break;

			case "stage" :
				_isGameRepeatOn								= false;
				GameRepeatOn.text							= "반복 ON";

				SceneManager.LoadSceneAsync("201_StageSelect");
				break;

			case "daily" :
				SceneManager.LoadSceneAsync("300_DailySelect");
				break;
		}
	}

	/// <summary>
	/// The gold total reaches the server only when action points remain. Otherwise it resets the
	/// stage-mode repeat display and shows a warning.
	/// </summary>
	public void ClickPlay()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		if(_actionCnt > 0)
		{
			StartCoroutine(MyGoldSave());
		}
		else
		{
			PeltaTixSound.instance.ESE_COMM_ALERT.Play();
			if(_pssModeName == "stage")
			{
				GameRepeatOn.text							= "반복 ON";
				GameRepeatOn.gameObject.SetActive(false);
				GameRepeatOff.SetActive(true);
			}
			MessageLB.text				= "행동력이 부족합니다";
			MessageBoxPanel.SetActive(true);
		}
	}

	#region "제화 차감"
	/// <summary>
	/// Posts the accumulated _minusGold (0 if no buff is on) and starts the battle only when the
	/// request succeeds.
	/// </summary>
	IEnumerator MyGoldSave()
	{
		LoadingPanel.SetActive(true);

		WWWForm			_form;
		WWW				_www;

		_form			= new WWWForm();
		_form.AddField("id"								, GMNewHome._googleID);
		_form.AddField("minus_gold"						, _minusGold);
		_www			= new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_MyGoldSave_U.asp", _form);

		yield return _www;

		if (_www.error == null && _www.isDone == true)
        {
			LoadingPanel.SetActive(false);
			GameStart();
		}
		else
		{
			Debug.Log("DB 연결 오류 : " + _www.error);
			MessageBoxPanel.SetActive(true);
			MessageLB.text				= "서버와 연결이 끊어졌습니다\n다시 시작해 주세요";
			LoadingPanel.SetActive(false);
		}
	}
	#endregion

	/// <summary>
	/// The target scene name is read from the static field of the select screen that matches the
	/// mode.
	/// </summary>
	void GameStart()
	{
		LoadingPanel.SetActive(true);

		switch(_pssModeName)
		{
			case "story" :
				SceneManager.LoadSceneAsync(GMStoryStageSelect._storyStageSceneName);
				break;

			case "stage" :
				SceneManager.LoadSceneAsync(GMNewStageSelect._pssStageSceneName);
				break;

			case "daily" :
				SceneManager.LoadSceneAsync(GMNewDailySelect._pssDaySceneName);
				break;
		}
	}

	/// <summary>
	/// Dispatches on the GameObject name. Each case flips its flag first; when turning a buff on,
	/// it checks char_gold minus 2000 and flips the flag back if the result is negative. With 3000
	/// gold, the first buff leaves 1000 and a second one is refused.
	/// </summary>
	public void AItemClick(GameObject AItem)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		switch(AItem.name)
		{
			case "AItem_01" :
				ObscuredInt		item_01_value			= 2000;
				_isClickAItem01							= !_isClickAItem01;

				if(_isClickAItem01 == true)
				{
					if(char_gold - item_01_value < 0)
					{
						AItemDescLB.text				= "골드가 부족합니다";
						_isClickAItem01					= !_isClickAItem01;
						return;
					}
					AitemNoSelectImg[0].SetActive(false);
					AitemSelectImg[0].SetActive(true);

					AItemGoldMinus(item_01_value);
				}
				else
				{
					AitemNoSelectImg[0].SetActive(true);
					AitemSelectImg[0].SetActive(false);

					// Turning a buff off refunds it by passing a negative price: -2000 raises
					// char_gold and lowers _minusGold by 2000 each.
					AItemGoldMinus(-1 * item_01_value);
				}

				AItemDescLB.text				= "방어력을 10% 증가시켜 줍니다";
				break;

			case "AItem_02" :
				ObscuredInt		item_02_value			= 2000;
				_isClickAItem02							= !_isClickAItem02;

				if(_isClickAItem02 == true)
				{
					if(char_gold - item_02_value < 0)
					{
						AItemDescLB.text				= "골드가 부족합니다";
						_isClickAItem02					= !_isClickAItem02;
						return;
					}
					AitemNoSelectImg[1].SetActive(false);
					AitemSelectImg[1].SetActive(true);

					AItemGoldMinus(item_02_value);
				}
				else
				{
					AitemNoSelectImg[1].SetActive(true);
					AitemSelectImg[1].SetActive(false);

					AItemGoldMinus(-1 * item_02_value);
				}
				AItemDescLB.text				= "공격력을 10% 증가시켜 줍니다";
				break;

			case "AItem_03" :
				ObscuredInt		item_03_value			= 2000;
				_isClickAItem03							= !_isClickAItem03;

				if(_isClickAItem03 == true)
				{
					if(char_gold - item_03_value < 0)
					{
						AItemDescLB.text				= "골드가 부족합니다";
						_isClickAItem03					= !_isClickAItem03;
						return;
					}
					AitemNoSelectImg[2].SetActive(false);
					AitemSelectImg[2].SetActive(true);

					AItemGoldMinus(item_03_value);
				}
				else
				{
					AitemNoSelectImg[2].SetActive(true);
					AitemSelectImg[2].SetActive(false);

					AItemGoldMinus(-1 * item_03_value);
				}

				AItemDescLB.text				= "체력을 10% 증가시켜 줍니다";
				break;

			case "AItem_04" :
				ObscuredInt		item_04_value			= 2000;
				_isClickAItem04							= !_isClickAItem04;

				if(_isClickAItem04 == true)
				{
					if(char_gold - item_04_value < 0)
					{
						AItemDescLB.text				= "골드가 부족합니다";
						_isClickAItem04					= !_isClickAItem04;
						return;
					}
					AitemNoSelectImg[3].SetActive(false);
					AitemSelectImg[3].SetActive(true);

					AItemGoldMinus(item_04_value);
				}
				else
				{
					// Auto-repeat requires the fourth buff, so switching that buff off also turns
					// repeat off and updates the buttons.
					if(_pssModeName == "stage" && _isGameRepeatOn == true)
					{
						_isGameRepeatOn					= false;
						GameRepeatOn.gameObject.SetActive(false);
						GameRepeatOff.SetActive(true);
					}
					AitemNoSelectImg[3].SetActive(true);
					AitemSelectImg[3].SetActive(false);

					AItemGoldMinus(-1 * item_04_value);
				}

				AItemDescLB.text				= "전투 스킬을 자동으로 사용할 수 있도록 합니다";
				break;
		}
	}

	/// <summary>
	/// Re-applies the static buff flags in order 1 to 4 against the freshly loaded gold. At the
	/// first buff it cannot afford, it clears that flag and every later one, cancels repeat and
	/// returns, so earlier buffs stay charged. With 5000 gold and all four on, buffs 1 and 2 leave
	/// 1000, buff 3 fails, and flags 3 and 4 are cleared.
	/// </summary>
	void AItemUsedProcess()
	{
		LoadingPanel.SetActive(true);
		AItemDescLB.text						= "버프를 사용하면 빠르고 쉽게 Play가 가능합니다";

		if(_isClickAItem01 == true)
		{
			ObscuredInt		item_01_value			= 2000;

			if(char_gold - item_01_value < 0)
			{
				PeltaTixSound.instance.ESE_COMM_ALERT.Play();
				AItemDescLB.text					= "골드가 부족합니다";
				_isClickAItem01						= !_isClickAItem01;
				_isClickAItem02						= false; _isClickAItem03 = false; _isClickAItem04 = false;
				LoadingPanel.SetActive(false);
				_isGameRepeatOn						= false;
				return;
			}
			AitemNoSelectImg[0].SetActive(false);
			AitemSelectImg[0].SetActive(true);

			AItemGoldMinus(item_01_value);

			AItemDescLB.text						= "방어력을 10% 증가시켜 줍니다";
		}

		if(_isClickAItem02 == true)
		{
			ObscuredInt		item_02_value			= 2000;

			if(char_gold - item_02_value < 0)
			{
				PeltaTixSound.instance.ESE_COMM_ALERT.Play();
				AItemDescLB.text					= "골드가 부족합니다";
				_isClickAItem02						= !_isClickAItem02;
				_isClickAItem03						= false; _isClickAItem04 = false;
				LoadingPanel.SetActive(false);
				_isGameRepeatOn						= false;
				return;
			}
			AitemNoSelectImg[1].SetActive(false);
			AitemSelectImg[1].SetActive(true);

			AItemGoldMinus(item_02_value);

			AItemDescLB.text						= "공격력을 10% 증가시켜 줍니다";
		}

		if(_isClickAItem03 == true)
		{
			ObscuredInt		item_03_value			= 2000;

			if(char_gold - item_03_value < 0)
			{
				PeltaTixSound.instance.ESE_COMM_ALERT.Play();
				AItemDescLB.text					= "골드가 부족합니다";
				_isClickAItem03						= !_isClickAItem03;
				_isClickAItem04						= false;
				LoadingPanel.SetActive(false);
				_isGameRepeatOn						= false;
				return;
			}
			AitemNoSelectImg[2].SetActive(false);
			AitemSelectImg[2].SetActive(true);

			AItemGoldMinus(item_03_value);

			AItemDescLB.text						= "체력을 10% 증가시켜 줍니다";
		}

		if(_isClickAItem04 == true)
		{
			ObscuredInt		item_04_value			= 2000;

			if(char_gold - item_04_value < 0)
			{
				PeltaTixSound.instance.ESE_COMM_ALERT.Play();
				AItemDescLB.text					= "골드가 부족합니다";
				_isClickAItem04						= !_isClickAItem04;
				LoadingPanel.SetActive(false);
				_isGameRepeatOn						= false;
				return;
			}
			AitemNoSelectImg[3].SetActive(false);
			AitemSelectImg[3].SetActive(true);

			AItemGoldMinus(item_04_value);

			AItemDescLB.text						= "전투 스킬을 자동으로 사용할 수 있도록 합니다";
		}

		// The countdown starts only if every remembered buff was affordable, because each failure
		// returns before this point.
		LoadingPanel.SetActive(false);

		if(_pssModeName == "stage" && _isGameRepeatOn == true)
		{
			StartCoroutine(AutoRepeatCount());
		}
	}

	/// <summary>
	/// Shows 3, 2, 1 and 0 one second apart. If repeat is cancelled meanwhile, the countdown stops
	/// and the label resets; otherwise ClickPlay runs after about four seconds.
	/// </summary>
	IEnumerator AutoRepeatCount()
	{
		if(_pssModeName == "stage")
		{
			for(int i = 3; i >= 0; i--)
			{
				GameRepeatOn.text				= string.Format("반복ON ({0})", i);
				yield return new WaitForSeconds(1);

				if(_isGameRepeatOn == false)
				{
					_isGameRepeatOn					= false;
					GameRepeatOn.text				= "반복 ON";
					break;
				}
			}

			if(_isGameRepeatOn == true)
			{
				ClickPlay();
			}
		}
	}

	/// <summary>
	/// Applies a price to the local balance and the running total at once; negative values refund.
	/// </summary>
	void AItemGoldMinus(ObscuredInt _itemValue)
	{
		char_gold									= char_gold - _itemValue;
		GoldLB.text									= string.Format("{0:#,##0}", char_gold);
		_minusGold									= _minusGold + _itemValue;
	}

	/// <summary>
	/// Repeat can be toggled only in stage mode and only while the fourth buff is on; otherwise a
	/// message explains why not.
	/// </summary>
	public void ClickGameRepeatBtn()
	{
		if(_pssModeName == "stage")
		{
			if(_isClickAItem04 == true)
			{
				if(_isGameRepeatOn == true)
				{
					GameRepeatOn.gameObject.SetActive(false);
					GameRepeatOff.SetActive(true);
					_isGameRepeatOn				= false;
				}
				else
				{
					GameRepeatOn.gameObject.SetActive(true);
					GameRepeatOff.SetActive(false);
					_isGameRepeatOn				= true;
				}
			}
			else
			{
				MessageLB.text					= "자동스킬을 사용해야만 반복 기능을 사용할 수 있습니다";
				MessageBoxPanel.SetActive(true);
			}
		}
		else
		{
			MessageLB.text						= "반복기능 버튼은 스테이지에서만 사용 가능합니다.";
			MessageBoxPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Shortcut buttons that open the store with kind 5, 6 or 7, recording this scene's name in a
	/// static field, or open the friend scene. In stage mode, repeat is cancelled so
	/// AItemUsedProcess will not start the countdown if this screen loads again.
	/// </summary>
	public void TopPlusBtnClick(GameObject PlusBtn)
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		switch(PlusBtn.name)
		{
			case "PlusBG_01" :
				GMNewStore._psiStoreKind			= 5;
				GMNewStore._pssStoreBeforeScene		= SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("40_NewStore");
				break;

			case "PlusBG_02" :
				SceneManager.LoadSceneAsync("50_NewFriend");
				break;

			case "PlusBG_03" :
				GMNewStore._psiStoreKind			= 6;
				GMNewStore._pssStoreBeforeScene		= SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("40_NewStore");
				break;

			case "PlusBG_04" :
				GMNewStore._psiStoreKind			= 7;
				GMNewStore._pssStoreBeforeScene		= SceneManager.GetActiveScene().name;
				SceneManager.LoadSceneAsync("40_NewStore");
				break;
		}

		if(_pssModeName == "stage")
		{
			_isGameRepeatOn								= false;
			GameRepeatOn.text							= "반복 ON";
		}
	}

	public void GotoSetting()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();

		if(_pssModeName == "stage")
		{
			_isGameRepeatOn								= false;
			GameRepeatOn.text							= "반복 ON";
		}

		LoadingPanel.SetActive(true);
		// Records the current scene name in a static field before loading the settings scene.
		GMNewSetting._pssBeforeSceneName				= SceneManager.GetActiveScene().name;
		SceneManager.LoadSceneAsync("80_NewSetting");
	}

	public void MessageBoxClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		MessageBoxPanel.SetActive(false);
	}

	/// <summary>
	/// Closes the duplicate-login dialog and quits the application, clearing the stage-mode repeat
	/// flag first.
	/// </summary>
	public void ConnectionKillMessageClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();

		if(_pssModeName == "stage")
		{
			_isGameRepeatOn							= false;
			GameRepeatOn.text						= "반복 ON";
		}

		LoadingPanel.SetActive(true);
		ConnectionKillMessageBoxObj.SetActive(false);
		Application.Quit();
	}
}
