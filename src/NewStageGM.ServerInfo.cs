/*
 * Loads stage, daily-reward and pet data from the game server in coroutines, each posting a
 * WWWForm and reading the first row of the "UserInfo" array in the JSON reply. The replies set
 * reward sprites, count labels and the pet function fields on this component. PetFuncInfo and
 * BattlePetFuncInfo store pet function ids and values and then start PlayerInfo or
 * BattlePlayerInfo. StageOneInfo reads pet_func_id, pet_func_id2, pet_func_id3 and their values to
 * raise the first two reward counts. LoadingPanel is shown while a request waits, and a network
 * error shows the same retry message in MessagePanel; only BattlePetFuncInfo retries first, using
 * the shared _dbConnectCnt that DBReConnecting raises.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public partial class NewStageGM : MonoBehaviour {
	
	/// <summary>
	/// Requests the selected stage's rewards, picks the sprite for each of four reward slots, adds
	/// any pet bonus to the first two counts and rolls random counts for slots three and four.
	/// </summary>
	IEnumerator StageOneInfo()
	{
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm ();
		
		// The form values come from static selection fields of other screens, so those screens
		// must set them before this coroutine starts.
		_form.AddField ("char_id", GMNewStageMainMap._psiStageKind);
		_form.AddField ("stage_level", GMNewStageSelect._psiStageLevel);
		_form.AddField ("stage_id1", GMNewStageSelect._psiStageID1);
		_form.AddField ("stage_id2", GMNewStageSelect._psiStageID2);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck +"games/WFAN/WFAN_StageOneInfo_S.asp", _form);
		yield return _www;

		// There are four reward slots for kind and image, but the server gives counts only for the
		// first two; counts for slots three and four are rolled from two probabilities further
		// down.
		string[] _stageRewardImg = new string[]{string.Empty,string.Empty,string.Empty, string.Empty};
		int[] _stageRewardKind = new int[]{0,0,0,0};
		int[] _stageRewardCnt = new int[]{0,0};
		decimal[] _stageRewardProb = new decimal[]{0,0};
		
		if (_www.error == null) {
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			// An empty UserInfo array only logs, so sprites and labels keep whatever they showed
			// before.
			if(_count != 0)
			{
				JsonData _User = _UserInfo[0];

				_StoryTitle = _User["stage_title"].ToString();
				
				for(int _i = 0; _i < _stageRewardKind.Length; _i++)
				{
					_stageRewardKind[_i] = System.Convert.ToInt32(_User["stage_reward_kind"+(_i+1)].ToString());
					_stageRewardImg[_i] = _User["stage_reward_img"+(_i+1)].ToString();
					
					if(_stageRewardKind[_i] <= 4)
					{
						StageRewardImg_S[_i].spriteName = _stageRewardImg[_i];
						StageRewardImg_S[_i].gameObject.SetActive(true);
						StageRewardImg_I[_i].gameObject.SetActive(false);
						StageRewardImg_M[_i].gameObject.SetActive(false);
					}
					else if(_stageRewardKind[_i] == 5)
					{
						StageRewardImg_I[_i].spriteName = _stageRewardImg[_i];
						StageRewardImg_S[_i].gameObject.SetActive(false);
						StageRewardImg_I[_i].gameObject.SetActive(true);
						StageRewardImg_M[_i].gameObject.SetActive(false);
						
						// At stage level 4 in "stage" mode, the M sprite of the following slot is
						// also hidden.
						if(GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
						{
							StageRewardImg_M[_i+1].gameObject.SetActive(false);
						}
					}
					else if(_stageRewardKind[_i] == 6)
					{
						if(GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
						{
							StageRewardImg_I[_i].spriteName = _stageRewardImg[_i];
							StageRewardImg_S[_i].gameObject.SetActive(false);
							StageRewardImg_I[_i].gameObject.SetActive(true);
							StageRewardImg_M[_i].gameObject.SetActive(false);
							StageRewardImg_M[_i+1].gameObject.SetActive(false);
						}
						else
						{
							// Outside that mode, kind 6 hides all three sprites and shows the
							// image in an M sprite. The three listed names go into the next slot's
							// M sprite and every other name into this slot's own.
							StageRewardImg_S[_i].gameObject.SetActive(false);
							StageRewardImg_I[_i].gameObject.SetActive(false);
							StageRewardImg_M[_i].gameObject.SetActive(false);
							StageRewardImg_M[_i+1].gameObject.SetActive(false);
							
							if(_stageRewardImg[_i] == "M_073" ||
								 _stageRewardImg[_i] == "M_074" ||
								 _stageRewardImg[_i] == "M_075")
							{
								StageRewardImg_M[_i+1].spriteName = _stageRewardImg[_i];
								StageRewardImg_M[_i+1].gameObject.SetActive(true);
							}
							else
							{
								StageRewardImg_M[_i].spriteName = _stageRewardImg[_i];
								StageRewardImg_M[_i].gameObject.SetActive(true);
							}
						}
					}
				}
				
				_stageRewardCnt[0] = System.Convert.ToInt32(_User["stage_reward_cnt1"].ToString());
				_stageRewardCnt[1] = System.Convert.ToInt32(_User["stage_reward_cnt2"].ToString());
				
				ObscuredInt _petAttrCnt; //펫 특성 보상 개수
				ObscuredInt[] _petAttrNum = new ObscuredInt[] {0,0,0}; //펫 특성 원본값
				// Holds the counts before any bonus, so each pet bonus is a percentage of the base
				// count rather than of a count that an earlier bonus already raised.
				ObscuredInt[] _stageRewardCntCopy = new ObscuredInt[] { 0, 0 };
				
				_petAttrCnt = 0;

				_stageRewardCntCopy[0] = _stageRewardCnt[0];
				_stageRewardCntCopy[1] = _stageRewardCnt[1];

				//펫 특성 1번 체크
				if(pet_func_id >= 25 && pet_func_id <= 28)
				{
					_petAttrCnt++;
					_petAttrNum[0] = 1;
				}
				
				//펫 특성 2번 체크
				if(pet_func_id2 >= 25 && pet_func_id2 <= 28)
				{
					_petAttrCnt++;
					_petAttrNum[1] = 1;
				}
				
				//펫 특성 3번 체크
				if(pet_func_id3 >= 25 && pet_func_id3 <= 28)
				{
					_petAttrCnt++;
					_petAttrNum[2] = 1;
				}

				// Each pet function id from 25 to 28 adds its value as a percent of the base
				// count, truncated by the int cast. Example: base 100, pet_func_value "20" and
				// pet_func_value2 "10" give 100 + 20 + 10 = 130, not 132.
				if(_petAttrCnt > 0)
				{
					if(_petAttrNum[0].Equals(1))
					{
						_stageRewardCnt[0] += (int)(((float)_stageRewardCntCopy[0] * (System.Convert.ToSingle(pet_func_value)/100)));

						_stageRewardCnt[1] += (int)(((float)_stageRewardCntCopy[1] * (System.Convert.ToSingle(pet_func_value)/100)));
					}

					if(_petAttrNum[1].Equals(1))
					{
						_stageRewardCnt[0] += (int)(((float)_stageRewardCntCopy[0] * (System.Convert.ToSingle(pet_func_value2)/100)));
						
						_stageRewardCnt[1] += (int)(((float)_stageRewardCntCopy[1] * (System.Convert.ToSingle(pet_func_value2)/100)));
					}

					if(_petAttrNum[2].Equals(1))
					{
						_stageRewardCnt[0] += (int)(((float)_stageRewardCntCopy[0] * (System.Convert.ToSingle(pet_func_value3)/100)));
						
						_stageRewardCnt[1] += (int)(((float)_stageRewardCntCopy[1] * (System.Convert.ToSingle(pet_func_value3)/100)));
					}
				}
				
				// Formats with thousands separators, so 12345 shows as "12,345".
				StageRewardCnt[0].text = string.Format("{0:#,##0}",_stageRewardCnt[0]);
				StageRewardCnt[1].text = string.Format("{0:#,##0}",_stageRewardCnt[1]);

				// The third and fourth probabilities drive the rolls for reward slots three and
				// four. Slots one and two have no probability read here.
				_stageRewardProb[0] = System.Convert.ToDecimal(_User["stage_reward_prob3"].ToString());
				_stageRewardProb[1] = System.Convert.ToDecimal(_User["stage_reward_prob4"].ToString());
				
				// Roll is 1 in N where N = (int)(1/prob); e.g. prob 0.25 gives Range(1,5), a
				// 1-in-4 chance. Random.Range with int arguments excludes the upper bound, hence
				// the +1. A prob of 0 never gives a bonus; a prob above 1 gives Range(1,1),
				// which always returns 1.
				if(_stageRewardProb[0] != 0 && Random.Range(1,(int)(1/_stageRewardProb[0])+1) == 1)
				{
					// Random.Range with int bounds excludes the upper one, so a won roll gives 1,
					// 2 or 3.
					_stageRewardCnt3 = Random.Range(1,4);
					StageRewardCnt[2].text = _stageRewardCnt3.ToString();
				}
				else
				{
					// A lost roll still writes 0 into the field and the label, so a value from an
					// earlier call cannot remain.
					_stageRewardCnt3 = 0;
					StageRewardCnt[2].text = _stageRewardCnt3.ToString();
				}
				
				if(_stageRewardProb[1] != 0 && Random.Range(1,(int)(1/_stageRewardProb[1])+1) == 1)
				{
					_stageRewardCnt4 = Random.Range(1,4);
					StageRewardCnt[3].text = _stageRewardCnt4.ToString();
				}
				else
				{
					_stageRewardCnt4 = 0;
					StageRewardCnt[3].text = _stageRewardCnt4.ToString();
				}
			}
			else 
			{

				Debug.Log (_thisTag + "] StageOneInfo() : 정보 없음");
			}
			
			LoadingPanel.SetActive(false);
		}
		else {
			LoadingPanel.SetActive(false);
			
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			
			MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
			MessagePanel.SetActive(true);
		}
	}
	
	/// <summary>
	/// Requests the reward for the selected day and level and shows one image and its count.
	/// </summary>
	IEnumerator DailyInfo()
	{
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm ();
		
		_form.AddField ("day_id", GMNewDailySelect._psiDayID);
		_form.AddField ("day_level", GMNewDailySelect._psiDayLevel);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck +"games/WFAN/WFAN_DayRewardInfo_S.asp", _form);
		yield return _www;
		
		string _dayRewardImg = string.Empty;
		int _dayRewardKind = 0;
		int _dayRewardCnt = 0;
		
		if (_www.error == null) {
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			if(_count != 0)
			{
				JsonData _User = _UserInfo[0];
				
				_dayRewardKind = System.Convert.ToInt32(_User["day_reward_kind"].ToString());
				_dayRewardCnt = System.Convert.ToInt32(_User["day_reward_cnt"].ToString());
				_dayRewardImg = _User["day_reward_img"].ToString();
				
				if(_dayRewardKind <= 4) 
				{
					DayResultsImg_S.spriteName = _dayRewardImg;
					DayResultsImg_S.gameObject.SetActive(true);
					DayResultsImg_I.gameObject.SetActive(false);
					DayResultsImg_M.gameObject.SetActive(false);
				}
				else if(_dayRewardKind == 5) 
				{
					DayResultsImg_I.spriteName = _dayRewardImg;
					DayResultsImg_S.gameObject.SetActive(false);
					DayResultsImg_I.gameObject.SetActive(true);
					DayResultsImg_M.gameObject.SetActive(false);
				}
				else if(_dayRewardKind == 6) 
				{
					DayResultsImg_M.spriteName = _dayRewardImg;
					DayResultsImg_S.gameObject.SetActive(false);
					DayResultsImg_I.gameObject.SetActive(false);
					DayResultsImg_M.gameObject.SetActive(true);
				}
				
				DayResultsLB.text = _dayRewardCnt.ToString();
			}
			else 
			{
				Debug.Log ("[" + _thisTag + "] DailyInfo() : 정보 없음");
			}
			
			LoadingPanel.SetActive(false);
		}
		else {
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			
			MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
			MessagePanel.SetActive(true);
			
			LoadingPanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Posts the user id to the action endpoint. On success the reply body is not read.
	/// </summary>
	IEnumerator UserActionProcess()
	{
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm ();
		
		_form.AddField ("id", GMNewHome._googleID);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck +"games/WFAN/WFAN_UserActionDown_U.asp", _form);
		yield return _www;
		
		// Success does nothing further; only an error changes the UI.
		if (_www.error == null) {
		}
		else {
			Debug.Log(_thisTag + "] 요류 : " + _www.error);
			
			MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
			MessagePanel.SetActive(true);
		}
		
		LoadingPanel.SetActive(false);
	}
	
	/// <summary>
	/// Like UserActionProcess, but also sends the given action value to a different endpoint.
	/// </summary>
	IEnumerator UserUnLimitActionProcess(int _unLimitAction)
	{
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm ();
		
		_form.AddField ("id", GMNewHome._googleID);
		_form.AddField ("action_value", _unLimitAction);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck +"games/WFAN/WFAN_UserUnLimitActionDown_U.asp", _form);
		yield return _www;
		
		if (_www.error == null) {
		}
		else {
			Debug.Log(_thisTag + "] 요류 : " + _www.error);
			
			MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
			MessagePanel.SetActive(true);
		}
		
		LoadingPanel.SetActive(false);
	}
	
	/// <summary>
	/// Loads up to three function ids and values for the current pet into the pet_func fields. It
	/// then starts PlayerInfo whether or not a row came back.
	/// </summary>
	IEnumerator PetFuncInfo()
	{
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		
		_form.AddField("pet_id", GMNewHome._pssPetID);
		
		WWW _www = new WWW (GMNewIntro.HTTP_IP_VerCheck +"games/WFAN/WFAN_OnePetFuncInfo_S.asp", _form);
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			if(_count != 0)
			{
				JsonData _User = _UserInfo[0];
				
				// The ids are parsed as integers, but the values are kept as strings; StageOneInfo
				// converts them to float when it uses them.
				pet_func_id = System.Convert.ToInt32(_User["func_id"].ToString());
				pet_func_id2 = System.Convert.ToInt32(_User["func_id2"].ToString());
				pet_func_id3 = System.Convert.ToInt32(_User["func_id3"].ToString());
				
				pet_func_value = _User["func_value"].ToString();
				pet_func_value2 = _User["func_value2"].ToString();
				pet_func_value3 = _User["func_value3"].ToString();
				
				StartCoroutine(PlayerInfo());
			}
			else 
			{
				// With no row, ids of 0 fall outside 25 to 28, so StageOneInfo adds no pet bonus.
				pet_func_id = 0;
				pet_func_id2 = 0;
				pet_func_id3 = 0;
				
				pet_func_value = string.Empty;
				pet_func_value2 = string.Empty;
				pet_func_value3 = string.Empty;
				
				StartCoroutine(PlayerInfo());
			}
			
			LoadingPanel.SetActive(false);
		}
		else {
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			
			MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
			MessagePanel.SetActive(true);
			
			LoadingPanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same request as PetFuncInfo for the battle pet, filling the battle_pet_func fields and then
	/// starting BattlePlayerInfo. Unlike the other requests, it retries after a network error.
	/// </summary>
	IEnumerator BattlePetFuncInfo()
	{
		LoadingPanel.SetActive(true);
		
		WWWForm _form = new WWWForm();
		
		_form.AddField("pet_id", GMNewBattleRank._psiBattlePetID);
		
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck +"games/WFAN/WFAN_OnePetFuncInfo_S.asp", _form);
		yield return _www;
		
		if(_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			if(_count != 0)
			{
				JsonData _User = _UserInfo[0];
				
				battle_pet_func_id = System.Convert.ToInt32(_User["func_id"].ToString());
				battle_pet_func_id2 = System.Convert.ToInt32(_User["func_id2"].ToString());
				battle_pet_func_id3 = System.Convert.ToInt32(_User["func_id3"].ToString());
				
				battle_pet_func_value = _User["func_value"].ToString();
				battle_pet_func_value2 = _User["func_value2"].ToString();
				battle_pet_func_value3 = _User["func_value3"].ToString();
				
				StartCoroutine(BattlePlayerInfo());
			}
			else 
			{
				battle_pet_func_id = 0;
				battle_pet_func_id2 = 0;
				battle_pet_func_id3 = 0;
				
				battle_pet_func_value = string.Empty;
				battle_pet_func_value2 =string.Empty;
				battle_pet_func_value3 = string.Empty;
				
				StartCoroutine(BattlePlayerInfo());
			}
			
			LoadingPanel.SetActive(false);
		}
		else {
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			
			// DBReConnecting raises _dbConnectCnt and waits half a second. Starting with the count
			// at 0, failures raise it to 1, 2 and 3 and each starts a new attempt. The fourth
			// failure reaches 4 and shows the message, which makes four attempts in all.
			// LoadingPanel stays visible across retries.
			yield return StartCoroutine(DBReConnecting());
			
			if(_dbConnectCnt < 4)
			{
				StartCoroutine(BattlePetFuncInfo());
			}
			else
			{
				MessageLB.text = "[00002] 통신이 원활하지 않습니다" + "\n" + "다시 시도해 주세요";
				MessagePanel.SetActive(true);
				
				LoadingPanel.SetActive(false);

				// Resets the shared count after giving up, so a later call gets the full number of
				// attempts again.
				_dbConnectCnt = 0;
			}
		}
	}
	
	/// <summary>
	/// Counts one reconnect attempt in _dbConnectCnt and then waits half a second. The caller
	/// compares that count against its limit after this coroutine ends.
	/// </summary>
	IEnumerator DBReConnecting() //DB 재접속
	{
		Debug.Log("_dbConnectCnt : " + _dbConnectCnt);
		
		_dbConnectCnt++;
		
		//0.5초 동안 대기
		yield return new WaitForSeconds(0.5f);
	}
}
