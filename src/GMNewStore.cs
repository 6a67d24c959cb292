/*
 * Drives the store scene. Once the billing manager reports ready, it checks that this phone still
 * owns the account's session, loads the user's currencies and fills the chosen tab with item units
 * fetched from the server. Purchases go to one of three places: a server sale call, a
 * material-exchange check or a billing purchase. Alongside this it pre-rolls two random pet
 * packages of 11 pets each, asking the server for one pet per rolled grade, and on purchase it
 * grants those pets and plays a reveal per slot. Coroutines share the _ps* sale fields, the pet
 * arrays and _petPackageKind, so StoreItemSale must set the sale fields, and SalePetPackage the
 * package kind, before the steps that read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public class GMNewStore : MonoBehaviour {
	
	//GUI Object
	public UILabel StoreTitle;
	public UILabel ActionLB;
	public UILabel GoldLB;
	public UILabel FPointLB;
	public UILabel GamLB;
	public GameObject[] TabSelectImg;
	public GameObject[] TabContents;
	public Transform StoreItemScrollView;
	public GameObject[] StoreUnit;
	public GameObject SaleMessagePanel;
	public UILabel SaleMessageLB;
	public GameObject ResultMessagePanel;
	public UILabel[] MaterialNames;
	public UILabel[] MaterialCnt;
	public GameObject PetPackageSalePanel;
	public GameObject PetEffectPosition;
	public GameObject[] PetPersonEffectPosition;
	public GameObject PetStorePanel;
	public UISprite[] PetImg;
	public UILabel[] PetLevelLB;
	public GameObject PetBtn;
	public GameObject CompleteBtn;
	public GameObject PetStorePanel2;
	public UISprite[] PetImg2;
	public UILabel[] PetLevelLB2;
	public GameObject PetBtn2;
	public GameObject CompleteBtn2;
	public GameObject MessageBoxPanel;
	public UILabel MessageLB;
	
	public GameObject ConnectionKillMessageBoxObj;
	public UILabel ConnectionKillMessageLB;
	
	public GameObject LoadingPanel;
	
	//User Datas
	ObscuredInt char_gold;
	ObscuredInt char_gam;
	ObscuredInt char_action;
	ObscuredInt char_fpoint;
	ObscuredInt char_id;
	ObscuredInt weapon_id;
	ObscuredInt level_id;
	/// <summary>
	/// Index of the open tab, used to refetch its list after a sale or exchange.
	/// </summary>
	ObscuredInt _tabIndex;
	
	//판매 Datas
	protected ObscuredString _psKind; //판매 아이템의 종류
	protected ObscuredInt _psItemID; //판매 아이템의 ID(무기의 경우 사용할 무기ID)
	protected ObscuredInt _psItemPrice; //판매 아이템의 가격
	protected ObscuredString _psPriceKind; //판매 아이템의 가격 종류(1골드, 2오닉스, 3F.Point, 4재료, 5cash)
	/// <summary>
	/// One-shot tab index that can be set before the store loads; TabClick opens it when above 0
	/// and then resets it to 0.
	/// </summary>
	public static ObscuredInt _psiStoreKind = 0;
	/// <summary>
	/// Scene to return to on back; empty means the home scene.
	/// </summary>
	public static ObscuredString _pssStoreBeforeScene = string.Empty;
	protected ObscuredInt _actionCnt;
	protected ObscuredInt _psItemCnt;
	/// <summary>
	/// Set once billing reports ready; gates the session check and tab load in Start.
	/// </summary>
	ObscuredBool _inAppInitOk = false;
	public ObscuredString _psItemName;
	
	//Pet Effect
	PetEffectManager _effManager;
	/// <summary>
	/// Name of the last tab button clicked, compared in TabClick to skip reloading the same tab.
	/// </summary>
	ObscuredString _beforeTabName = string.Empty;
	/// <summary>
	/// True while a pet reveal is running; Update ignores Escape then.
	/// </summary>
	ObscuredBool _DontBack = false;
	
	//Pet Datas
	ObscuredString _petPackageKind = string.Empty;
	/// <summary>
	/// Eleven slots per package: the arrays without a suffix hold package 1 and the 2-suffixed ones
	/// package 2. Slot 0 is rolled with better odds than the rest.
	/// </summary>
	ObscuredInt[] _petID = new ObscuredInt[11];
	ObscuredString[] _petLevel = new ObscuredString[11];
	ObscuredString[] _petImgName = new ObscuredString[11];
	ObscuredInt[] _petID2 = new ObscuredInt[11];
	ObscuredString[] _petLevel2 = new ObscuredString[11];
	ObscuredString[] _petImgName2 = new ObscuredString[11];
	/// <summary>
	/// Set by the reveal-all button so only the slot 0 run ends the reveal.
	/// </summary>
	ObscuredBool _isAllOpen = false;
	/// <summary>
	/// Number of slots revealed since the last purchase or reset; reaching 11 ends the reveal.
	/// </summary>
	ObscuredInt _petOpenCheckNum = 0;

	/// <summary>
	/// Runs before Start: billing init is requested here, and PetIDInit blanks all slots of both
	/// packages before the rolls started in Start fill them. The effect manager is looked up by
	/// tag, so the scene needs an object tagged EffectManager that carries a PetEffectManager.
	/// </summary>
	void Awake() {
		PetPackageSalePanel.SetActive (false);
		NewGameBillingManager.init();
		PetIDInit();
		_effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<PetEffectManager>();
	}

	/// <summary>
	/// Resets every pet slot of both packages to empty values and a placeholder sprite, and resets
	/// the reveal state (counter, all-open flag, back-key lock, buttons). PetImg and PetImg2 need
	/// at least 11 entries, since the loop walks _petID's length. It also clears _inAppInitOk, so
	/// after any reset the next FixedUpdate with billing ready runs Start again.
	/// </summary>
	void PetIDInit () {
		_petPackageKind = string.Empty;
		_isAllOpen = false;
		_petOpenCheckNum = 0;
		_DontBack = false;
		_inAppInitOk = false;
		
		for (ObscuredInt i = 0; i < _petID.Length ; i++) {
			_petID[i] = 0;
			_petLevel[i] = string.Empty;
			_petImgName[i] = string.Empty;
			PetImg[i].spriteName = "MM_Guide";
			
			_petID2[i] = 0;
			_petLevel2[i] = string.Empty;
			_petImgName2[i] = string.Empty;
			PetImg2[i].spriteName = "MM_Guide";
		}
		
		PetBtn.SetActive (true);
		CompleteBtn.SetActive (false);
		
		PetBtn2.SetActive (true);
		CompleteBtn2.SetActive (false);
	}

	/// <summary>
	/// Normally called twice. Unity calls it while _inAppInitOk is still false, so only the pet
	/// rolls start and the sale panel opens. FixedUpdate calls it again once billing is ready,
	/// which adds the session check and the first tab load. Each call starts a new round of package
	/// rolls.
	/// </summary>
	void Start () {
		LoadingPanel.SetActive (true);
		
		StartCoroutine(PetPackage001Logic());
		
		if (_inAppInitOk) {
			StartCoroutine (LoginCheck());
			TabInit ();
			TabClick ();
		}
		PetPackageSalePanelOpen();
	}
	
	/// <summary>
	/// Escape acts as the back button except while a pet reveal holds _DontBack.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && !_DontBack) {
			ClickBackBtn ();
		}
	}
	
	/// <summary>
	/// Polls the billing manager each physics step; the flag limits the re-run of Start to once per
	/// time the flag is cleared.
	/// </summary>
	void FixedUpdate () {
		if (NewGameBillingManager.isInited && !_inAppInitOk) {
			_inAppInitOk = true;
			Start ();
		}
	}
	
	/// <summary>
	/// Verifies that this phone still owns the account's session. A resultVal other than 1 shows
	/// the connection-kill box, whose close handler disconnects and quits; only a 1 goes on to load
	/// the user's info. The JSON needs a UserInfo array with at least one row, or indexing row 0
	/// throws.
	/// </summary>
	IEnumerator LoginCheck () {
		LoadingPanel.SetActive (true);
		
		WWWForm _form = new WWWForm();
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("phone_id", GMNewHome._phoneID);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
		yield return _www;
		
		if (_www.error == null) {
			JsonData _Json = JsonMapper.ToObject (_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			JsonData _User = _UserInfo[0];
			
			ObscuredInt _resultVal = Convert.ToInt32 (_User["resultVal"].ToString());
			
			if (_resultVal != 1) {
				LoadingPanel.SetActive (false);
				PeltaTixSound.instance.ESE_COMM_ALERT.Play();
				ConnectionKillMessageLB.text = "Error Code : 00001\n\n동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectionKillMessageBoxObj.SetActive (true);
			} else {
				StoreTitle.text = "상점";
				LoadingPanel.SetActive (false);
				StartCoroutine (MyInfo ());
			}
		} else {
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
			LoadingPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Loads the user's currencies and refreshes the top labels; it is also re-run after each
	/// successful sale. An empty UserInfo array only logs and leaves the old values on screen.
	/// </summary>
	IEnumerator MyInfo () {
		LoadingPanel.SetActive (true);
		
		WWWForm _form = new WWWForm();
		_form.AddField ("id", GMNewHome._googleID);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
		yield return _www;
		
		if (_www.error == null) {
			JsonData _Json = JsonMapper.ToObject (_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			
			if (_count != 0) {
				JsonData _User = _UserInfo[0];
				char_gam = Convert.ToInt32 (_User["gam"].ToString());
				char_gold = Convert.ToInt32 (_User["gold"].ToString()); 
				char_action = Convert.ToInt32 (_User["action"].ToString());
				int char_action_plus = Convert.ToInt32 (_User["action_plus"].ToString());
				char_fpoint = Convert.ToInt32 (_User["fpoint"].ToString()); 
				level_id = Convert.ToInt32 (_User["level_id"].ToString());
				
				// The shown action count is base plus bonus: action 5 with action_plus 3 displays
				// as 8. The format adds thousands separators, so 12345 shows as 12,345.
				_actionCnt = (ObscuredInt)((int)char_action + char_action_plus);
				
				ActionLB.text = string.Format ("{0:#,##0}", _actionCnt);
				FPointLB.text = string.Format ("{0:#,##0}", char_fpoint);
				GoldLB.text = string.Format ("{0:#,##0}", char_gold);
				GamLB.text = string.Format ("{0:#,##0}", char_gam);
			} else {
				Debug.Log ("정보 없음");
			}
			
			LoadingPanel.SetActive (false);
		} else {
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
			LoadingPanel.SetActive (false);
		}
	}

	/// <summary>
	/// Hides every tab header and body; TabContents must be at least as long as TabSelectImg.
	/// </summary>
	void TabInit () {
		//탭들 초기화 Process
		for (int i = 0; i < TabSelectImg.Length; i++) {
			TabSelectImg[i].SetActive (false);
			TabContents[i].SetActive (false);
		}
	}
	
	/// <summary>
	/// Picks which tab to show and loads its items. A positive static _psiStoreKind wins and is
	/// reset to 0 so it applies once. With no preset and no button (the call from Start), tab 0
	/// opens. Otherwise a button named TabN maps to index N-1, so Tab3 opens index 2. An unknown
	/// name hides all tabs and loads nothing.
	/// </summary>
	public void TabClick (GameObject TabName = null) {
		if (_psiStoreKind > 0) {
			TabInit();
			TabSelectImg[_psiStoreKind].SetActive (true);
			TabContents[_psiStoreKind].SetActive (true);
			StartCoroutine(GetStoreKindInfo(_psiStoreKind));
			_tabIndex = _psiStoreKind;
			_psiStoreKind = 0;
		} else {
			//_psiStoreKind가 없는 경우에는 1번탭으로 갈 수 있도록
			if(TabName == null) {
				TabInit ();
				TabSelectImg[0].SetActive (true);
				TabContents[0].SetActive (true);
				StartCoroutine(GetStoreKindInfo(0));
				_tabIndex = 0;
				
			}else {
				PeltaTixSound.instance.ESE_COMM_CLICK.Play();
				// Clicking the recorded tab again is ignored so its list is not refetched. Only
				// this button path records _beforeTabName, so the preset and default paths do not
				// block a later click on the same tab.
				if (_beforeTabName != TabName.name) {
					TabInit ();
					switch (TabName.name) {
					case "Tab1":
						TabSelectImg[0].SetActive (true);
						TabContents[0].SetActive (true);
						StartCoroutine(GetStoreKindInfo(0));
						_tabIndex = 0;
						break;
					case "Tab2":
						TabSelectImg[1].SetActive (true);
						TabContents[1].SetActive (true);
						StartCoroutine(GetStoreKindInfo(1));
						_tabIndex = 1;
						break;
					case "Tab3":
						TabSelectImg[2].SetActive (true);
						TabContents[2].SetActive (true);
						StartCoroutine(GetStoreKindInfo(2));
						_tabIndex = 2;
						break;
					case "Tab4":
						TabSelectImg[3].SetActive (true);
						TabContents[3].SetActive (true);
						StartCoroutine(GetStoreKindInfo(3));
						_tabIndex = 3;
						break;
					case "Tab5":
						TabSelectImg[4].SetActive (true);
						TabContents[4].SetActive (true);
						StartCoroutine(GetStoreKindInfo(4));
						_tabIndex = 4;
						break;
					case "Tab6":
						TabSelectImg[5].SetActive (true);
						TabContents[5].SetActive (true);
						StartCoroutine(GetStoreKindInfo(5));
						_tabIndex = 5;
						break;
					case "Tab7":
						TabSelectImg[6].SetActive (true);
						TabContents[6].SetActive (true);
						StartCoroutine(GetStoreKindInfo(6));
						_tabIndex = 6;
						break;
					case "Tab8":
						TabSelectImg[7].SetActive (true);
						TabContents[7].SetActive (true);
						StartCoroutine(GetStoreKindInfo(7));
						_tabIndex = 7;
						break;
					case "Tab9":
						TabSelectImg[8].SetActive (true);
						TabContents[8].SetActive (true);
						StartCoroutine(GetStoreKindInfo(8));
						_tabIndex = 8;
						break;
					}
					_beforeTabName = TabName.name;
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys the active objects tagged StoreUnit, in practice the units under the tab just
	/// shown. FindGameObjectsWithTag does not return inactive objects.
	/// </summary>
	void ItemDataDelete () {
		GameObject[] _deleteUnit = GameObject.FindGameObjectsWithTag ("StoreUnit");
		
		for (int i = 0; i < _deleteUnit.Length; i++) {
			if (_deleteUnit.Length > 0) {
				DestroyObject (_deleteUnit[i]);
			}
		}
	}
	
	/// <summary>
	/// Clears the old units and asks the server for the items of store kind _kind + 1, so tab index
	/// 2 posts store_kind 3. It instantiates units per row under that tab's grid, then lets the
	/// UIGrid lay them out. The loading panel is hidden on every outcome, including an empty list.
	/// </summary>
	IEnumerator GetStoreKindInfo (ObscuredInt _kind){
		LoadingPanel.SetActive (true);
		ItemDataDelete ();
		StoreItemScrollView.GetComponent<UIScrollView> ().ResetPosition ();
		
		WWWForm _form = new WWWForm();
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("store_kind", ((int)_kind + 1).ToString());
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StoreKindContentsInfo_S.asp", _form);
		yield return _www;
		
		if (_www.error == null) {
			JsonData _Json = JsonMapper.ToObject (_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			
			if (_count > 0) {
				for (int _i = 0; _i < _count; _i++) {
					JsonData _User = _UserInfo[_i];
					ObscuredString _storeKind = ((int)_kind + 1).ToString ();
					ObscuredString _storeName =  _User["item_name"].ToString ();
					ObscuredString _storeImgName =  _User["item_imgname"].ToString ();
					ObscuredInt _storeCnt = Convert.ToInt32 (_User["item_cnt"].ToString());
					ObscuredString _priceKind = _User["item_price_kind"].ToString ();
					// Price kind codes 1 to 5 pick the currency icon; any other code keeps the
					// gold icon set here.
					ObscuredString _storePriceImg = "Store_Gold";
					switch ((string)_priceKind) {
					case "1":
						_storePriceImg = "Store_Gold";
						break;
					case "2":
						_storePriceImg = "Store_Onics";
						break;
					case "3":
						_storePriceImg = "Store_FPoint";
						break;
					case "4":
						_storePriceImg = "Store_Material";
						break;
					case "5":
						_storePriceImg = "Store_Cash";
						break;
					}
					ObscuredInt _storeKindID = Convert.ToInt32 (_User["item_id"].ToString());
					ObscuredInt _storePrice = Convert.ToInt32 (_User["item_price"].ToString());
					ObscuredInt _storeLevel = Convert.ToInt32 (_User["item_level"].ToString());
					ObscuredString _weaponName = _User["weapon_name"].ToString();
					
					// Tabs 0 to 2 get two units per row from the same prefab. The first uses the
					// row's own price kind; the second is forced to price kind 4 with the extra
					// flag set, so each item there appears twice. Both units of a row get the same
					// name, e.g. Store000 for row 0.
					if ((int)_kind < 3) {
						GameObject makeUnit = Instantiate (StoreUnit[0], TabContents[(int)_kind].transform.position, Quaternion.identity) as GameObject;
						makeUnit.gameObject.name = string.Format ("Store{0:000}", _i);
						makeUnit.transform.parent = TabContents[(int)_kind].transform;
						
						makeUnit.transform.localScale = Vector3.one;
						makeUnit.transform.localPosition = Vector3.zero;
						
						NewStoreUnit NewStoreUnit = makeUnit.GetComponent<NewStoreUnit> ();
						NewStoreUnit.ItemSetting (_storeKind, _storeKindID, _storeName, _storeImgName, _storeCnt, _storePriceImg, _storePrice, _priceKind, _storeLevel, false, string.Empty);
						
						GameObject makeUnit2 = Instantiate (StoreUnit[0], TabContents[(int)_kind].transform.position, Quaternion.identity) as GameObject;
						makeUnit2.gameObject.name = string.Format ("Store{0:000}", _i);
						makeUnit2.transform.parent = TabContents[(int)_kind].transform;
						
						makeUnit2.transform.localScale = Vector3.one;
						makeUnit2.transform.localPosition = Vector3.zero;
						
						NewStoreUnit NewStoreUnit2 = makeUnit2.GetComponent<NewStoreUnit> ();
						NewStoreUnit2.ItemSetting (_storeKind, _storeKindID, _storeName, _storeImgName, _storeCnt, _storePriceImg, _storePrice, "4", _storeLevel, true, string.Empty);
					} else if ((int)_kind == 4) {
						//더이상 쓰지 않는 보조무기 3종류를 제외하고 재료교환으로
						if (_storeImgName == "M_073" || _storeImgName == "M_074" || _storeImgName == "M_075") {
							// Prefab 2 serves the three image names tested above, and every other
							// tab 4 row uses prefab 1 in the else branch. Both pass weapon_name,
							// which the other tabs leave empty.
							GameObject makeUnit = Instantiate (StoreUnit[2], TabContents[(int)_kind].transform.position, Quaternion.identity) as GameObject;
							makeUnit.gameObject.name = string.Format ("Store{0:000}", _i);
							makeUnit.transform.parent = TabContents[(int)_kind].transform;
							
							makeUnit.transform.localScale = Vector3.one;
							makeUnit.transform.localPosition = Vector3.zero;
							
							NewStoreUnit NewStoreUnit = makeUnit.GetComponent<NewStoreUnit> ();
							NewStoreUnit.ItemSetting (_storeKind, _storeKindID, _storeName, _storeImgName, _storeCnt, _storePriceImg, _storePrice, _priceKind, _storeLevel, false, _weaponName);
						} else {
							GameObject makeUnit = Instantiate (StoreUnit[1], TabContents[(int)_kind].transform.position, Quaternion.identity) as GameObject;
							makeUnit.gameObject.name = string.Format ("Store{0:000}", _i);
							makeUnit.transform.parent = TabContents[(int)_kind].transform;
							
							makeUnit.transform.localScale = Vector3.one;
							makeUnit.transform.localPosition = Vector3.zero;
							
							NewStoreUnit NewStoreUnit = makeUnit.GetComponent<NewStoreUnit> ();
							NewStoreUnit.ItemSetting (_storeKind, _storeKindID, _storeName, _storeImgName, _storeCnt, _storePriceImg, _storePrice, _priceKind, _storeLevel, false, _weaponName);
						}
					} else if ((int)_kind == 3 || (int)_kind > 4) {
						// Tab 3 and tabs above 4 use the basic prefab with the row's own price
						// kind.
						GameObject makeUnit = Instantiate (StoreUnit[0], TabContents[(int)_kind].transform.position, Quaternion.identity) as GameObject;
						makeUnit.gameObject.name = string.Format ("Store{0:000}", _i);
						makeUnit.transform.parent = TabContents[(int)_kind].transform;
						makeUnit.transform.localScale = Vector3.one;
						makeUnit.transform.localPosition = Vector3.zero;
						NewStoreUnit NewStoreUnit = makeUnit.GetComponent<NewStoreUnit> ();
						NewStoreUnit.ItemSetting (_storeKind, _storeKindID, _storeName, _storeImgName, _storeCnt, _storePriceImg, _storePrice, _priceKind, _storeLevel, false, string.Empty);
					}
				}
				// Reposition runs after all instantiation so the grid lays out the units once, in
				// creation order.
				TabContents[(int)_kind].GetComponent<UIGrid> ().Reposition ();
				LoadingPanel.SetActive (false);
			} else {
				//판매 상품 없는 경우
				LoadingPanel.SetActive (false);
			}
		} else {
			LoadingPanel.SetActive (false);
			Debug.Log ("오류 : " + _www.error);
			PeltaTixSound.instance.ESE_COMM_ALERT.Play ();
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
		}
	}
	
	//상품 구매 확인 팝업
	public void StoreItemSale (ObscuredString _kind,
	                           ObscuredInt _itemID,
	                           ObscuredInt _itemCnt,
	                           ObscuredInt _itemPrice,
	                           ObscuredString _priceKind,
	                           ObscuredString _itemName) {
		// Stores the chosen item in the shared _ps* fields, which SaleYes and every sale coroutine
		// read; a second selection before confirming replaces the first.
		_psKind = _kind;
		_psItemID = _itemID;
		_psItemCnt = _itemCnt;
		_psItemPrice = _itemPrice;
		_psPriceKind = _priceKind;
		_psItemName = _itemName;
		
		SaleMessageLB.text = "선택하신 상품을 구매하시겠습니까?";
		SaleMessagePanel.SetActive (true);
	}
	
	/// <summary>
	/// Confirm button: store kind 8 goes to the billing purchase in SaleOnics, every other kind to
	/// the server sale.
	/// </summary>
	public void SaleYes () {
		LoadingPanel.SetActive (true);
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		SaleMessagePanel.SetActive (false);
		if(_psKind == "8") {
			SaleOnics();
		} else {
			StartCoroutine (StoreItemSaleProcess ());
		}
	}
	
	public void SaleNo () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		SaleMessagePanel.SetActive (false);
	}

	IEnumerator StoreItemSaleProcess () {
		LoadingPanel.SetActive (true);
		
		// Store kinds 1 to 3 paid with price kind 4 (the forced second unit on the first three
		// tabs) are material exchanges. They go through the material check instead of the sale
		// call. _psKind must parse as an integer or Convert throws.
		if (Convert.ToInt32 ((string)_psKind) <= 3 && _psPriceKind == "4") {
			StartCoroutine (ResultMaterialSearch ());
		}else {
			WWWForm _form = new WWWForm ();
			_form.AddField ("id", GMNewHome._googleID);
			_form.AddField ("kind", _psKind);
			_form.AddField ("item_id", _psItemID);
			_form.AddField ("item_cnt", _psItemCnt);
			_form.AddField ("item_price", _psItemPrice);
			_form.AddField ("item_price_kind", _psPriceKind);
			
			WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_SelectProductSale_SUI.asp", _form);
			yield return _www;
			
			if (_www.error == null) {
				JsonData _Json = JsonMapper.ToObject (_www.text);
				JsonData _UserInfo = _Json["UserInfo"];
				JsonData _User = _UserInfo[0];
				ObscuredString _tempVal1 = _User["resultVal1"].ToString();
				ObscuredString _tempVal2 = _User["resultVal2"].ToString();
				ObscuredString _tempVal3 = _User["resultVal3"].ToString();
				
				// resultVal2 decides the outcome, and resultVal1 is the message shown in either
				// case; with any other resultVal2 value neither branch runs.
				if(_tempVal2 == "notok") {
					PeltaTixSound.instance.ESE_STORE_SALE_NO.Play ();
					MessageLB.text = (string)_tempVal1;
					MessageBoxPanel.SetActive (true);
					LoadingPanel.SetActive (false);
				} else if(_tempVal2 == "ok") {
					LoadingPanel.SetActive (false);
					StartCoroutine(MyInfo ());
					//페이지 변경이 없는 구매 상품에 대한 갱신 처리 추가
					if ((int)_tabIndex < 3) {
						// Tabs at index 3 and above keep their current list after a sale.
						StartCoroutine(GetStoreKindInfo(_tabIndex));
					}
					PeltaTixSound.instance.ESE_STORE_SALE_YES.Play ();
					MessageLB.text = (string)_tempVal1;
					MessageBoxPanel.SetActive (true);
				}
				
			} else {
				Debug.Log ("구매오류 : " + _www.error);
				MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
				MessageBoxPanel.SetActive (true);
				LoadingPanel.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Asks the server which materials the selected item needs and how many the user has, then
	/// lists them in the result panel. The exchange starts only when every material is covered. Row
	/// i fills label slot i, so the reply may not have more rows than MaterialNames or MaterialCnt
	/// hold.
	/// </summary>
	IEnumerator ResultMaterialSearch () {
		LoadingPanel.SetActive (true);
		
		WWWForm _form = new WWWForm ();
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("kind", _psKind);
		_form.AddField ("item_id", _psItemID);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ReturnMaterialLack_S.asp", _form);
		yield return _www;
		
		if(_www.error == null) {
			JsonData _Json = JsonMapper.ToObject (_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			ObscuredInt _count = _UserInfo.Count;
			
			ObscuredBool _isCanSale = true;
			
			if((int)_count > 0) {
				for (int _m = 0; _m < MaterialNames.Length; _m++) {
					MaterialNames[_m].gameObject.SetActive (false);
					MaterialCnt[_m].gameObject.SetActive (false);
				}
 				
				for(int _i = 0; _i < (int)_count; _i++) {
					JsonData _User = _UserInfo[_i];
					
					MaterialNames[_i].text = _User["material_name"].ToString ();
					
					// A short material is colored red with NGUI markup, so owning 2 of 5 gives ":
					// [FF0000]2[-] / 5". Any one short row blocks the exchange.
					if (Convert.ToInt32(_User["user_material_cnt"].ToString()) < Convert.ToInt32(_User["material_cnt"].ToString())) {
						MaterialCnt[_i].text = ": [FF0000]" + _User["user_material_cnt"].ToString () + "[-] / " + _User["material_cnt"].ToString ();
						_isCanSale = false;
					} else {
						MaterialCnt[_i].text = ": " + _User["user_material_cnt"].ToString () + " / " + _User["material_cnt"].ToString ();
					}
					
					MaterialNames[_i].gameObject.SetActive (true);
					MaterialCnt[_i].gameObject.SetActive (true);
				}
				
				if(!_isCanSale) {
					PeltaTixSound.instance.ESE_COMM_ALERT.Play();
					ResultMessagePanel.SetActive (true);
					LoadingPanel.SetActive (false);
				} else {
					LoadingPanel.SetActive (false);
					StartCoroutine (ChangeWeaponMaterial ());
				}
			} else {
				// An empty list stops here with a message and sends no exchange request.
				MessageLB.text = "교환 재료가 없습니다";
				MessageBoxPanel.SetActive (true);
				LoadingPanel.SetActive (false);
			}
		} else {
			Debug.Log ("무기 재료 정보 호출 오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
			LoadingPanel.SetActive (false);
		}
	}
	
	/// <summary>
	/// Sends the exchange for the stored item. Success is judged by the absence of a transport
	/// error and the reply body is not read; on success it refreshes the current tab and shows the
	/// result message.
	/// </summary>
	IEnumerator ChangeWeaponMaterial () {
		LoadingPanel.SetActive (true);
		
		WWWForm _form = new WWWForm ();
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("kind", _psKind);
		_form.AddField ("item_id", _psItemID);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ChangeWeaponMaterial_IU.asp", _form);
		yield return _www;
		
		if(_www.error == null) {
			LoadingPanel.SetActive (false);
			StartCoroutine (GetStoreKindInfo (_tabIndex));
			PeltaTixSound.instance.ESE_STORE_SALE_YES.Play ();
			MessageLB.text = "무기와 재료 교환이 정상적으로 처리되었습니다";
			MessageBoxPanel.SetActive (true);
		} else {
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
			LoadingPanel.SetActive (false);
		}
	}
	
	public void ResultMessageClose () {
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		ResultMessagePanel.SetActive (false);
	}
	
	//오닉스 구매 결제 팝업 OK Btn Process
	public void SaleOnics () {
		// Maps the stored item name to a billing product ID and starts that purchase; a name not
		// in the list starts no purchase.
		switch ((string)_psItemName) {
		case "오닉스 50":
			NewGameBillingManager.purchase ("onics30");
			break;
		case "오닉스 150+20":
			NewGameBillingManager.purchase ("onics55");
			break;
		case "오닉스 250+50":
			NewGameBillingManager.purchase ("onics115");
			break;
		case "오닉스 500+200":
			NewGameBillingManager.purchase ("onics360");
			break;
		case "오닉스 1,000+500":
			NewGameBillingManager.purchase ("onics600");
			break;
		case "오닉스 1,500+800":
			NewGameBillingManager.purchase ("onics1300");
			break;
		}
	}
	
	/// <summary>
	/// Runs the normal server sale with the _ps* fields as they stand. It does not set them, so
	/// they must still hold the item chosen in StoreItemSale.
	/// </summary>
	public void SaleOnicDBSave () {
		StartCoroutine (StoreItemSaleProcess ());
	}
	
	//팻 패키지 구매
	public void SalePetPackage (GameObject PetPackageBtn) {
		// Closes the offer panel and records which package was bought, for the reveal code. It
		// then logs the purchase with pay_yn n; PackageInAppPurchaseSave starts the billing
		// purchase only after that call succeeds.
		PetPackageSalePanelClose ();
		
		switch (PetPackageBtn.name) {
		case "PetSale01Btn":
			_petPackageKind = "001";
			StartCoroutine (PackageInAppPurchaseSave ("package001", "n")); //결제관련을 여기서 호출
			break;
		case "PetSale02Btn":
			_petPackageKind = "002";
			StartCoroutine (PackageInAppPurchaseSave ("package002", "n")); //결제관련을 여기서 호출
			break;
		}
	}
	
	//PetPackage001에 대한 오픈
	public void PetPackageOepn001 () {
		// Logs package 1 with pay_yn y, which grants the rolled pets and opens the reveal panel.
		// It does not set _petPackageKind, so the reveal clicks depend on the value SalePetPackage
		// left.
		PeltaTixSound.instance.ESE_COMM_OPEN.Play();
		StartCoroutine (PackageInAppPurchaseSave ("package001", "y"));
	}
	
	//PetPackage002에 대한 오픈
	public void PetPackageOepn002 () {
		// Same as the package 1 open, for package 2 and its 2-suffixed arrays.
		PeltaTixSound.instance.ESE_COMM_OPEN.Play();
		StartCoroutine (PackageInAppPurchaseSave ("package002", "y"));
	}
	
	//펫 패키지 결제 전/후 DB Save Process
	IEnumerator PackageInAppPurchaseSave (ObscuredString _packageName, ObscuredString _payYN) {
		// Posts the package and the pay flag. With n, a successful post starts the matching
		// billing purchase; with y, it grants the pets. Grants for all 11 slots start together and
		// are not awaited, so the reveal panel opens before they finish.
		LoadingPanel.SetActive (true);
		WWWForm _form = new WWWForm();
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("package_name", _packageName);
		_form.AddField ("pay_yn", _payYN);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPackagePay_IU.asp", _form);
		yield return _www;
		
		if (_www.error == null) {
			LoadingPanel.SetActive (false);
			
			if (_payYN == "n") {
				if (_packageName == "package001") {
					NewGameBillingManager.purchase ("package001");
				} else if (_packageName == "package002") {
					NewGameBillingManager.purchase ("package002");
				}
			} else if (_payYN == "y") {
				//펫 패키지를 구매한 사람에 대한 아이템 지급 관련 Process
				if (_packageName == "package001") {
					for (ObscuredInt _i = 0; _i < _petID.Length; _i++) {
						StartCoroutine (PackagePetDBSave (_petID[_i]));
					}
					// Back stays locked until the reveal finishes, and the counter restarts so
					// PetPackageEffect can tell when all 11 slots are open.
					_DontBack = true;
					_petOpenCheckNum = 0; // 초기화
					PetStorePanel.SetActive (true);
				} else if (_packageName == "package002") {
					for (ObscuredInt _i = 0; _i < _petID2.Length; _i++) {
						StartCoroutine (PackagePetDBSave (_petID2[_i]));
					}
					_DontBack = true;
					_petOpenCheckNum = 0; // 초기화
					PetStorePanel2.SetActive (true);
				}
			}
		} else {
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
			LoadingPanel.SetActive (false);
		}
	}
	
	//Pet Package 001
	IEnumerator PetPackage001Logic () {
		// Rolls package 1. Slot 0 draws 1 to 1000 and is S for 100 or less (10%), else A. Slots 1
		// to 10 are S up to 10 (1%), A up to 110 (10%), B up to 610 (50%) and C otherwise (39%).
		// Each slot waits for its server pick before the next roll, and package 2 is rolled only
		// after all 11 are done.
		LoadingPanel.SetActive (true);
		
		ObscuredInt[] _petProbNum = new ObscuredInt[11];
		
		_petProbNum[0] = UnityEngine.Random.Range (1, 1001);
		if((int)_petProbNum[0] <= 100) {
			_petLevel[0] = "S";
		}else {
			_petLevel[0] = "A";
		}
		
		yield return StartCoroutine (RandomPetPackageInfo (0, _petLevel[0], 1));
		
		for (ObscuredInt _i = 1; _i < _petID.Length; _i++) {
			_petProbNum[_i] = UnityEngine.Random.Range (1, 1001);
			
			if ((int)_petProbNum[_i] <= 10) {
				_petLevel[_i] = "S";
			}else if((int)_petProbNum[_i] <= 110) {
				_petLevel[_i] = "A";
			}else if((int)_petProbNum[_i] <= 610) {
				_petLevel[_i] = "B";
			}else {
				_petLevel[_i] = "C";
			}
			
			yield return StartCoroutine (RandomPetPackageInfo (_i, _petLevel[_i], 1));
		}
		
		LoadingPanel.SetActive (false);
		
		StartCoroutine (PetPackage002Logic ());
	}
	
	//Pet Package 002
	IEnumerator PetPackage002Logic () {
		// Package 2 slot 0 is always S. Slots 1 to 10 draw 1 to 500, so S covers 10 of 500 (2%), A
		// 100 (20%), B 300 (60%) and C 90 (18%). The loop bound uses _petID, which has the same
		// length as the package 2 arrays.
		LoadingPanel.SetActive (true);
		
		ObscuredInt[] _petProbNum2 = new ObscuredInt[11];
		
		_petProbNum2[0] = UnityEngine.Random.Range (1, 1001);
		_petLevel2[0] = "S"; 
		
		yield return StartCoroutine (RandomPetPackageInfo (0, _petLevel2[0], 2));
		
		for (ObscuredInt _i = 1; _i < _petID.Length; _i++) {
			_petProbNum2[_i] = UnityEngine.Random.Range (1, 501);
			
			if ((int)_petProbNum2[_i] <= 10) {
				_petLevel2[_i] = "S";
			}else if((int)_petProbNum2[_i] <= 110) {
				_petLevel2[_i] = "A";
			}else if((int)_petProbNum2[_i] <= 410) {
				_petLevel2[_i] = "B";
			}else {
				_petLevel2[_i] = "C";
			}
			
			yield return StartCoroutine (RandomPetPackageInfo (_i, _petLevel2[_i], 2));
		}
		
		LoadingPanel.SetActive (false);
	}
	
	//PetRandom 추출
	IEnumerator RandomPetPackageInfo (ObscuredInt _index, ObscuredString _tempPetLevel, ObscuredUInt _tempPackageNum) {
		// Fetches one random pet of the given grade and stores its ID and grade in slot _index of
		// package 1 or 2. It also stores the image name with _Img appended, so P01 becomes
		// P01_Img. An empty reply hides the offer panel, and the slot keeps its old values.
		WWWForm _form = new WWWForm ();
		_form.AddField ("pet_level", _tempPetLevel);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PackagePetRandom_S.asp", _form);
		yield return _www;
		
		if(_www.error == null) {
			JsonData _Json = JsonMapper.ToObject (_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			ObscuredInt _count = _UserInfo.Count;
			
			if (_count != 0) {
				JsonData _User = _UserInfo[0];
				ObscuredString pet_imgname = _User ["pet_imgname"].ToString ();
				ObscuredInt pet_id = Convert.ToInt32 (_User ["pet_id"].ToString ());
				
				if(_tempPackageNum == 1) {
					_petImgName[_index] = string.Format ("{0}_Img", pet_imgname);
					_petLevel[_index] = _tempPetLevel;
					_petID[_index] = pet_id;
				}else if(_tempPackageNum == 2) {
					_petImgName2[_index] = string.Format ("{0}_Img", pet_imgname);
					_petLevel2[_index] = _tempPetLevel;
					_petID2[_index] = pet_id;
				}
			} else {
				Debug.Log ("[GMNewStore] RandomPetPackageInfo() : 팻패키지 상품에 대한 팻 정보없음");
				PetPackageSalePanel.SetActive (false);
			}
		} else {
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
		}
	}
	
	//펫 패키지를 구매한 경우 유저에게 펫을 지급하기 위한 Process
	IEnumerator PackagePetDBSave (ObscuredInt _tempPetID) {
		// Grants one pet to the user; success needs no follow-up, and a transport error shows the
		// message box.
		WWWForm _form = new WWWForm ();
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("pet_id", _tempPetID);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PackagePetPersonProcess_UI.asp", _form);
		yield return _www;
		
		if(_www.error == null) {
		} else {
			Debug.Log ("오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxPanel.SetActive (true);
			LoadingPanel.SetActive (false);
		}
	}
	
	/// <summary>
	/// Reveals the single slot whose background was clicked. Names PetBG_00 to PetBG_10 map to
	/// slots 0 to 10 of the package in _petPackageKind; any other name or kind does nothing.
	/// </summary>
	public void Click_PetPackageOnePet (GameObject PetBG) {
		//001: Normal Package // 002 : Hot Package
		if (_petPackageKind == "001") {
			switch (PetBG.name) {
			case "PetBG_00":
				StartCoroutine (PetPackageEffect (0, _petImgName[0]));
				break;
			case "PetBG_01":
				StartCoroutine (PetPackageEffect (1, _petImgName[1]));
				break;
			case "PetBG_02":
				StartCoroutine (PetPackageEffect (2, _petImgName[2]));
				break;
			case "PetBG_03":
				StartCoroutine (PetPackageEffect (3, _petImgName[3]));
				break;
			case "PetBG_04":
				StartCoroutine (PetPackageEffect (4, _petImgName[4]));
				break;
			case "PetBG_05":
				StartCoroutine (PetPackageEffect (5, _petImgName[5]));
				break;
			case "PetBG_06":
				StartCoroutine (PetPackageEffect (6, _petImgName[6]));
				break;
			case "PetBG_07":
				StartCoroutine (PetPackageEffect (7, _petImgName[7]));
				break;
			case "PetBG_08":
				StartCoroutine (PetPackageEffect (8, _petImgName[8]));
				break;
			case "PetBG_09":
				StartCoroutine (PetPackageEffect (9, _petImgName[9]));
				break;
			case "PetBG_10":
				StartCoroutine (PetPackageEffect (10, _petImgName[10]));
				break;
			}
		} else if (_petPackageKind == "002") {
			switch (PetBG.name) {
			case "PetBG_00":
				StartCoroutine (PetPackageEffect (0, _petImgName2[0]));
				break;
			case "PetBG_01":
				StartCoroutine (PetPackageEffect (1, _petImgName2[1]));
				break;
			case "PetBG_02":
				StartCoroutine (PetPackageEffect (2, _petImgName2[2]));
				break;
			case "PetBG_03":
				StartCoroutine (PetPackageEffect (3, _petImgName2[3]));
				break;
			case "PetBG_04":
				StartCoroutine (PetPackageEffect (4, _petImgName2[4]));
				break;
			case "PetBG_05":
				StartCoroutine (PetPackageEffect (5, _petImgName2[5]));
				break;
			case "PetBG_06":
				StartCoroutine (PetPackageEffect (6, _petImgName2[6]));
				break;
			case "PetBG_07":
				StartCoroutine (PetPackageEffect (7, _petImgName2[7]));
				break;
			case "PetBG_08":
				StartCoroutine (PetPackageEffect (8, _petImgName2[8]));
				break;
			case "PetBG_09":
				StartCoroutine (PetPackageEffect (9, _petImgName2[9]));
				break;
			case "PetBG_10":
				StartCoroutine (PetPackageEffect (10, _petImgName2[10]));
				break;
			}
		}
	}
	
	//모두 오픈 이펙트 처리
	public void Click_PetPackageAllBtn () {
		// Reveals every slot of the current package, starting at slot 10 and going down to 0. The
		// flag makes PetPackageEffect fire the completion effect from the slot 0 run only.
		_isAllOpen = true;
		//001: Normal Package // 002 : Hot Package
		if (_petPackageKind == "001") {
			for (ObscuredInt _i = (ObscuredInt)(_petID.Length - 1); _i > -1; _i--) {
				StartCoroutine (PetPackageEffect (_i, _petImgName[_i]));
			}
		} else if (_petPackageKind == "002") {
			for (ObscuredInt _i = (ObscuredInt)(_petID2.Length - 1); _i > -1; _i--) {
				StartCoroutine (PetPackageEffect (_i, _petImgName2[_i]));
			}
		}
	}
	
	//펫 오픈 Effect Process
	IEnumerator PetPackageEffect (ObscuredInt _index, ObscuredString _tempPetImgName) {
		// Disables the slot's button first so it cannot start a second reveal. It then blanks the
		// slot, plays the opening effect (slot 0 uses its own effect selector), waits one second
		// and shows the pet image and grade. When the count of opened slots reaches 11, the
		// completion effect plays, the open button is swapped for the complete button and Escape
		// works again.
		if (_petPackageKind == "001") {
			PetImg[_index].gameObject.GetComponent<UIButton> ().enabled = false;
			PetImg[_index].spriteName = string.Empty;
			
			if (_index == 0) {
				_effManager.EffectSelect (3, PetPersonEffectPosition[_index]);
			} else {
				_effManager.EffectSelect (2, PetPersonEffectPosition[_index]);
			}
			yield return new WaitForSeconds (1.0f);
			
			PetImg[_index].spriteName = _tempPetImgName;
			PetLevelLB[_index].text = _petLevel[_index];
			_petOpenCheckNum++;
			
			//Effect Process
			if (_petOpenCheckNum >= 11) {
				//각각의 펫을 오픈한 경우에 대한 처리
				if (_isAllOpen == false) { 
					_effManager.EffectSelect (1, PetEffectPosition);
					PetBtn.SetActive (false);
					CompleteBtn.SetActive (true);
					_DontBack = false;
				}
				
				//모든펫을 오픈한경우에 대한 처리(마지막에만 Effect가 실행되도록 처리)
				else if (_isAllOpen == true && _index == 0) {
					_effManager.EffectSelect (1, PetEffectPosition);
					PetBtn.SetActive (false);
					CompleteBtn.SetActive (true);
					_DontBack = false;
				}
			}
		} else if (_petPackageKind == "002") {
			// Package 2 repeats the same steps on PetImg2, PetLevelLB2 and the second button pair.
			PetImg2[_index].gameObject.GetComponent<UIButton> ().enabled = false;
			PetImg2[_index].spriteName = string.Empty;
			
			if (_index == 0) {
				_effManager.EffectSelect (3, PetPersonEffectPosition[_index]);
			} else {
				_effManager.EffectSelect (2, PetPersonEffectPosition[_index]);
			}
			yield return new WaitForSeconds (1.0f);
			
			PetImg2[_index].spriteName = _tempPetImgName;
			PetLevelLB2[_index].text = _petLevel2[_index];
			_petOpenCheckNum++;
			
			//Effect Process
			if (_petOpenCheckNum >= 11) {
				//각각의 펫을 오픈한 경우에 대한 처리
				if (_isAllOpen == false) { 
					_effManager.EffectSelect (1, PetEffectPosition);
					PetBtn2.SetActive (false);
					CompleteBtn2.SetActive (true);
					_DontBack = false;
				}
				
				//모든펫을 오픈한경우에 대한 처리(마지막에만 Effect가 실행되도록 처리)
				else if (_isAllOpen == true && _index == 0) {
					_effManager.EffectSelect (1, PetEffectPosition);
					PetBtn2.SetActive (false);
					CompleteBtn2.SetActive (true);
					_DontBack = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears both packages and re-rolls them for the next offer.
	/// </summary>
	public void PetPackageClose () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		PetIDInit ();
		
		StartCoroutine (PetPackageReSetting ());
	}
	
	/// <summary>
	/// Waits only for package 1. Package 2 is rolled by a coroutine that package 1 starts, so the
	/// sale panel can reopen while package 2 is still rolling.
	/// </summary>
	IEnumerator PetPackageReSetting () {
		yield return StartCoroutine (PetPackage001Logic ());
		PetEffectPosition.SetActive (false);
		PetStorePanel.SetActive (false);
		PetStorePanel2.SetActive (false);
		PetPackageSalePanelOpen ();
	}
	//펫 패키지 보유 Panel Open/Close
	public void PetPackageSalePanelOpen () { PetPackageSalePanel.SetActive (true); }
	public void PetPackageSalePanelClose () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		PetPackageSalePanel.SetActive (false);
	}
	
	/// <summary>
	/// Only PlusBG_02 does anything, loading the friend scene; the other names are accepted and
	/// ignored.
	/// </summary>
	public void TopPlusBtnClick (GameObject PlusBtn) {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		switch (PlusBtn.name) {
		case "PlusBG_01":
			break;
		case "PlusBG_02":
			SceneManager.LoadSceneAsync ("50_NewFriend");
			break;
		case "PlusBG_03":
			break;
		case "PlusBG_04":
			break;
		}
	}

	/// <summary>
	/// Records the current scene name so the settings scene can return here.
	/// </summary>
	public void GotoSetting () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive (true);
		GMNewSetting._pssBeforeSceneName = SceneManager.GetActiveScene ().name;
		SceneManager.LoadSceneAsync ("80_NewSetting");
	}
	
	//GUI Button OnClick Event
	public void ClickBackBtn () {
		// Returns to the scene in the static _pssStoreBeforeScene, or to the home scene when none
		// was set. It then clears the value so a later store visit does not reuse it.
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive (true);
		
		if (_pssStoreBeforeScene.Equals(string.Empty)) {
			_pssStoreBeforeScene = "01_NewHomeScene";
		}
		
		SceneManager.LoadSceneAsync (_pssStoreBeforeScene);
		_pssStoreBeforeScene = string.Empty;
	}
	
	public void MessageBoxClose () {
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		MessageBoxPanel.SetActive (false);
	}
	
	/// <summary>
	/// Closing the duplicate-session box disconnects the Google Play connection and quits the
	/// application.
	/// </summary>
	public void ConnectionKillMessageClose () {
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		LoadingPanel.SetActive (true);
		ConnectionKillMessageBoxObj.SetActive (false);
		SA_Singleton<GooglePlayConnection>.Instance.Disconnect();
		Application.Quit ();
	}
}
