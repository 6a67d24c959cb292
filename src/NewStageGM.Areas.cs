/*
 * Runs the area progression and the HUD of a battle scene. CheckEnemy and UnLimitCheckEnemy are
 * run by name and stopped with CancelInvoke. Each advances enemyObjIndex once the active enemy
 * group has no child objects left, then starts the next group through the MonsterSetting coroutine
 * for the current mode. Area clears go through NoticeAreaClear, whose _checkNotice flag lets only
 * one notice run until a gate branch resets it. In UnLimit mode NoticeAreaClear starts
 * LevelDisplayAndStart, which raises the level and launches the next three-wave round. Boss-death
 * staging, experience gain with its server round trip, and the HP/EXP bars complete the flow.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System;
using LitJson;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine.UI;


public partial class NewStageGM : MonoBehaviour {
	
	/// <summary>
	/// Advances through the enemy groups in EnemyObjs, using enemyObjIndex as the state: 0 to 6
	/// normally, or 0, 2, 4, 6 on the boss stage (level 4 in "stage" mode). A group counts as
	/// cleared when its transform has no children. Index 6 falls to default, so once the stage
	/// ends, later calls do nothing.
	/// </summary>
	void CheckEnemy()
    {
        // Odd cases 1 and 3 each wait on a gate trigger before moving on. Case 0 in normal play
        // moves to 1 at once, with no notice and no gate.
        switch (enemyObjIndex)
        {
            case 0:
                if (this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount < 1)
                {
					// On the boss stage the odd groups are skipped, so clearing group 0 leads to
					// group 2 through gate 1.
					if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
					{
						StartCoroutine(NoticeAreaClear("보스 1 구역 완료"));
						// Until the player reaches gate 1 this branch is skipped and the case runs
						// again on the next call. NoticeAreaClear is restarted each time, but
						// _checkNotice makes it return without showing anything after the first
						// run.
						if (stageGateTrigger1) {
							// Clears the notice guard so the next area's clear message can show.
							// This runs in the same frame, after NoticeAreaClear has already set
							// the guard on its first step.
							_checkNotice = false;


							Gate1Temp.SetActive(true);
							if (StageRoad_01 != null) {
								StageRoad_01.SetActive(false);
							}
							
							enemyObjIndex = 2;
							StartCoroutine(MonsterSetting2(enemyObjIndex));
                    		this.EnemyObjs[enemyObjIndex].SetActive(true);
						}
					} else {
						enemyObjIndex = 1;
						// Picks the spawn routine by mode: story uses MonsterSetting, stage uses
						// MonsterSetting2, daily uses MonsterSetting3. Any other mode spawns
						// nothing here, but the group is still activated below.
						switch (GMNewItemSelect._pssModeName) {
							case "story":
								StartCoroutine(MonsterSetting(enemyObjIndex));
								break;
							case "stage":
								StartCoroutine(MonsterSetting2(enemyObjIndex));
								break;
							case "daily":
								StartCoroutine(MonsterSetting3(enemyObjIndex));
								break;
						}
                    	this.EnemyObjs[enemyObjIndex].SetActive(true);
					}
                }
                break;
            case 1:
                if (this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount < 1)
                {
					StartCoroutine(NoticeAreaClear("1 구역 완료"));
					// Normal path: group 1 is the last group before gate 1. Clearing it waits for
					// stageGateTrigger1, then opens the gate and moves to group 2.
					if (stageGateTrigger1) {
						_checkNotice = false;

						
						Gate1Temp.SetActive(true);
						if (StageRoad_01 != null) {
							StageRoad_01.SetActive(false);
						}
						
						
						enemyObjIndex = 2;
						switch (GMNewItemSelect._pssModeName) {
							case "story":
								StartCoroutine(MonsterSetting(enemyObjIndex));
								break;
							case "stage":
								StartCoroutine(MonsterSetting2(enemyObjIndex));
								break;
							case "daily":
								StartCoroutine(MonsterSetting3(enemyObjIndex));
								break;
						}
                    	this.EnemyObjs[enemyObjIndex].SetActive(true);
					}
                }
                break;
            case 2:
                if (this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount < 1)
                {
					// Boss-stage counterpart of case 0 for the second gate: clearing group 2 leads
					// straight to group 4.
					if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
					{
						StartCoroutine(NoticeAreaClear("보스 2 구역 완료"));
						if (stageGateTrigger2) {
							_checkNotice = false;


							Gate2Temp.SetActive(true);
							if (StageRoad_02 != null) {
								StageRoad_02.SetActive(false);
							}

							
							enemyObjIndex = 4;
							StartCoroutine(MonsterSetting2(enemyObjIndex));
                    		this.EnemyObjs[enemyObjIndex].SetActive(true);
						}
					} else {
						enemyObjIndex = 3;
						switch (GMNewItemSelect._pssModeName) {
							case "story":
								StartCoroutine(MonsterSetting(enemyObjIndex));
								break;
							case "stage":
								StartCoroutine(MonsterSetting2(enemyObjIndex));
								break;
							case "daily":
								StartCoroutine(MonsterSetting3(enemyObjIndex));
								break;
						}
                    	this.EnemyObjs[enemyObjIndex].SetActive(true);
					}
                }
                break;
            case 3:
                if (this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount < 1)
                {
					StartCoroutine(NoticeAreaClear("2 구역 완료"));
					// Same gate handling as case 1, using gate 2, StageRoad_02 and
					// stageGateTrigger2, leading to group 4.
					if (stageGateTrigger2) {
						_checkNotice = false;
						Gate2Temp.SetActive(true);
						if (StageRoad_02 != null) {
							StageRoad_02.SetActive(false);
						}
						
						enemyObjIndex = 4;
						switch (GMNewItemSelect._pssModeName) {
							case "story":
								StartCoroutine(MonsterSetting(enemyObjIndex));
								break;
							case "stage":
								StartCoroutine(MonsterSetting2(enemyObjIndex));
								break;
							case "daily":
								StartCoroutine(MonsterSetting3(enemyObjIndex));
								break;
						}
                    	this.EnemyObjs[enemyObjIndex].SetActive(true);
					}
                }
                break;
            case 4:
                if (this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount < 1)
                {
					// On the boss stage, group 4 is the final group, so clearing it ends the stage
					// directly.
					if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
					{
                        // 스테이지 클리어~
                        enemyObjIndex = 6;
                        // Sets enemyObjIndex to 6 first, so any later CheckEnemy call hits default
                        // and cannot start the end sequence twice.
                        StartCoroutine(ShowBossDeadDisplay());
						_isPlayEnd = true;
                        // The "s" format gives a sortable date-time string of the local time.
                        DateToString14(DateTime.Now.ToString("s"), false);
                    } else {
                        // Two-step: on the first clear of group 4, polling is cancelled and the
                        // middle story is shown with _go flipped to true. When CheckEnemy runs
                        // again with _go set, the final group 5 is spawned.
                        if (!_go)
                        {
                            CancelInvoke("CheckEnemy");
                            _go = !_go;
                            StoryDisplayOnOff(true, StoryMiddleDisplay, StageTalkData.enemyTalk, StoryMiddleDisplayLB);
                        }
                        else
                        {
                            enemyObjIndex = 5;

							switch (GMNewItemSelect._pssModeName) {
								case "story":
									StartCoroutine(MonsterSetting(enemyObjIndex));
									break;
								case "stage":
									StartCoroutine(MonsterSetting2(enemyObjIndex));
									break;
								case "daily":
									StartCoroutine(MonsterSetting3(enemyObjIndex));
									break;
							}
                            this.EnemyObjs[enemyObjIndex].SetActive(true);
                        }
					}
                }
                break;
            case 5:
                // The boss fight ends either when _isBossDead is set or when group 5 has no
                // children left.
                if (_isBossDead || this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount < 1)
                {

                    // 스테이지 클리어~
                    enemyObjIndex = 6;
                    StartCoroutine(ShowBossDeadDisplay());
					_isPlayEnd = true;
                    DateToString14(DateTime.Now.ToString("s"), false);
                } 
                break;
            default:
                break;
        }
    }
	
	/// <summary>
	/// Chooses which top panel shows. The boss stage uses the location bar (UnLimitLevelArea)
	/// instead of the enemy HP area. Other cases clear the boss HP text and show EnemyArea. The
	/// location bar is hidden only in stage or daily mode, so in story mode its current state is
	/// left as it is.
	/// </summary>
	public void BossAreaHPDisplay()
    {
		if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage")
		{
			EnemyArea.SetActive(false);
			UnLimitLevelArea.SetActive(true);
		} else {
			EnemyBossHPLB.text = string.Empty;
       		EnemyArea.SetActive(true);
			if (GMNewItemSelect._pssModeName == "stage" || GMNewItemSelect._pssModeName == "daily")
			{
				UnLimitLevelArea.SetActive(false);
			}
		}
    }

	/// <summary>
	/// Ends the stage. If the boss died, it first plays a slow-motion sequence, then stops enemy
	/// polling and opens the ending story with isFirstStory set to 2.
	/// </summary>
	IEnumerator ShowBossDeadDisplay() {
		// 보스 죽을 때 연출
        if (_isBossDead) {
            TouchPanelOnOff(true);
            // WaitForSeconds uses scaled time, so at a time scale of 0.2 the one-second wait below
            // lasts about five real seconds.
            Time.timeScale = 0.2f;

            // Every object tagged "Enemy" that has a NewEnemyController gets ActionDamage(0,
            // false, true). Objects without the controller are skipped.
            GameObject[] obj = GameObject.FindGameObjectsWithTag("Enemy");
            for (int _i = 0; _i < obj.Length; _i++)
            {
                if (obj[_i].GetComponent<NewEnemyController>() != null)
                {
                    obj[_i].GetComponent<NewEnemyController>().ActionDamage(0, false, true);
                }
            }

            yield return new WaitForSeconds(1);
            // TimeManager(true) is called after the wait, while touch input is still blocked, and
            // then touch is released.
            TimeManager(true);
            TouchPanelOnOff(false);
        }
        CancelInvoke("CheckEnemy");
        isFirstStory = 2;
        StoryDisplayOnOff(true, StoryEndDisplay, StageTalkData.objTalk, StoryEndDisplayLB);
    }
	
	/// <summary>
	/// UnLimit counterpart of CheckEnemy, with three waves (indices 0, 1 and 2) per level. A wave
	/// counts as alive if its group still has children or any UnLimit_Monster object is active in
	/// the hierarchy.
	/// </summary>
	void UnLimitCheckEnemy() {
        // Reset on each call, so the flag reflects only this call's checks.
        _monsterAlive = false;
        switch (enemyObjIndex) {
            case 0:
                if (this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount > 0) {
                    _monsterAlive = true;
                } else {
                    _monsterAlive = false;
                }

                // Stops at the first active extra monster; one is enough to keep the wave alive.
                for (int _i = 0; _i < this.UnLimit_Monster.Length; _i++) {
                    if (UnLimit_Monster[_i].activeInHierarchy) {
                        _monsterAlive = true;
                        break;
                    }
                }

                if (!_monsterAlive) {
                    // The location bar fills in thirds: 0.33 at level start, 0.66 after wave 0 and
                    // 1 after wave 1.
                    UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 0.66f;
					enemyObjIndex = 1;
                    StartCoroutine(MonsterSetting4(enemyObjIndex));
                    this.EnemyObjs[enemyObjIndex].SetActive(true);
                }
                break;
            case 1:
                if (this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount > 0) {
                    _monsterAlive = true;
                } else {
                    _monsterAlive = false;
                }

                for (int _i = 0; _i < this.UnLimit_Monster.Length; _i++) {
                    if (UnLimit_Monster[_i].activeInHierarchy) {
                        _monsterAlive = true;
                        break;
                    }
                }

                if (!_monsterAlive) {
                    UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 1;
                    enemyObjIndex = 2;
                    StartCoroutine(MonsterSetting4(enemyObjIndex));
                    this.EnemyObjs[enemyObjIndex].SetActive(true);
                }
                break;
            case 2:
                // During the last wave the location bar is hidden whenever the enemy HP area is
                // showing.
                if (EnemyArea.activeInHierarchy) {
                    UnLimitLocationBG.SetActive(false);
                    UnLimitLocationFG.gameObject.SetActive(false);
                }

                if (this.EnemyObjs[enemyObjIndex].GetComponent<Transform>().childCount > 0) {
                    _monsterAlive = true;
                } else {
                    _monsterAlive = false;
                }

                for (int _i = 0; _i < this.UnLimit_Monster.Length; _i++) {
                    if (UnLimit_Monster[_i].activeInHierarchy) {
                        _monsterAlive = true;
                        break;
                    }
                }

                // Final wave cleared. Polling stops here and resumes only when a later level
                // starts it again. NoticeAreaClear in UnLimit mode goes on to
                // LevelDisplayAndStart.
                if (!_monsterAlive) {
                    CancelInvoke("UnLimitCheckEnemy");
                    StartCoroutine(NoticeAreaClear(_unLimitLevelNum.ToString() + " 레벨 완료"));
                    // Resets the bar to the first third for the next level and swaps the enemy
                    // area back for the location bar.
                    UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 0.33f;
                    if (EnemyArea.activeInHierarchy) {
                        EnemyArea.SetActive(false);
                        UnLimitLocationBG.SetActive(true);
                        UnLimitLocationFG.gameObject.SetActive(true);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts the next UnLimit level, or ends the run. Each level adds 100 to _goldNum. Levels are
    /// counted up to 100: a call made while the level is 99 plays level 100, and the next call ends
    /// with PlayerWin.
    /// </summary>
    IEnumerator LevelDisplayAndStart() {
            if (_unLimitLevelNum < 100)
            {
                _unLimitLevelNum++;
                _goldNum += 100;


                // Every ten levels the backdrop changes. The map index sequence is 0, 3, 6, 1, 4,
                // 7, 2, 5, 8, 0, with an extra change to 6 at level 96. Each step turns on the new
                // map and turns off the one before it.
                switch (_unLimitLevelNum)
                {
                    case 11:
                        StartCoroutine(MapChangePlayerAction());
                        // The player is moved first and one short wait follows, so the jump
                        // happens before the new map appears.
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[3].SetActive(true);
                        UnLimit_Map[0].SetActive(false);
                        break;
                    case 21:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[6].SetActive(true);
                        UnLimit_Map[3].SetActive(false);
                        break;
                    case 31:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[1].SetActive(true);
                        UnLimit_Map[6].SetActive(false);
                        break;
                    case 41:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[4].SetActive(true);
                        UnLimit_Map[1].SetActive(false);
                        break;
                    case 51:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[7].SetActive(true);
                        UnLimit_Map[4].SetActive(false);
                        break;
                    case 61:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[2].SetActive(true);
                        UnLimit_Map[7].SetActive(false);
                        break;
                    case 71:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[5].SetActive(true);
                        UnLimit_Map[2].SetActive(false);
                        break;
                    case 81:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[8].SetActive(true);
                        UnLimit_Map[5].SetActive(false);
                        break;
                    case 91:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[0].SetActive(true);
                        UnLimit_Map[8].SetActive(false);
                        break;
                    case 96:
                        StartCoroutine(MapChangePlayerAction());
                        yield return new WaitForSeconds(0.1f);
                        UnLimit_Map[6].SetActive(true);
                        UnLimit_Map[0].SetActive(false);
                        break;
                }
                // The label and the start panel show the level that was just incremented. Each
                // display step waits one scaled second.
                UnLimitLevelLB.text = string.Format("도전모험 : {0} 레벨", _unLimitLevelNum);
                UnLimitLevelArea.SetActive(true);
                UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 0.33f;
                yield return new WaitForSeconds(1);
                StageInfoLB.text = string.Format("도전모험 {0} 레벨", _unLimitLevelNum);
			    StageStartDisplayPanel.SetActive(true);
                yield return new WaitForSeconds(1);
			    StageStartDisplayPanel.SetActive(false);
                // Resets to wave 0 and spawns it. UnLimitCheckEnemy then follows this wave.
                enemyObjIndex = 0;
                StartCoroutine(MonsterSetting4(enemyObjIndex));
            } else {
                _isPlayEnd = true;
                DateToString14(DateTime.Now.ToString("s"), false);
                PlayerWin();
            }
    }

    /// <summary>
    /// Places the player at local x 40, y 7, keeping the current z, so the player starts in the
    /// same spot on each new map.
    /// </summary>
    IEnumerator MapChangePlayerAction() {
        PlayerCtrl.transform.localPosition = new Vector3(40, 7, PlayerCtrl.transform.localPosition.z);
        yield return 0;
    }

	/// <summary>
	/// Shows an area-clear message for one second, then moves the player past the gate that was
	/// just cleared. _checkNotice lets only one run proceed until CheckEnemy or the UnLimit branch
	/// resets it.
	/// </summary>
	private IEnumerator NoticeAreaClear(string _msg) {
		if (!_checkNotice) {
			_checkNotice = true;
			StageAreaClearPanel.SetActive(true);
			ArearClearLB.text = _msg;
			yield return new WaitForSeconds(1);
			StageAreaClearPanel.SetActive(false);
			// In non-UnLimit modes, enemyObjIndex is read after the one-second wait. Which gate is
			// used therefore depends on whether CheckEnemy has already advanced the index by then.
			if (GMNewItemSelect._pssModeName != "UnLimit") {
				//스테이지 보스 진행유무 _psiStageLevel로 따라서...
				if (GMNewStageSelect._psiStageLevel == 4 && GMNewItemSelect._pssModeName == "stage") {
					// The player's speed is saved and set to 0 while effect 5 plays. It is
					// restored after the move and the second one-second wait.
					float _playerCopySpeed = 0;
					if (enemyObjIndex == 0 || enemyObjIndex == 2) {
						_playerCopySpeed = PlayerCtrl.initSpeed;
						PlayerCtrl.initSpeed = 0;
						_effManager.EffectSelect(5, PlayerCtrl.gameObject);
						yield return new WaitForSeconds(1);
					}
					
					if (enemyObjIndex == 0)
					{
						// Places the player 12 units past the gate's x, keeping its y and z.
						PlayerCtrl.transform.localPosition = new Vector3(Gate1Temp.transform.localPosition.x + 12, PlayerCtrl.transform.localPosition.y, PlayerCtrl.transform.localPosition.z);
						if (PetTemp != null)
						{
							// The pet follows at 3 units behind the player and _petPosY above,
							// with z set to 0.
							PetTemp.transform.localPosition = new Vector3(PlayerCtrl.transform.localPosition.x - 3, PlayerCtrl.transform.localPosition.y + _petPosY, 0);
						}
					}
					else if (enemyObjIndex == 2)
					{
						PlayerCtrl.transform.localPosition = new Vector3(Gate2Temp.transform.localPosition.x + 12, PlayerCtrl.transform.localPosition.y, PlayerCtrl.transform.localPosition.z);
						if (PetTemp != null)
						{
							PetTemp.transform.localPosition = new Vector3(PlayerCtrl.transform.localPosition.x - 3, PlayerCtrl.transform.localPosition.y + _petPosY, 0);
						}
					}
					if (enemyObjIndex == 0 || enemyObjIndex == 2) {
						// On this branch the mode is always "stage", so this check always passes.
						// The fill goes to 0.66 after gate 1 and to 1 after gate 2.
						if (GMNewItemSelect._pssModeName == "stage" || GMNewItemSelect._pssModeName == "daily") {
							switch (enemyObjIndex) {
								case 0:
									UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 0.66f;
									break;
								case 2:
									UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 1;
									break;
							}
						}
						yield return new WaitForSeconds(1);
						PlayerCtrl.initSpeed = _playerCopySpeed;
					}
				} else if (GMNewHome._selectedPlayerKind == GMNewHome.PlayerKind.CA || GMNewHome._selectedPlayerKind == GMNewHome.PlayerKind.CM || GMNewHome._selectedPlayerKind == GMNewHome.PlayerKind.CK) {
					float _playerCopySpeed = 0;
					if (enemyObjIndex == 1 || enemyObjIndex == 3) {
						_playerCopySpeed = PlayerCtrl.initSpeed;
						PlayerCtrl.initSpeed = 0;
						_effManager.EffectSelect(5, PlayerCtrl.gameObject);
						yield return new WaitForSeconds(1);
					}
					
					if (enemyObjIndex == 1)
					{
						PlayerCtrl.transform.localPosition = new Vector3(Gate1Temp.transform.localPosition.x + 12, PlayerCtrl.transform.localPosition.y, PlayerCtrl.transform.localPosition.z);
						if (PetTemp != null)
						{
							PetTemp.transform.localPosition = new Vector3(PlayerCtrl.transform.localPosition.x - 3, PlayerCtrl.transform.localPosition.y + _petPosY, 0);
						}
					}
					else if (enemyObjIndex == 3)
					{
						PlayerCtrl.transform.localPosition = new Vector3(Gate2Temp.transform.localPosition.x + 12, PlayerCtrl.transform.localPosition.y, PlayerCtrl.transform.localPosition.z);
						if (PetTemp != null)
						{
							PetTemp.transform.localPosition = new Vector3(PlayerCtrl.transform.localPosition.x - 3, PlayerCtrl.transform.localPosition.y + _petPosY, 0);
						}
					}
					if (enemyObjIndex == 1 || enemyObjIndex == 3) {
						if (GMNewItemSelect._pssModeName == "stage" || GMNewItemSelect._pssModeName == "daily") {
							switch (enemyObjIndex) {
								case 1:
									UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 0.66f;
									break;
								case 3:
									UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 1;
									break;
							}
						}
						yield return new WaitForSeconds(1);
						PlayerCtrl.initSpeed = _playerCopySpeed;
					}
				}
			} else {
					// UnLimit mode resets the guard itself, because CheckEnemy's gate branches are
					// not used there.
					_checkNotice = false;
					StartCoroutine(LevelDisplayAndStart());
			}
		}
		yield return 0;
	}
	
	/// <summary>
	/// Shows current and maximum HP as text, with the bar filled by their ratio. For example, 50 of
	/// 200 gives 0.25. The ObscuredInt values are converted to float before dividing.
	/// </summary>
	public void HPDisplay(ObscuredInt _hpTemp, ObscuredInt _hpMaxTemp) {
		PlayerHPLB.text = _hpTemp + " / " + _hpMaxTemp;
        PlayerHPFG.GetComponent<UISprite>().fillAmount = (float)_hpTemp / (float)_hpMaxTemp;
	}

	public void BattleHPDisplay(ObscuredInt _hpTemp, ObscuredInt _hpMaxTemp)
	{
		BattlePlayerHPLB.text = _hpTemp + " / " + _hpMaxTemp;
		BattlePlayerHPFG.GetComponent<UISprite>().fillAmount = (float)_hpTemp / (float)_hpMaxTemp;
	}
	
	public void EXPDisplay(int _exp, int _nextExp) {
        // The "0.#0" format prints two decimals. For example, 25 of 200 shows "12.50% (25 / 200)"
        // and fills the bar to 0.125.
        PlayerExpLB.text = string.Format("{0:0.#0}", (float)_exp / (float)_nextExp * 100) + "% (" + _exp + " / " + _nextExp + ")";
        PlayerExpFG.GetComponent<UISprite>().fillAmount = (float)_exp / (float)_nextExp;
	}

	public void BattleEXPDisplay(int _exp, int _nextExp)
	{
		BattlePlayerExpLB.text = string.Format("{0:0.#0}", (float)_exp / (float)_nextExp * 100) + "% (" + _exp + " / " + _nextExp + ")";
		BattlePlayerExpFG.GetComponent<UISprite>().fillAmount = (float)_exp / (float)_nextExp;
	}
	
	/// <summary>
	/// Float counterpart for the boss bar. The values are printed with default float formatting.
	/// </summary>
	public void EnemyBossHPDisplay(float _hpTemp, float _hpMaxTemp) {
		EnemyBossHPLB.text = _hpTemp + " / " + _hpMaxTemp;
        EnemyBossHPFG.GetComponent<UISprite>().fillAmount = _hpTemp / _hpMaxTemp;
	}
	
	/// <summary>
	/// Experience is only processed in "stage" mode. Each of the three pet slots whose function id
	/// is 29 to 32 adds its value as a percent, truncated, on top of the total so far.
	/// </summary>
	public void UserExpInc(int _enemyExp) {
        if (GMNewItemSelect._pssModeName == "stage") {
            if (pet_func_id >= 29 && pet_func_id <= 32) {
                // Bonuses compound in slot order. For example, 100 exp with 10 in two slots
                // becomes 110, then 110 + 11 = 121.
                _enemyExp = _enemyExp + (int)(Convert.ToSingle(_enemyExp) * (Convert.ToSingle(pet_func_value) / 100));
            }
            if (pet_func_id2 >= 29 && pet_func_id2 <= 32) {
                _enemyExp = _enemyExp + (int)(Convert.ToSingle(_enemyExp) * (Convert.ToSingle(pet_func_value2) / 100));
            }
            if (pet_func_id3 >= 29 && pet_func_id3 <= 32) {
                _enemyExp = _enemyExp + (int)(Convert.ToSingle(_enemyExp) * (Convert.ToSingle(pet_func_value3) / 100));
            }
            // Below the threshold, the exp is sent with no level-up flag.
            if (char_exp + _enemyExp < char_nextexp) {
                StartCoroutine(UserExpIncProcess(_enemyExp, "0"));
            } else {
				// A level-up is only requested below level 35 and while _oldCharLevel still
				// matches char_level. Otherwise exp that would reach the threshold is not sent at
				// all.
				if (char_level < 35 && _oldCharLevel == char_level) {
					StartCoroutine(UserExpIncProcess(_enemyExp, "1"));
				}
            }
        }
    }

	/// <summary>
	/// Posts the gain to the server and applies its answer from UserInfo[0]. A positive resultVal
	/// means the player levelled up: resultVal is the new next-level threshold and resultVal2 the
	/// new maximum HP.
	/// </summary>
	IEnumerator UserExpIncProcess(ObscuredInt _enemyExp, ObscuredString _isLevelUp) {
		//현재 플레이어가 레벨업을 하게 될 수 있으므로 레벨업 체크를 한다.
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("char_level", char_level);
		_form.AddField("exp_inc", _enemyExp);
		_form.AddField("levelup", _isLevelUp);
		// The coroutine waits for the request to finish. Local state changes only once a response
		// arrives without an error.
		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserExpInc_US.asp", _form);
		yield return _www;
		if (_www.error == null && _www.isDone) {
			JsonData _Json = JsonMapper.ToObject(_www.text);
			JsonData _UserInfo = _Json["UserInfo"];
			JsonData _User = _UserInfo[0];

			ObscuredInt _resultVal = Convert.ToInt32(_User["resultVal"].ToString());
			ObscuredInt _resultVal2 = Convert.ToInt32(_User["resultVal2"].ToString());
			if (_resultVal > 0) {

				StartCoroutine(LevelUpDisplay());
				
				// The level is raised locally, and PlayerStart is called after initHpMax is set so
				// that it sees the new maximum.
				char_level++;
				PlayerLvLB.text = string.Format("{0}", char_level.ToString());
				initHpMax = _resultVal2;
				PlayerCtrl.PlayerStart();

				char_nextexp = _resultVal;
				// After a level-up, exp restarts at 0. Any exp past the old threshold is not
				// carried over.
				char_exp = 0;
				EXPDisplay(0, _resultVal);
			} else {
				// The ObscuredInt values are cast to int to add them, then wrapped back into
				// ObscuredInt.
				char_exp = (ObscuredInt)((int)char_exp + (int)_enemyExp);
				EXPDisplay((int)char_exp, (int)char_nextexp);
			}
			// _userTakeExp grows on every successful response, whether or not the player levelled
			// up.
			_userTakeExp = (ObscuredInt)((int)_userTakeExp + (int)_enemyExp);
		} else {
			// On a failed request the gain is only logged. It is not retried, and the local exp
			// stays unchanged.
			Debug.Log(_thisTag + "] DB 연결 오류 : " + _www.error);
		}
	}

	IEnumerator LevelUpDisplay() {
		// 사운드 설정
		PeltaTixSound.instance.ESE_COMM_LEVEL.Play();
		LevelUpDisplayImg.SetActive(true);
		// The banner stays up for 1.5 scaled seconds.
		yield return new WaitForSeconds(1.5f);
		LevelUpDisplayImg.SetActive(false);
	}

	/// <summary>
	/// Marks the player as dead, then calls GameOverWeaponHidden at once and every 0.2 seconds
	/// after that, until it is cancelled by name.
	/// </summary>
	public void GameOverPetWeaponProcess() {
        _isPlayerDead = true;
        InvokeRepeating("GameOverWeaponHidden", 0.0f, 0.2f);
    }
}
