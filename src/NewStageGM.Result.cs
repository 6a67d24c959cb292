/*
 * Handles the end of a round for the stage manager. PlayerWin and PlayerGameOver start
 * ResultProcess, which posts the gold total to the server (except in UnLimit mode), zooms the
 * camera in and waits two seconds. It then branches on the mode name in
 * GMNewItemSelect._pssModeName to a reward coroutine or a local fail panel. The reward coroutines
 * post a form, read the first entry of the JSON "UserInfo" array, and show LoadingPanel while the
 * request is running. Pet reward grades come from one draw in 1–10000, compared against a
 * three-threshold table from the smallest threshold up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class NewStageGM : MonoBehaviour
{
	/* ====================
	*private 함수 시작
	======================= */

	private void GameOverWeaponHidden ()
	{
		// Both tags must be present before the pet weapon is hidden. FindGameObjectWithTag returns
		// a single active object, so only one weapon with each tag is turned off.
		if (GameObject.FindGameObjectWithTag("Pet") != null && GameObject.FindGameObjectWithTag("PetAttackWeapon") != null)
		{
			GameObject.FindGameObjectWithTag("PetAttackWeapon").gameObject.SetActive(false);
		}
		if (GMNewItemSelect._pssModeName == "battle" && GameObject.FindGameObjectWithTag("BattlePetAttackWeapon") != null)
		{
			GameObject.FindGameObjectWithTag("BattlePetAttackWeapon").gameObject.SetActive(false);
		}

		if (GMNewItemSelect._pssModeName == "battle")
		{
			// The child count is read once before the loop, and each child of WeaponLocation is
			// deactivated in battle mode only.
			for (ObscuredInt _i = WeaponLocation.childCount, _ii = 0; _ii < _i; _ii++)
			{
				if (WeaponLocation.GetChild(_ii) != null)
				{
					WeaponLocation.GetChild(_ii).gameObject.SetActive(false);
				}
			}
		}
	}

	/* ====================
	*private 함수 종료
	======================= */
	/* ====================
	*동작 함수 시작
	======================= */

	public void PlayerWin ()
	{
		// Unlike PlayerGameOver, the win path does not set _isPlayEnd or call DateToString14
		// before starting ResultProcess.
		StartCoroutine(ResultProcess(true));
	}

	public void PlayerGameOver ()
	{
		_isPlayEnd = true;

		// The "s" format is the sortable pattern yyyy-MM-ddTHH:mm:ss.
		DateToString14(DateTime.Now.ToString("s"), false);

		StartCoroutine(ResultProcess(false));
	}

	/* ====================
	*동작 함수 종료
	======================= */
	/* ====================
	*코루틴 시작
	======================= */

	private IEnumerator ResultProcess (bool _isSuccess)
	{
		if (_isSuccess)
		{
			if (GMNewItemSelect._pssModeName != "UnLimit")
			{
				// The gold save is started and not awaited, so it runs alongside the zoom and the
				// reward request that follows.
				StartCoroutine(MyGoldSave2());
			}

			StartCoroutine(CameraZoom("in", true));

			// The zoom-in takes 5 or 8 steps of 0.1 s, so it has finished before this two-second
			// wait ends.
			yield return new WaitForSeconds(2.0f);

			// A mode name that matches no case ends the coroutine with no result shown.
			switch (GMNewItemSelect._pssModeName)
			{
				case "story": StartCoroutine(StoryStageReward()); break;
				case "stage": StartCoroutine(StageReward()); break;
				case "daily": StartCoroutine(DayReward()); break;
				case "UnLimit": StartCoroutine(UnLimitResult()); break;
				// Battle mode stops three sound channels; the other winning modes stop only BGM,
				// inside their own coroutines.
				case "battle":
					PeltaTixSound.instance.JMDSM.Stop("BGM");
					PeltaTixSound.instance.JMDSM.Stop("MSE");
					PeltaTixSound.instance.JMDSM.Stop("CSE");
					PeltaTixSound.instance.ESE_COMM_MISSION_CLEAR.Play();
					StartCoroutine(BattleRewardAndResultOpen("y"));
					break;
			}
		}
		else
		{
			if (GMNewItemSelect._pssModeName != "UnLimit")
			{
				StartCoroutine(MyGoldSave2());
			}

			StartCoroutine(CameraZoom("in", true));

			yield return new WaitForSeconds(2.0f);

			switch (GMNewItemSelect._pssModeName)
			{
				// A failed story is handled locally with no server call. The panel text is built
				// from _StoryTitle.
				case "story":
					PeltaTixSound.instance.JMDSM.Stop("BGM");
					PeltaTixSound.instance.JMDSM.Stop("MSE");
					PeltaTixSound.instance.ESE_COMM_MISSION_FAIL.Play();
					Fail_StroryResultLB.text = _StoryTitle
					+ "\n\n"
					+ "스토리를 완료하지 못했습니다";
					StageResultPanel_Fail.SetActive(true);
					TimeManager(false);
					LoadingPanel.SetActive(false);
					break;
				case "stage":
					LoadingPanel.SetActive(false);
					// A failed stage hides the loading panel first and then leaves the rest of the
					// result to StageNoComplete.
					StartCoroutine(StageNoComplete());
					break;
				case "daily":
					PeltaTixSound.instance.JMDSM.Stop("BGM");
					PeltaTixSound.instance.JMDSM.Stop("MSE");
					PeltaTixSound.instance.ESE_COMM_MISSION_FAIL.Play();
					DayResultPanel_Fail.SetActive(true);
					TimeManager(false);
					LoadingPanel.SetActive(false);
					break;
				case "UnLimit":
					// UnLimit uses the same coroutine whether the round was won or lost.
					StartCoroutine(UnLimitResult());
					break;
				case "battle":
					PeltaTixSound.instance.JMDSM.Stop("BGM");
					PeltaTixSound.instance.JMDSM.Stop("MSE");
					PeltaTixSound.instance.JMDSM.Stop("CSE");
					PeltaTixSound.instance.ESE_COMM_MISSION_FAIL.Play();
					StartCoroutine(BattleRewardAndResultOpen("n"));
					break;
			}
		}
	}

	/// <summary>
	/// _isBattleWin is "y" or "n". It is sent to the server as is, and it also picks which half of
	/// the result panel is filled.
	/// </summary>
	private IEnumerator BattleRewardAndResultOpen (ObscuredString _isBattleWin)
	{
		LoadingPanel.SetActive(true);

		if (_isBattleWin == "y")
		{
			ObscuredInt[] _petLevelProb = new ObscuredInt[] { 0, 0, 0 };
			ObscuredInt _petProbNum = 0;

			_petLevelProb[0] = 5320;
			_petLevelProb[1] = 310;
			_petLevelProb[2] = 10;

			// Random.Range with int arguments excludes the maximum, so the draw is 1..10000.
			// Tracing the thresholds: 1–10 gives A (0.1%), 11–310 gives B (3%), 311–5320 gives C
			// (50.1%), and above that there is no pet. For example, a draw of 250 gives B.
			_petProbNum = UnityEngine.Random.Range(1, 10001);

			if (_petProbNum <= _petLevelProb[2])
				_rewardPetLevel = "A";
			else if (_petProbNum <= _petLevelProb[1]) 
				_rewardPetLevel = "B";
			else if (_petProbNum <= _petLevelProb[0]) 
				_rewardPetLevel = "C";
			else _rewardPetLevel = string.Empty;
		}
		else _rewardPetLevel = string.Empty;
			
		// The drawn grade is sent along with the result, and the response supplies the pet image
		// and name that are shown for that grade.
		WWWForm _form = new WWWForm();
		_form.AddField("is_battle_win", _isBattleWin);
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("battle_no", _battlePlayNo);
		_form.AddField("level_id", GMNewBattleRank._psiMyLevelID);
		_form.AddField("play_time", _playTime);
		_form.AddField("reward_pet_level", _rewardPetLevel);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserBattleReward_UIS.asp", _form);

		yield return _www;

		if (_www.error == null && _www.isDone)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);

			JsonData _UserInfo = _Json["UserInfo"];
			// Only the first element of UserInfo is read, and the code assumes that the array and
			// each key used below are present.
			JsonData _User = _UserInfo[0];

			if (_isBattleWin == "y")
			{
				BattleReward_BG_S.SetActive(true);
				BattleReward_BG_F.SetActive(false);

				BattleResultInfoLB.text = string.Format("{0}님께서는 {1}승 [ff0000]{2}패[-] 입니다",  _User["my_name"].ToString(), _User["my_win_cnt"].ToString(), _User["my_lose_cnt"].ToString());

				// An empty grade shows the "no pet" panel even on a win.
				if (_rewardPetLevel == string.Empty)
				{
					BattleReward_Pet_W.SetActive(false);
					BattleReward_Pet_F.SetActive(true);
				}
				else
				{
					BattleReward_Pet_W.SetActive(true);
					BattleReward_Pet_F.SetActive(false);

					BattleRewardPetLevelLB.text = _rewardPetLevel.ToString();
					BattleRewardPetImg.spriteName = string.Format("{0}_Img", _User["reward_pet_img"].ToString());
					BattleRewardPetNameLB.text = _User["reward_pet_name"].ToString();
				}

				// The "#,##0" format groups thousands and keeps a zero. For example, 12345 becomes
				// "12,345" and 0 becomes "0".
				BattleGoldTakeLB.text = string.Format("{0:#,##0}", Convert.ToInt32(_User["reward_gold"].ToString()));
				BattleExpTakeLB.text = string.Format("{0:#,##0}", Convert.ToInt32(_User["reward_exp"].ToString()));
				BattlePlayTimeLB.text = _playTime.ToString();
				// A stored rank of 0 is shown as blank rather than "0".
				BattlePlayerRankBeforeLB.text = GMNewBattleRank._psiMyBattleRank == 0 ? string.Empty : string.Format("{0:#,##0}", GMNewBattleRank._psiMyBattleRank);
				BattlePlayerRankAfterLB.text = string.Format("{0:#,##0}", Convert.ToInt32(_User["my_rank"].ToString()));

				BattleReward_PlayerImg_S.gameObject.SetActive(true);
				BattleReward_PlayerImg_F.gameObject.SetActive(false);

				// The "0#" format pads each number to two digits. For example, kind 3 with weapon
				// 12 gives "Player03_12", loaded from NewPlayer_Reward/Success/.
				ObscuredString _reward_PlayerName = string.Format("Player{0:0#}_{1:0#}",GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon);
				BattleReward_PlayerImg_S.sprite2D = Resources.Load("NewPlayer_Reward/Success/" + _reward_PlayerName, typeof(Sprite)) as Sprite;
				BattleReward_PlayerImg_S.GetComponent<UIWidget>().MakePixelPerfect();

				// This effect plays only on a battle win.
				_effManager.EffectSelect(11, PetEffectPosition);
			}
			else
			{
				BattleReward_BG_S.SetActive(false);
				BattleReward_BG_F.SetActive(true);

				BattleResultInfoLB.text = string.Format("{0}님께서는 {1}승 [ff0000]{2}패[-] 입니다", _User["my_name"].ToString(), _User["my_win_cnt"].ToString(), _User["my_lose_cnt"].ToString());

				BattleReward_Pet_W.SetActive(false);
				BattleReward_Pet_F.SetActive(true);

				// On a loss, gold and experience are shown as zeros without reading the reward
				// fields in the response.
				BattleGoldTakeLB.text = "0";
				BattleExpTakeLB.text = "0";
				BattlePlayTimeLB.text = _playTime.ToString();
				BattlePlayerRankBeforeLB.text = GMNewBattleRank._psiMyBattleRank == 0 ? string.Empty : string.Format("{0:#,##0}", GMNewBattleRank._psiMyBattleRank);
				BattlePlayerRankAfterLB.text = string.Format("{0:#,##0}", Convert.ToInt32(_User["my_rank"].ToString()));

				BattleReward_PlayerImg_S.gameObject.SetActive(false);
				BattleReward_PlayerImg_F.gameObject.SetActive(true);

				ObscuredString _reward_PlayerName = string.Format("Player{0:0#}_{1:0#}",GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon);
				BattleReward_PlayerImg_F.sprite2D = Resources.Load("NewPlayer_Reward/Fail/" + _reward_PlayerName, typeof(Sprite)) as Sprite;
				BattleReward_PlayerImg_F.GetComponent<UIWidget>().MakePixelPerfect();
			}

			BattleResultPanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
		else
		{
			// On a request failure, the result panel is never opened. Only the message panel is
			// shown.
			Debug.Log("[" + _thisTag + "] DB 연결 오류 : " + _www.error);
			MessagePanel.SetActive(true);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다"
			+ "\n"
			+ "다시 시도해 주세요";
			LoadingPanel.SetActive(false);
			TimeManager(false);
		}
	}

	/* ------------------
	* 캐릭터죽었을때 카메라연출
	* -----------------*/

	public void CameraZoomStart (string _cameraKind, bool _isPlayerDie)
	{
		StartCoroutine(CameraZoom(_cameraKind, _isPlayerDie));
	}

	/// <summary>
	/// "in" steps screenOGSize down to 4, starting from 11 on a level-4 stage in "stage" mode and
	/// from 8 otherwise, one size every 0.1 s. Any other kind besides "in" and "out" does nothing.
	/// </summary>
	private IEnumerator CameraZoom (string _cameraKind = "in", bool _isPlayerDie = false)
	{
		switch (_cameraKind)
		{
			case "in":
				{
					Camera.main.GetComponent<NewCameraFollow>().param.orthographicEnabled = true;

					if (_isPlayerDie)
					{
						// When the player has died, the camera follows the player. Otherwise it
						// follows the player's ground position with a vertical margin of 4.
						Camera.main.GetComponent<NewCameraFollow>().param.tragetType = NewCAMERATARGET.PLAYER;

						if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
						{
							// The sizes go 11, 10, ..., 4, which is eight steps or about 0.8 s.
							// The shorter loop below goes 8 to 4 in five steps.
							for (int _i = 11; _i > 3; _i--)
							{
								Camera.main.GetComponent<NewCameraFollow>().param.screenOGSize = _i;
								yield return new WaitForSeconds(0.1f);
							}
						}
						else
						{
							for (int _i = 8; _i > 3; _i--)
							{
								Camera.main.GetComponent<NewCameraFollow>().param.screenOGSize = _i;
								yield return new WaitForSeconds(0.1f);
							}
						}

						// Yielding 0 waits one extra frame after the zoom finishes.
						yield return 0;
					}
					else
					{
						Camera.main.GetComponent<NewCameraFollow>().param.tragetType = NewCAMERATARGET.PLAYER_GROUND;
						Camera.main.GetComponent<NewCameraFollow>().param.margin.y = 4.0f;

						if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
						{
							for (int _i = 11; _i > 3; _i--)
							{
								Camera.main.GetComponent<NewCameraFollow>().param.screenOGSize = _i;
								yield return new WaitForSeconds(0.1f);
							}
						}
						else
						{
							for (int _i = 8; _i > 3; _i--)
							{
								Camera.main.GetComponent<NewCameraFollow>().param.screenOGSize = _i;
								yield return new WaitForSeconds(0.1f);
							}
						}
					}

					break;
				}
			// "out" is the reverse of "in": it grows the size from 4 up to 11 for the boss case,
			// or up to 8 otherwise.
			case "out":
				{
					Camera.main.GetComponent<NewCameraFollow>().param.orthographicEnabled = true;


					if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
					{
						for (int _i = 4; _i < 12; _i++)
						{
							Camera.main.GetComponent<NewCameraFollow>().param.screenOGSize = _i;
							yield return new WaitForSeconds(0.1f);
						}
					}
					else
					{
						for (int _i = 4; _i < 9; _i++)
						{
							Camera.main.GetComponent<NewCameraFollow>().param.screenOGSize = _i;
							yield return new WaitForSeconds(0.1f);
						}
					}

					break;
				}
		}
	}

	/* ------------------
	* 보유골드 서버에 올리기
	* -----------------*/

	private IEnumerator MyGoldSave2 ()
	{
		// Posts _goldNum as plus_gold. The response is ignored, and a failure is only logged, so
		// the result flow carries on either way.
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("plus_gold", _goldNum);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_MyGoldSave2_U.asp", _form);

		yield return _www;

		if (_www.error == null && _www.isDone)
		{

		}
		else
		{
			Debug.Log("DB 연결 오류 : " + _www.error);
		}
	}

	/* ----------------------------------------------------------
	* | ||   <승리 시  동작 coroutine함수>
	* ----------------------------------------------------------*/

	//스토리스테이지
	private IEnumerator StoryStageReward ()
	{
		// The loading panel covers the story reward request until a response or an error arrives.
		LoadingPanel.SetActive(true);

		PeltaTixSound.instance.JMDSM.Stop("BGM");
		PeltaTixSound.instance.ESE_COMM_MISSION_CLEAR.Play();

		//서버로 스토리 게임플레이 동작 전송
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("char_id", GMNewHome._selectedPlayerKind);
		_form.AddField("story_id", GMStoryStageSelect._storyID);
		_form.AddField("start_time", _startTime);
		_form.AddField("end_time", _endTime);
		_form.AddField("play_time", _playTime);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StoryStageReward_UI.asp", _form);

		yield return _www;

		if (_www.error == null && _www.isDone)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);

			JsonData _UserInfo = _Json["UserInfo"];
			JsonData _User = _UserInfo[0];

			ObscuredString _resultVal = _User["resultVal"].ToString();

			// A resultVal of "y" picks the first background and anything else picks the second.
			// The success text is the same in both cases.
			if (_resultVal == "y")
			{
				StageResultBG.SetActive(true);
				StageResultBG2.SetActive(false);
			}
			else
			{
				StageResultBG.SetActive(false);
				StageResultBG2.SetActive(true);
			}

			Success_StoryResultLB.text = _StoryTitle
				+ "\n\n"
				+ "스토리를 완료했습니다"
				+ "\n"
				+ "스토리 메인 화면으로 이동합니다";
			StageResultPanel_Success.SetActive(true);
			LoadingPanel.SetActive(false);
		}
		else
		{
			Debug.Log("[" + _thisTag + "] DB 연결 오류 : " + _www.error);
			MessagePanel.SetActive(true);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다"
			+ "\n"
			+ "다시 시도해 주세요";
			LoadingPanel.SetActive(false);
		}
	}

	//스테이지 보상 받기
	private IEnumerator StageReward ()
	{
		LoadingPanel.SetActive(true);

		// The winning panel is filled from local state before the server call, so it is ready when
		// StageResultPanel2 is shown.
		Reward_BG_S.SetActive(true);
		Reward_BG_F.SetActive(false);
		Reward_Special_S.SetActive(true);
		Reward_Special_F.SetActive(false);

		Reward_PlayerImg_S.gameObject.SetActive(true);
		Reward_PlayerImg_F.gameObject.SetActive(false);

		// A stage kind that matches no case leaves GameInfoLB's old text in place, and the lines
		// below append to it.
		switch (GMNewStageMainMap._psiStageKind)
		{
			case GMNewStageMainMap.StageKind.CA: GameInfoLB.text = "아마존지역 "; break;
			case GMNewStageMainMap.StageKind.CM: GameInfoLB.text = "파와산지역 "; break;
			case GMNewStageMainMap.StageKind.CK: GameInfoLB.text = "아베니르지역 "; break;
		}

		// The difficulty word and its label colour come from stage level 1–4. Other levels append
		// nothing.
		switch (GMNewStageSelect._psiStageLevel)
		{
			case 1: GameInfoLB.text += "쉬움 "; GameInfoLB.color = Color.green; break;
			case 2: GameInfoLB.text += "보통 "; GameInfoLB.color = Color.yellow; break;
			case 3: GameInfoLB.text += "극악 "; GameInfoLB.color = Color.red; break;
			case 4: GameInfoLB.text += "보스 "; GameInfoLB.color = Color.cyan; break;
		}

		GameInfoLB.text += string.Format("{0}-{1}", GMNewStageSelect._psiStageID1, GMNewStageSelect._psiStageID2);

		// "#,###" prints nothing for 0, unlike the "#,##0" used in battle. For example, 1500
		// becomes "1,500" but 0 becomes "".
		GoldTakeLB.text = string.Format("{0:#,###}", _goldNum);
		ExpTakeLB.text = string.Format("{0:#,###}", _userTakeExp);
		PlayTimeLB.text = _playTime;

		// The in-game level, experience text and bar fill are copied so the reward panel matches
		// the current HUD.
		Reward_PlayerLvLB.text = PlayerLvLB.text;
		Reward_PlayerExpLB.text = PlayerExpLB.text;
		Reward_PlayerExpFG.GetComponent<UISprite>().fillAmount = PlayerExpFG.GetComponent<UISprite>().fillAmount;

		ObscuredString _reward_PlayerName = string.Format("Player{0:0#}_{1:0#}",GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon);
		Reward_PlayerImg_S.sprite2D = Resources.Load("NewPlayer_Reward/Success/" + _reward_PlayerName, typeof(Sprite)) as Sprite;
		Reward_PlayerImg_S.GetComponent<UIWidget>().MakePixelPerfect();

		PeltaTixSound.instance.JMDSM.Stop("BGM");
		PeltaTixSound.instance.ESE_COMM_MISSION_CLEAR.Play();
		//DB로 스테이지 클리어 전송
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("char_id", GMNewStageMainMap._psiStageKind);
		_form.AddField("stage_level", GMNewStageSelect._psiStageLevel);
		_form.AddField("stage_id1", GMNewStageSelect._psiStageID1);
		_form.AddField("stage_id2", GMNewStageSelect._psiStageID2);
		_form.AddField("start_time", _startTime);
		_form.AddField("end_time", _endTime);
		_form.AddField("play_time", _playTime);
		_form.AddField("reward_cnt3", _stageRewardCnt3);
		_form.AddField("reward_cnt4", _stageRewardCnt4);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StageReward_UI.asp", _form);

		yield return _www;

		if (_www.error == null && _www.isDone)
		{
			StageResultPanel2.SetActive(true);
			LoadingPanel.SetActive(false);

			RewardPetInfo();
		}
		else
		{
			Debug.Log("[" + _thisTag + "] DB 연결 오류 : " + _www.error);

			// A 500 response still shows the result and runs the pet draw. Any other error turns
			// off game repeat and shows the retry message.
			if (_www.error.ToString().Contains("500 Internal Server Error"))
			{
				StageResultPanel2.SetActive(true);

				RewardPetInfo();
			}
			else
			{
				GMNewItemSelect._isGameRepeatOn = false;
				MessagePanel.SetActive(true);
				MessageLB.text = "[00002] 통신이 원활하지 않습니다"
				+ "\n"
				+ "다시 시도해 주세요";
			}

			LoadingPanel.SetActive(false);
		}
	}

	/* ====================
	*펫 디비 데이터 가져오기
	======================= */

	private void RewardPetInfo ()
	{
		LoadingPanel.SetActive(false);

		// The thresholds are cumulative upper bounds checked smallest first: index 2 is the best
		// grade, then index 1, then index 0.
		ObscuredInt[] _petLevelProb = new ObscuredInt[] { 0, 0, 0 };
		ObscuredInt _petProbNum = 0;

		// A level outside 1–4, or a level-4 stage with ID1 outside 1–3, keeps all zeros. The
		// normal path then gives no pet, and the boss path always gives C.
		switch (GMNewStageSelect._psiStageLevel)
		{
			case 1:
				_petLevelProb[0] = 2051;
				_petLevelProb[1] = 51;
				_petLevelProb[2] = 1;
				break;
			case 2:
				_petLevelProb[0] = 2110;
				_petLevelProb[1] = 105;
				_petLevelProb[2] = 5;
				break;
			case 3:
				_petLevelProb[0] = 2320;
				_petLevelProb[1] = 310;
				_petLevelProb[2] = 10;
				break;
			case 4:
				switch (GMNewStageSelect._psiStageID1)
				{
					// Boss thresholds for ID1 1: 1–50 gives S, 51–1050 gives A, 1051–2550 gives B,
					// and the rest gives C.
					case 1: 
						_petLevelProb[0] = 2550;
						_petLevelProb[1] = 1050;
						_petLevelProb[2] = 50;
						break;
					case 2:
						_petLevelProb[0] = 10000;
						_petLevelProb[1] = 2100;
						_petLevelProb[2] = 100;
						break;
					// With index 0 set to 0, a draw of 1–200 gives S and 201–10000 gives A, so
					// this ID1 never reaches B or C.
					case 3:
						_petLevelProb[0] = 0;
						_petLevelProb[1] = 10000;
						_petLevelProb[2] = 200;
						break;
				}
				break;
		}

		_petProbNum = UnityEngine.Random.Range(1, 10001);

		// The first play always gives a B pet and clears the flag, so the draw is ignored once.
		if (GMNewGameGuide._psbPlayFirst)
		{
			StartCoroutine(GetRewardRamdonPetInfo("B"));
			GMNewGameGuide._psbPlayFirst = false;
		}
		else if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
		{
			if (_petProbNum <= _petLevelProb[2])
				StartCoroutine(GetRewardRamdonPetInfo("S"));
			else if (_petProbNum <= _petLevelProb[1])
				StartCoroutine(GetRewardRamdonPetInfo("A"));
			else if (_petProbNum <= _petLevelProb[0])
				StartCoroutine(GetRewardRamdonPetInfo("B"));
			else StartCoroutine(GetRewardRamdonPetInfo("C"));
		}
		else
		{
			// On levels 1–3, grades run from A to C. For example, on level 1 a draw of 1 gives A,
			// 2–51 gives B, 52–2051 gives C, and about 79.5% of draws give no pet.
			if (_petProbNum <= _petLevelProb[2])
				StartCoroutine(GetRewardRamdonPetInfo("A"));
			else if (_petProbNum <= _petLevelProb[1])
				StartCoroutine(GetRewardRamdonPetInfo("B"));
			else if (_petProbNum <= _petLevelProb[0])
				StartCoroutine(GetRewardRamdonPetInfo("C"));
			else
			{
				// Game repeat is restarted here only when no pet was drawn.
				LoadingPanel.SetActive(false);

				if (GMNewItemSelect._isGameRepeatOn)
					StartCoroutine(GameRepeatStart());
			}
		}
	}

	/* ====================
	*코루틴 종료
	======================= */
}
