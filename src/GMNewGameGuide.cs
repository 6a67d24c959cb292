/*
 * Runs a paged new-player guide: Awake shows the first page, and Start fetches the player's stats
 * from the server and fills the top-bar labels behind a loading panel. Arrow buttons move between
 * pages according to the clicked button's index in its array. Going right from the last right
 * arrow starts the first stage instead of turning the page. Before loading the stage scene,
 * starting resets the stage and item-selection static state. Escape or the back button returns
 * home unless _psbPlayFirst is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class GMNewGameGuide : MonoBehaviour
{
	/// <summary>
	/// While true, ClickBackBtn does nothing, so Escape and the back button cannot leave the guide.
	/// </summary>
	public static ObscuredBool _psbPlayFirst = false;

	public GameObject[] BookImgs;

	public GameObject[] RightArrowBtns;
	public GameObject[] LeftArrowBtns;

	public GameObject LoadingPanel;

	public GameObject MessagePanel;
	public UILabel MessageLB;

	public GameObject TopBar;
	
	public UILabel LvNameLB;
	public UILabel ActionLB;
	public UILabel GoldLB;
	public UILabel FPointLB;
	public UILabel GamLB;
	
	public UILabel PlayerExpLB;
	public UISprite PlayerExpFG;

	/// <summary>
	/// Holds the sum of the server's action and action_plus values, for example 5 + 2 = 7.
	/// </summary>
	private ObscuredInt _actionCnt;

	protected ObscuredString _thisTag = "[GMNewGameGuide]";


	// Use this for initialization
	void Awake()
	{
		// Awake runs before Start, so page 0 and its top bar are set up before the stats request
		// begins.
		SelectBookImgDisplay(0);
	}

	// Use this for initialization
	void Start()
	{
		StartCoroutine(MyInfo());
	}

	IEnumerator MyInfo()
	{
		// The panel stays up while the request is pending and is hidden at the end. On an error or
		// an empty UserInfo array, the labels keep their previous text.
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserAllInfo_S.asp", _form);
		yield return _www;

		if( (_www.error == null) && (_www.isDone) )
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;

			if(_count > 0)
			{
				JsonData _User = _UserInfo[0];

				ObscuredString char_name = _User["name"].ToString();
				ObscuredInt weapon_id = System.Convert.ToInt32(_User["weapon_id"].ToString());
				ObscuredInt char_id = System.Convert.ToInt32(_User["char_id"].ToString());

				ObscuredInt char_gam = System.Convert.ToInt32(_User["gam"].ToString());
				ObscuredInt char_gold = System.Convert.ToInt32(_User["gold"].ToString());
				ObscuredInt char_action = System.Convert.ToInt32(_User["action"].ToString());
				ObscuredInt char_action_plus = System.Convert.ToInt32(_User["action_plus"].ToString());
				ObscuredInt char_fpoint = System.Convert.ToInt32(_User["fpoint"].ToString());
				ObscuredString char_level = _User["level_id"].ToString();

				ObscuredInt char_exp = System.Convert.ToInt32(_User["exp"].ToString());
				ObscuredInt char_nextexp = System.Convert.ToInt32(_User["next_exp"].ToString());

				_actionCnt = char_action + char_action_plus;

				// The "#,##0" format groups thousands, so 12345 is shown as "12,345".
				ActionLB.text = string.Format("{0:#,##0}", _actionCnt);
				FPointLB.text = string.Format("{0:#,##0}", char_fpoint);
				GoldLB.text = string.Format("{0:#,##0}", char_gold);
				GamLB.text = string.Format("{0:#,##0}", char_gam);	

				LvNameLB.text = "Lv " + char_level + ". " + char_name;

				// With exp 30 and next_exp 120, the ratio is 0.25, which becomes "25.00% (30 /
				// 120)". The "0.#0" format always prints two decimals.
				PlayerExpLB.text = string.Format("{0:0.#0}", ( ( ((float)char_exp / (float)char_nextexp) * 100f ))) + "% (" + char_exp + " / " + char_nextexp + ")";
				// The same ratio drives the bar's fill, so 0.25 fills a quarter of it.
				PlayerExpFG.GetComponent<UISprite>().fillAmount = (float)char_exp / (float)char_nextexp;
			}
		}

		LoadingPanel.SetActive(false);
	}

	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			ClickBackBtn();
		}
	}

	public void RightBtnClick(GameObject RightBtn)
	{
		ObscuredInt _tmpInt = 0;
		
		// If the clicked button is not in the array, _tmpInt stays 0 and page 1 is shown.
		for(int i = 0; i < RightArrowBtns.Length; i++)
		{
			if(RightArrowBtns[i] == RightBtn)
			{
				_tmpInt = i;
				PeltaTixSound.instance.ESE_STORY_PAGE.Play();
				break;
			}
		}

		// With five right arrows, clicking the one at index 4 starts the game, and clicking index
		// 2 shows page 3.
		if( (_tmpInt + 1) == RightArrowBtns.Length )
		{
			ClickGameStart();
		}
		else
		{
			SelectBookImgDisplay(_tmpInt + 1);
		}
	}

	public void LeftBtnClick(GameObject LeftBtn)
	{
		ObscuredInt _tmpInt = 0;
		
		for(int i = 0; i < LeftArrowBtns.Length; i++)
		{
			if(LeftArrowBtns[i] == LeftBtn)
			{
				_tmpInt = i;
				PeltaTixSound.instance.ESE_STORY_PAGE.Play ();
				break;
			}
		}
		
		// Left arrow i shows page i itself, while right arrow i shows page i + 1.
		SelectBookImgDisplay(_tmpInt);
	}

	private void SelectBookImgDisplay(int _index)
	{
		// Pages 4 through 8 hide the top bar, and every other index shows it.
		if(_index == 4 || _index == 5 || _index == 6 || _index == 7 || _index == 8)
		{
			TopBar.SetActive(false);
		}
		else
		{
			TopBar.SetActive(true);
		}

		// Only the page matching _index is active, so an out-of-range index hides every page.
		for (int i = 0; i < BookImgs.Length; i++)
		{
			if(i == _index)
			{
				BookImgs[i].SetActive(true);
			}
			else
			{
				BookImgs[i].SetActive(false);
			}
		}
	}


	public void ClickBackBtn()
	{
		if (_psbPlayFirst == false)
		{
			PeltaTixSound.instance.ESE_COMM_CLICK.Play();
			LoadingPanel.SetActive(true);
			SceneManager.LoadSceneAsync("01_NewHomeScene");
		}
	}

	public void ClickGameStart()
	{
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);
		// The guide always leads into stage level 1 with both stage IDs set to 1.
		GMNewStageSelect._psiStageLevel = 1;
		GMNewStageSelect._psiStageID1 = 1;
		GMNewStageSelect._psiStageID2 = 1;
		GMNewItemSelect._isClickAItem01 = false;
		GMNewItemSelect._isClickAItem02 = false;
		GMNewItemSelect._isClickAItem03 = false;
		// Of the four item flags, only the fourth is set to true.
		GMNewItemSelect._isClickAItem04 = true;
		// 아이템 선택 화면을 거치지 않으므로 선택한 아이템 없음
		GMNewItemSelect._newSelectedItemIDs = new ObscuredInt[4];
		GMNewItemSelect._newSelectedItemImgs = new ObscuredString[] { string.Empty, string.Empty, string.Empty, string.Empty };
		GMNewItemSelect._newSelectedItemNums = new ObscuredInt[4];
		GMNewItemSelect._pssModeName = "stage";
		GMNewItemSelect._isGameRepeatOn = false;
		
		// The stage kind follows the chosen player kind. Any other player kind leaves the previous
		// stage kind in place.
		switch(GMNewHome._selectedPlayerKind)
		{
		case GMNewHome.PlayerKind.CA:
			GMNewStageMainMap._psiStageKind = GMNewStageMainMap.StageKind.CA;
			break;
			
		case GMNewHome.PlayerKind.CM:
			GMNewStageMainMap._psiStageKind = GMNewStageMainMap.StageKind.CM;
			break;
		case GMNewHome.PlayerKind.CK:
			GMNewStageMainMap._psiStageKind = GMNewStageMainMap.StageKind.CK;
			break;
		}

		GMNewStageSelect._pssStageSceneName = "202_Stage";
		// The scene name is stored in the static field first, and the load then reads it back from
		// there.
		SceneManager.LoadSceneAsync(GMNewStageSelect._pssStageSceneName);
	}

	public void MessageBoxClose()
	{
		PeltaTixSound.instance.ESE_COMM_CLOSE.Play();
		MessagePanel.SetActive(false);
	}

}
