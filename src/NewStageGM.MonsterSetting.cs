/*
 * Spawns and configures enemies for each adventure mode. Each mode posts its own identifiers to a
 * server script, reads the returned UserInfo array of monster stats and places one enemy per
 * record. The story, stage and daily coroutines instantiate prefabs from Resources/NewEnemy under
 * EnemyObjs[_index] and pause the repeating CheckEnemy poll during the request. The challenge
 * coroutine reuses pooled UnLimit_Monster objects for regular monsters and pauses
 * UnLimitCheckEnemy instead. Start launches LoginCheck, which checks the session before showing
 * the story opening, and tunes the follow camera; BattleMonsterSetting builds the battle player
 * and optional pet. The shared fields makeEnemy, newEnemyMain and newEnemyController end each loop
 * pointing at the last enemy configured.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using LitJson;

public partial class NewStageGM : MonoBehaviour {
	#region 스토리 모험 몬스터 셋팅
	/// <summary>
	/// Story mode posts the selected character, the story id and the 1-based area number, so _index
	/// 0 asks for area 1, then spawns every returned monster. Prefabs keep unit scale here, unlike
	/// the stage and daily modes, which read monster_size.
	/// </summary>
	IEnumerator MonsterSetting(int _index)
	{
		// The enemy poll stops for the duration of the request. It restarts at the end on each
		// path that finishes normally: success, empty list or network error.
		CancelInvoke("CheckEnemy");
		WWWForm _form = new WWWForm(); // 1. WWWForm 오브젝트 생성
		_form.AddField("char_id", (int)GMNewHome._selectedPlayerKind);
		_form.AddField("story_id", (int)GMStoryStageSelect._storyID);
		_form.AddField("story_area_num", _index + 1);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StoryMonsterInfo_S.asp", _form);
		// Waits until the request completes; error is null only when the transfer succeeded.
		yield return _www;
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			// The response must hold a UserInfo array, where each element describes one monster to
			// spawn.
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			if (_count > 0) {
				for (int i = 0; i < _count; i++) {
					JsonData _User = _UserInfo[i];
					string _monsterName = _User["monster_name"].ToString();							
					// Numeric stats are converted through their text form. Text that is not an
					// integer makes Convert.ToInt32 throw, which ends the coroutine before the
					// poll is restarted.
					int _monsterHp = System.Convert.ToInt32(_User["monster_hp"].ToString());
					int _monsterGold = System.Convert.ToInt32(_User["monster_gold"].ToString());
					int _monsterExp = System.Convert.ToInt32(_User["monster_exp"].ToString());
					int _monsterSpeed = System.Convert.ToInt32(_User["monster_speed"].ToString());
					int _monsterDef = System.Convert.ToInt32(_User["monster_def"].ToString());
					int _monsterAtk1 = System.Convert.ToInt32(_User["monster_atk1"].ToString());
					int _monsterAtk2 = System.Convert.ToInt32(_User["monster_atk2"].ToString());
					int _monsterAtk3 = System.Convert.ToInt32(_User["monster_atk3"].ToString());
					// Random.Range with int arguments excludes the upper bound, so the default
					// slot is one of 0 through 8, indexing a nine-entry position array.
					int _monsterPositionNum = Random.Range(0, 9);
					
					// Any of the 27 listed boss names replaces the random slot with one of the two
					// outer slots, 0 or 8. All other monsters keep their random slot, so several
					// may draw the same one.
					if (_monsterName == "Enemy_Boss_01" || _monsterName == "Enemy_Boss_01_02" || _monsterName == "Enemy_Boss_01_03"
					    || _monsterName == "Enemy_Boss_02" || _monsterName == "Enemy_Boss_02_02" || _monsterName == "Enemy_Boss_02_03"
					    || _monsterName == "Enemy_Boss_03" || _monsterName == "Enemy_Boss_03_02" || _monsterName == "Enemy_Boss_03_03"
					    || _monsterName == "Enemy_Boss_10" || _monsterName == "Enemy_Boss_10_02" || _monsterName == "Enemy_Boss_10_03"
					    || _monsterName == "Enemy_Boss_11" || _monsterName == "Enemy_Boss_11_02" || _monsterName == "Enemy_Boss_11_03"
					    || _monsterName == "Enemy_Boss_12" || _monsterName == "Enemy_Boss_12_02" || _monsterName == "Enemy_Boss_12_03"
					    || _monsterName == "Enemy_Boss_20" || _monsterName == "Enemy_Boss_20_02" || _monsterName == "Enemy_Boss_20_03"
					    || _monsterName == "Enemy_Boss_23" || _monsterName == "Enemy_Boss_23_02" || _monsterName == "Enemy_Boss_23_03"
					    || _monsterName == "Enemy_Boss_24" || _monsterName == "Enemy_Boss_25" || _monsterName == "Enemy_Boss_26")
					{
						// Random.Range(0, 2) yields 0 or 1, giving each boss an even chance of the
						// first or last slot.
						switch (Random.Range(0, 2))
						{
							case 0:
								_monsterPositionNum = 0;
								break;
							case 1:
							_monsterPositionNum = 8;
								break;
						}
					}
					
					// The prefab path is built from the server's monster_name, so the server list
					// and the Resources/NewEnemy folder must agree. Renaming removes the "(Clone)"
					// suffix Unity adds, keeping the object name equal to the server value.
					GameObject makeEnemy = Instantiate(Resources.Load("NewEnemy/" + _monsterName, typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
					makeEnemy.gameObject.name = _monsterName;
					// Setting the parent keeps the world position, so scale and local position are
					// assigned afterwards to be relative to the area container.
					makeEnemy.transform.parent = EnemyObjs[_index].transform;
					makeEnemy.transform.localScale = Vector3.one;
					// Areas share position arrays in pairs: _index 0–1 use EnemyPosition01, 2–3
					// use EnemyPosition02 and 4–5 use EnemyPosition03. For example, _index 3 (area
					// 4) with slot 8 lands on EnemyPosition02[8]. Any other _index matches no
					// case, and the enemy stays at this object's world position.
					switch (_index)
					{
						case 0:
						case 1:
							makeEnemy.transform.localPosition = EnemyPosition01[_monsterPositionNum].localPosition;
							break;
						case 2:
						case 3:
							makeEnemy.transform.localPosition = EnemyPosition02[_monsterPositionNum].localPosition;
							break;
						case 4:
						case 5:
							makeEnemy.transform.localPosition = EnemyPosition03[_monsterPositionNum].localPosition;
							break;
					}
					
					// Attack, defense and experience go to NewEnemyMain; health, speed and gold go
					// to NewEnemyController. The prefab must carry both components.
					newEnemyMain = makeEnemy.GetComponent<NewEnemyMain>();
					newEnemyMain.enemyAttackNum = _monsterAtk1;
					newEnemyMain.enemyAttackNum2 = _monsterAtk2;
					newEnemyMain.enemyAttackNum3 = _monsterAtk3;
					newEnemyMain.enemyDefenseNum = _monsterDef;
					newEnemyMain.enemyExpNum = _monsterExp;

					newEnemyController = makeEnemy.GetComponent<NewEnemyController>();
					newEnemyController.initHpMax = _monsterHp;
					newEnemyController.initSpeed = _monsterSpeed;
					newEnemyController._enemyGoldNum = _monsterGold;
				}
			}
			else
			{
				// An empty UserInfo array spawns nothing and only shows a two-argument Android
				// toast.
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("스토리 몬스터 정보 없음", 2);
			}
			
		}
		else // 예외처리 
		{
			// On a network error the message is logged under _thisTag and the shared message panel
			// shows the retry text; no enemies are spawned.
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessagePanel.SetActive(true);
		}
		// Restarts the check immediately, then repeats it once per second.
		InvokeRepeating("CheckEnemy", 0f, 1f);
	}
	#endregion

	#region 일반 스테이지모험 몬스터 셋팅
	/// <summary>
	/// Stage mode posts the stage kind, the level, two stage ids and the 1-based area number.
	/// Unlike story mode, each monster's scale comes from monster_size.
	/// </summary>
	IEnumerator MonsterSetting2(int _index)
	{
		CancelInvoke("CheckEnemy");
		WWWForm _form = new WWWForm(); // 1. WWWForm 오브젝트 생성
		_form.AddField("char_id", (int)GMNewStageMainMap._psiStageKind);
		_form.AddField("stage_level", (int)GMNewStageSelect._psiStageLevel);
		_form.AddField("stage_id1", (int)GMNewStageSelect._psiStageID1);
		_form.AddField("stage_id2", (int)GMNewStageSelect._psiStageID2);
		_form.AddField("stage_area_num", _index + 1);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StageMonsterInfo_S.asp", _form);
		yield return _www;
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			if (_count > 0) {
				for (int i = 0; i < _count; i++) {
					JsonData _User = _UserInfo[i];
					string _monsterName = _User["monster_name"].ToString();							
					int _monsterHp = System.Convert.ToInt32(_User["monster_hp"].ToString());
					int _monsterGold = System.Convert.ToInt32(_User["monster_gold"].ToString());
					int _monsterExp = System.Convert.ToInt32(_User["monster_exp"].ToString());
					int _monsterSpeed = System.Convert.ToInt32(_User["monster_speed"].ToString());
					int _monsterDef = System.Convert.ToInt32(_User["monster_def"].ToString());
					int _monsterAtk1 = System.Convert.ToInt32(_User["monster_atk1"].ToString());
					int _monsterAtk2 = System.Convert.ToInt32(_User["monster_atk2"].ToString());
					int _monsterAtk3 = System.Convert.ToInt32(_User["monster_atk3"].ToString());
					string _monsterSize = _User["monster_size"].ToString();
					int _monsterPositionNum = Random.Range(0, 9);

					// Boss slots are pinned only below stage level 4. At level 4, bosses keep a
					// random slot like other monsters; Start also widens the camera for level 4 in
					// stage mode.
					if ((int)GMNewStageSelect._psiStageLevel < 4) {
						if (_monsterName == "Enemy_Boss_01" || _monsterName == "Enemy_Boss_01_02" || _monsterName == "Enemy_Boss_01_03"
						    || _monsterName == "Enemy_Boss_02" || _monsterName == "Enemy_Boss_02_02" || _monsterName == "Enemy_Boss_02_03"
						    || _monsterName == "Enemy_Boss_03" || _monsterName == "Enemy_Boss_03_02" || _monsterName == "Enemy_Boss_03_03"
						    || _monsterName == "Enemy_Boss_10" || _monsterName == "Enemy_Boss_10_02" || _monsterName == "Enemy_Boss_10_03"
						    || _monsterName == "Enemy_Boss_11" || _monsterName == "Enemy_Boss_11_02" || _monsterName == "Enemy_Boss_11_03"
						    || _monsterName == "Enemy_Boss_12" || _monsterName == "Enemy_Boss_12_02" || _monsterName == "Enemy_Boss_12_03"
						    || _monsterName == "Enemy_Boss_20" || _monsterName == "Enemy_Boss_20_02" || _monsterName == "Enemy_Boss_20_03"
						    || _monsterName == "Enemy_Boss_23" || _monsterName == "Enemy_Boss_23_02" || _monsterName == "Enemy_Boss_23_03"
						    || _monsterName == "Enemy_Boss_24" || _monsterName == "Enemy_Boss_25" || _monsterName == "Enemy_Boss_26")
						{
							switch (Random.Range(0, 2))
							{
								case 0:
									_monsterPositionNum = 0;
									break;
								case 1:
									_monsterPositionNum = 8;
									break;
							}
						}
					}
					
					// Unlike story mode, this writes to the shared makeEnemy field rather than a
					// local variable.
					makeEnemy = Instantiate(Resources.Load("NewEnemy/" + _monsterName, typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
					makeEnemy.gameObject.name = _monsterName;
					makeEnemy.transform.parent = EnemyObjs[_index].transform;
					// monster_size is parsed as a float and applied uniformly, so "1.5" gives a
					// scale of (1.5, 1.5, 1.5). basScaleX on the controller receives the same
					// value.
					makeEnemy.transform.localScale = new Vector3(System.Convert.ToSingle(_monsterSize), System.Convert.ToSingle(_monsterSize), System.Convert.ToSingle(_monsterSize));
					makeEnemy.GetComponent<NewEnemyController>().basScaleX = System.Convert.ToSingle(_monsterSize);
					// Uses the same area-pair mapping as story mode: 0–1, 2–3 and 4–5.
					switch (_index)
					{
						case 0:
						case 1:
							makeEnemy.transform.localPosition = EnemyPosition01[_monsterPositionNum].localPosition;
							break;
						case 2:
						case 3:
							makeEnemy.transform.localPosition = EnemyPosition02[_monsterPositionNum].localPosition;
							break;
						case 4:
						case 5:
							makeEnemy.transform.localPosition = EnemyPosition03[_monsterPositionNum].localPosition;
							break;
					}
					
					newEnemyMain = makeEnemy.GetComponent<NewEnemyMain>();
					newEnemyMain.enemyAttackNum = _monsterAtk1;
					newEnemyMain.enemyAttackNum2 = _monsterAtk2;
					newEnemyMain.enemyAttackNum3 = _monsterAtk3;
					newEnemyMain.enemyDefenseNum = _monsterDef;
					newEnemyMain.enemyExpNum = _monsterExp;
					
					newEnemyController = makeEnemy.GetComponent<NewEnemyController>();
					newEnemyController.initHpMax = _monsterHp;
					newEnemyController.initSpeed = _monsterSpeed;
					newEnemyController._enemyGoldNum = _monsterGold;
				}
			}
			else
			{
				// An empty list only raises the stage-mode toast; nothing is spawned.
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("스테이지 몬스터 정보 없음", 2);
			}
			
		}
		else // 예외처리 
		{
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessagePanel.SetActive(true);
		}
		// Resumes the enemy check every second, whatever the request's outcome.
		InvokeRepeating("CheckEnemy", 0f, 1f);
	}
	#endregion

	#region 일반 요일모험 몬스터 셋팅
	/// <summary>
	/// Daily mode posts the day id, the day level and the 1-based area number. Sizing follows
	/// monster_size as in stage mode, but bosses are pinned to slot 0 or 8 at every level.
	/// </summary>
	IEnumerator MonsterSetting3(int _index)
	{
		CancelInvoke("CheckEnemy");
		WWWForm _form = new WWWForm(); // 1. WWWForm 오브젝트 생성
		_form.AddField("day_id", (int)GMNewDailySelect._psiDayID);
		_form.AddField("day_level", (int)GMNewDailySelect._psiDayLevel);
		_form.AddField("stage_area_num", _index + 1);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_DayMonsterInfo_S.asp", _form);
		yield return _www;
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			if (_count > 0) {
				for (int i = 0; i < _count; i++) {
					JsonData _User = _UserInfo[i];
					string _monsterName = _User["monster_name"].ToString();							
					int _monsterHp = System.Convert.ToInt32(_User["monster_hp"].ToString());
					int _monsterGold = System.Convert.ToInt32(_User["monster_gold"].ToString());
					int _monsterExp = System.Convert.ToInt32(_User["monster_exp"].ToString());
					int _monsterSpeed = System.Convert.ToInt32(_User["monster_speed"].ToString());
					int _monsterDef = System.Convert.ToInt32(_User["monster_def"].ToString());
					int _monsterAtk1 = System.Convert.ToInt32(_User["monster_atk1"].ToString());
					int _monsterAtk2 = System.Convert.ToInt32(_User["monster_atk2"].ToString());
					int _monsterAtk3 = System.Convert.ToInt32(_User["monster_atk3"].ToString());
					string _monsterSize = _User["monster_size"].ToString();
					int _monsterPositionNum = Random.Range(0, 9);
					
					if (_monsterName == "Enemy_Boss_01" || _monsterName == "Enemy_Boss_01_02" || _monsterName == "Enemy_Boss_01_03"
					    || _monsterName == "Enemy_Boss_02" || _monsterName == "Enemy_Boss_02_02" || _monsterName == "Enemy_Boss_02_03"
					    || _monsterName == "Enemy_Boss_03" || _monsterName == "Enemy_Boss_03_02" || _monsterName == "Enemy_Boss_03_03"
					    || _monsterName == "Enemy_Boss_10" || _monsterName == "Enemy_Boss_10_02" || _monsterName == "Enemy_Boss_10_03"
					    || _monsterName == "Enemy_Boss_11" || _monsterName == "Enemy_Boss_11_02" || _monsterName == "Enemy_Boss_11_03"
					    || _monsterName == "Enemy_Boss_12" || _monsterName == "Enemy_Boss_12_02" || _monsterName == "Enemy_Boss_12_03"
					    || _monsterName == "Enemy_Boss_20" || _monsterName == "Enemy_Boss_20_02" || _monsterName == "Enemy_Boss_20_03"
					    || _monsterName == "Enemy_Boss_23" || _monsterName == "Enemy_Boss_23_02" || _monsterName == "Enemy_Boss_23_03"
					    || _monsterName == "Enemy_Boss_24" || _monsterName == "Enemy_Boss_25" || _monsterName == "Enemy_Boss_26")
					{
						switch (Random.Range(0, 2))
						{
							case 0:
								_monsterPositionNum = 0;
								break;
							case 1:
								_monsterPositionNum = 8;
								break;
						}
					}
					// Instantiation, naming and parenting match the stage-mode steps.
					makeEnemy = Instantiate(Resources.Load("NewEnemy/" + _monsterName, typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
					makeEnemy.gameObject.name = _monsterName;
					makeEnemy.transform.parent = EnemyObjs[_index].transform;
					makeEnemy.transform.localScale = new Vector3(System.Convert.ToSingle(_monsterSize), System.Convert.ToSingle(_monsterSize), System.Convert.ToSingle(_monsterSize));
					makeEnemy.GetComponent<NewEnemyController>().basScaleX = System.Convert.ToSingle(_monsterSize);
					switch (_index)
					{
						case 0:
						case 1:
							makeEnemy.transform.localPosition = EnemyPosition01[_monsterPositionNum].localPosition;
							break;
						case 2:
						case 3:
							makeEnemy.transform.localPosition = EnemyPosition02[_monsterPositionNum].localPosition;
							break;
						case 4:
						case 5:
							makeEnemy.transform.localPosition = EnemyPosition03[_monsterPositionNum].localPosition;
							break;
					}
					
					newEnemyMain = makeEnemy.GetComponent<NewEnemyMain>();
					newEnemyMain.enemyAttackNum = _monsterAtk1;
					newEnemyMain.enemyAttackNum2 = _monsterAtk2;
					newEnemyMain.enemyAttackNum3 = _monsterAtk3;
					newEnemyMain.enemyDefenseNum = _monsterDef;
					newEnemyMain.enemyExpNum = _monsterExp;
					
					newEnemyController = makeEnemy.GetComponent<NewEnemyController>();
					newEnemyController.initHpMax = _monsterHp;
					newEnemyController.initSpeed = _monsterSpeed;
					newEnemyController._enemyGoldNum = _monsterGold;
				}
			}
			else
			{
				// An empty list only raises the daily-mode toast.
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("요일모험 몬스터 정보 없음", 2);
			}
			
		}
		else // 예외처리 
		{
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessagePanel.SetActive(true);
		}
		// Resumes the enemy check every second.
		InvokeRepeating("CheckEnemy", 0f, 1f);
	}
	#endregion

	#region 도전 모험 몬스터 셋팅
	/// <summary>
	/// Challenge mode posts _unLimitLevelNum and the 1-based area number, pausing UnLimitCheckEnemy
	/// instead of CheckEnemy. Regular monsters reuse existing UnLimit_Monster objects; bosses are
	/// instantiated. Every placement uses EnemyPosition01, whatever _index is, and monster_score is
	/// stored in the gold field. No experience value is assigned in this mode.
	/// </summary>
	IEnumerator MonsterSetting4(int _index)
	{
		CancelInvoke("UnLimitCheckEnemy");
		WWWForm _form = new WWWForm(); // 1. WWWForm 오브젝트 생성
		_form.AddField("unlimit_level_id", _unLimitLevelNum);
		_form.AddField("area_num", _index + 1);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UnLimitLevelMonsterInfo_S.asp", _form);
		yield return _www;
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			int _count = _UserInfo.Count;
			if (_count > 0) {
				for (int i = 0; i < _count; i++) {
					JsonData _User = _UserInfo[i];
					string _monsterName = _User["monster_name"].ToString();							
					int _monsterHp = System.Convert.ToInt32(_User["monster_hp"].ToString());
					int _monsterSpeed = System.Convert.ToInt32(_User["monster_speed"].ToString());
					int _monsterScore = System.Convert.ToInt32(_User["monster_score"].ToString());
					int _monsterDef = System.Convert.ToInt32(_User["monster_def"].ToString());
					int _monsterAtk1 = System.Convert.ToInt32(_User["monster_atk1"].ToString());
					int _monsterAtk2 = System.Convert.ToInt32(_User["monster_atk2"].ToString());
					int _monsterAtk3 = System.Convert.ToInt32(_User["monster_atk3"].ToString());
					int _monsterPositionNum = Random.Range(0, 9);
					
					if (_monsterName == "Enemy_Boss_01" || _monsterName == "Enemy_Boss_01_02" || _monsterName == "Enemy_Boss_01_03"
					    || _monsterName == "Enemy_Boss_02" || _monsterName == "Enemy_Boss_02_02" || _monsterName == "Enemy_Boss_02_03"
					    || _monsterName == "Enemy_Boss_03" || _monsterName == "Enemy_Boss_03_02" || _monsterName == "Enemy_Boss_03_03"
					    || _monsterName == "Enemy_Boss_10" || _monsterName == "Enemy_Boss_10_02" || _monsterName == "Enemy_Boss_10_03"
					    || _monsterName == "Enemy_Boss_11" || _monsterName == "Enemy_Boss_11_02" || _monsterName == "Enemy_Boss_11_03"
					    || _monsterName == "Enemy_Boss_12" || _monsterName == "Enemy_Boss_12_02" || _monsterName == "Enemy_Boss_12_03"
					    || _monsterName == "Enemy_Boss_20" || _monsterName == "Enemy_Boss_20_02" || _monsterName == "Enemy_Boss_20_03"
					    || _monsterName == "Enemy_Boss_23" || _monsterName == "Enemy_Boss_23_02" || _monsterName == "Enemy_Boss_23_03"
					    || _monsterName == "Enemy_Boss_24" || _monsterName == "Enemy_Boss_25" || _monsterName == "Enemy_Boss_26")
					{
						// _isMonsterBossPool is a field, rewritten for every record and read just
						// below to choose between reuse and instantiation.
						_isMonsterBossPool = true;
						switch (Random.Range(0, 2))
						{
							case 0:
								_monsterPositionNum = 0;
								break;
							case 1:
								_monsterPositionNum = 8;
								break;
						}
					}
					else
					{
						_isMonsterBossPool = false;
					}
					
					// Regular monsters are activated from the pool and reset to unit scale with
					// basScaleX set to 1 before their stats are written.
					if (!_isMonsterBossPool)
					{
						// When the challenge DP flag is 1, records map to pool entries by
						// position: record i takes UnLimit_Monster[i] whatever its name, so the
						// pool needs at least as many entries as records. Otherwise the pool is
						// searched by name.
						if ((int)NewSaveData._psiChallengeDP == 1)
						{
							UnLimit_Monster[i].SetActive(true);
							UnLimit_Monster[i].transform.localScale = Vector3.one;
							UnLimit_Monster[i].GetComponent<NewEnemyController>().basScaleX = 1f;
							UnLimit_Monster[i].transform.localPosition = EnemyPosition01[_monsterPositionNum].localPosition;
							
							newEnemyMain = UnLimit_Monster[i].GetComponent<NewEnemyMain>();
							newEnemyMain.enemyAttackNum = _monsterAtk1;
							newEnemyMain.enemyAttackNum2 = _monsterAtk2;
							newEnemyMain.enemyAttackNum3 = _monsterAtk3;
							newEnemyMain.enemyDefenseNum = _monsterDef;
							
							newEnemyController = UnLimit_Monster[i].GetComponent<NewEnemyController>();
							newEnemyController.initHpMax = _monsterHp;
							newEnemyController.initSpeed = _monsterSpeed;
							newEnemyController._enemyGoldNum = _monsterScore;
							
							// AwakeStart runs on reused enemies only after the first completed
							// load. _isThisFirst is still true during the first load, so those
							// enemies are configured without it.
							if (!_isThisFirst)
							{
								newEnemyController.AwakeStart();
							}
						}
						else
						{
							// Takes the first pool object whose name equals monster_name and stops
							// searching. A name with no match spawns nothing. If two records share
							// a name, the same object is configured twice and the later record's
							// stats remain.
							for (int j = 0; j < UnLimit_Monster.Length; j++)
							{
								if (UnLimit_Monster[j].name == _monsterName)
								{
									UnLimit_Monster[j].SetActive(true);
									UnLimit_Monster[j].transform.localScale = Vector3.one;
									UnLimit_Monster[j].GetComponent<NewEnemyController>().basScaleX = 1f;
									UnLimit_Monster[j].transform.localPosition = EnemyPosition01[_monsterPositionNum].localPosition;
									
									newEnemyMain = UnLimit_Monster[j].GetComponent<NewEnemyMain>();
									newEnemyMain.enemyAttackNum = _monsterAtk1;
									newEnemyMain.enemyAttackNum2 = _monsterAtk2;
									newEnemyMain.enemyAttackNum3 = _monsterAtk3;
									newEnemyMain.enemyDefenseNum = _monsterDef;
									
									newEnemyController = UnLimit_Monster[j].GetComponent<NewEnemyController>();
									newEnemyController.initHpMax = _monsterHp;
									newEnemyController.initSpeed = _monsterSpeed;
									newEnemyController._enemyGoldNum = _monsterScore;
									
									if (!_isThisFirst)
									{
										newEnemyController.AwakeStart();
									}
									break;
								}
							}
						}
					}
					else
					{
						// Bosses are instantiated fresh each round, named after the record, placed
						// under EnemyObjs[_index] and given unit scale.
						makeEnemy = Instantiate(Resources.Load("NewEnemy/" + _monsterName, typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
						makeEnemy.gameObject.name = _monsterName;
						makeEnemy.transform.parent = EnemyObjs[_index].transform;
						makeEnemy.transform.localScale = new Vector3(1f, 1f, 1f);
						makeEnemy.GetComponent<NewEnemyController>().basScaleX = 1f;
						makeEnemy.transform.localPosition = EnemyPosition01[_monsterPositionNum].localPosition;
					
						newEnemyMain = makeEnemy.GetComponent<NewEnemyMain>();
						newEnemyMain.enemyAttackNum = _monsterAtk1;
						newEnemyMain.enemyAttackNum2 = _monsterAtk2;
						newEnemyMain.enemyAttackNum3 = _monsterAtk3;
						newEnemyMain.enemyDefenseNum = _monsterDef;
					
						newEnemyController = makeEnemy.GetComponent<NewEnemyController>();
						newEnemyController.initHpMax = _monsterHp;
						newEnemyController.initSpeed = _monsterSpeed;
						newEnemyController._enemyGoldNum = _monsterScore;
					}
				}
				// After the first non-empty response, _isThisFirst turns false and stays false,
				// which enables the AwakeStart calls on later rounds. An empty response or network
				// error leaves it unchanged.
				if (_isThisFirst)
				{
					_isThisFirst = !_isThisFirst;
				}
			}
			else
			{
				SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("도전모험 몬스터 정보 없음", 2);
			}
			
		}
		else // 예외처리 
		{
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessagePanel.SetActive(true);
		}
		// Resumes the challenge-mode check immediately, then once per second.
		InvokeRepeating("UnLimitCheckEnemy", 0f, 1f);
	}
	#endregion

	#region 배틀 몬스터 셋팅
	/// <summary>
	/// Builds the battle-mode player prefab named from the character and weapon ids padded to two
	/// digits. For example, ids 3 and 12 give "Player03_12" and the portrait sprite "Play_Char_03".
	/// </summary>
	IEnumerator BattleMonsterSetting()
	{
		BattlePlayerName = string.Format("Player{0:0#}_{1:0#}",GMNewBattleRank._psiBattleCharID, GMNewBattleRank._psiBattleWeaponID);
		BattlePlayerTemp = Instantiate(Resources.Load("NewPlayer_Battle/" + BattlePlayerName, typeof(GameObject))) as GameObject;
		BattlePlayerImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}",GMNewBattleRank._psiBattleCharID);
		
		BattlePlayerTemp.transform.parent = BattlePlayerObj;
		BattlePlayerTemp.transform.localPosition = new Vector3(0f, 0f, 0f);
		// A negative x scale mirrors the player horizontally at the container's origin.
		BattlePlayerTemp.transform.localScale = new Vector3(-1f, 1f, 1f);
		BattlePlayerCtrl = BattlePlayerTemp.GetComponent<NewPlayerBattleController>();
		
		// A pet id of 0 means no pet is created.
		if ((int)GMNewBattleRank._psiBattlePetID != 0) {
			BattlePetTemp = Instantiate(Resources.Load("NewPet_Battle/" + GMNewBattleRank._pssBattlePetName, typeof(GameObject))) as GameObject;
			BattlePetTemp.name = GMNewBattleRank._pssBattlePetName;
			BattlePetTemp.transform.parent = BattlePlayerObj;
			// Move kind "f" puts the pet at height 4.5 and "w" at -1. Any other value leaves
			// _battlePetPosY at whatever it held before.
			switch (GMNewBattleRank._pssBattlePetMoveKind) {
				case "f":
					_battlePetPosY = 4.5f;
					break;
	
				case "w":
					_battlePetPosY = -1f;
					break;
			}
			// With the player at x 0, the pet lands at x 3. It copies the player's x scale of -1,
			// so both face the same way.
			BattlePetTemp.transform.localPosition = new Vector3(BattlePlayerTemp.transform.localPosition.x + 3f, _battlePetPosY, 0f);
			BattlePetTemp.transform.localScale = new Vector3(BattlePlayerTemp.transform.localScale.x * 1f, 1f, 1f);
		}
		
		// BattlePetFuncInfo starts whether or not a pet was created; this coroutine then waits a
		// single frame.
		StartCoroutine(BattlePetFuncInfo());
		yield return 0;
	}
	#endregion

	/// <summary>
	/// Keeps the game updating when the application loses focus. LoginCheck runs asynchronously, so
	/// the camera setup below executes before the login reply arrives.
	/// </summary>
	void Start()
	{
		Application.runInBackground = true;
		StartCoroutine(LoginCheck());

		// Stage level 4 in "stage" mode gets screenOGSize 11, screenPSSize 57.5 and vertical
		// margin 6, instead of 8, 45 and 4. Both branches use the PLAYER_GROUND target.
		if ((int)GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage") {
			Camera.main.GetComponent<NewCameraFollow>().param.tragetType = NewCAMERATARGET.PLAYER_GROUND;
			Camera.main.GetComponent<NewCameraFollow>().param.screenOGSize = 11f;
			Camera.main.GetComponent<NewCameraFollow>().param.screenPSSize = 57.5f;
			Camera.main.GetComponent<NewCameraFollow>().param.margin.y = 6;
		}
		else {
			Camera.main.GetComponent<NewCameraFollow>().param.tragetType = NewCAMERATARGET.PLAYER_GROUND;
			Camera.main.GetComponent<NewCameraFollow>().param.screenOGSize = 8f;
			Camera.main.GetComponent<NewCameraFollow>().param.screenPSSize = 45f;
			Camera.main.GetComponent<NewCameraFollow>().param.margin.y = 4;
		}
	}

	#region 로그인 체크
	/// <summary>
	/// Posts the stored account id and phone id; the server answers with resultVal in its first
	/// UserInfo record. The loading panel covers the request and is hidden on both the success and
	/// the error path.
	/// </summary>
	IEnumerator LoginCheck()
	{
		LoadingPanel.SetActive(true);
		WWWForm _form = new WWWForm(); // 1. WWWForm 오브젝트 생성
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("phone_id", GMNewHome._phoneID);
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_PhoneIDCheck_S.asp", _form);
		yield return _www;
		if (_www.error == null)
		{
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			// Reads only the first record of the UserInfo array.
			JsonData _User = _UserInfo[0];
			int _resultVal = System.Convert.ToInt32(_User["resultVal"].ToString());
			// Any resultVal other than 1 shows the connection-stop panel with the [00001] message
			// and skips the story opening.
			if (_resultVal != 1) {
				ConnectKillMessageLB.text = "[00001] 동일 계정으로 접속된 사용자가 있습니다\n접속을 중단합니다";
				ConnectKillMessagePanel.SetActive(true);
			}
			else {
				#region 스토리 첫화면 체크 후 출력
				// On value 1, the opening story display is switched on with the storyTalk text.
				// DateToString14 then receives the current local time in the sortable "s" pattern
				// (year-month-day, T, hours:minutes:seconds) with the flag true.
				StoryDisplayOnOff(true, StoryFirstDisplay, StageTalkData.storyTalk, StoryFirstDisplayLB);
				#endregion
				DateToString14(System.DateTime.Now.ToString("s"), true);
			}
			LoadingPanel.SetActive(false);
		}
		else // 예외처리 
		{
			// The network failure is logged and the retry panel shown; the login result is not
			// checked on this path.
			Debug.Log(_thisTag + "] 오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessagePanel.SetActive(true);
			LoadingPanel.SetActive(false);
		}
	}
	#endregion
}
