/*
 * Two coroutines fetch a character's stats by posting an id, character and weapon to the same
 * play-info endpoint, then turn the first row of the reply into combat values and UI. PlayerInfo
 * fills the char_* fields from the GMNewHome selection, and BattlePlayerInfo fills the battle_*
 * fields from the GMNewBattleRank ids. Both apply the steps in one fixed order: HP growth,
 * level-scaled attack, pet attack buffs (ids 5 to 8), level-scaled defense, then pet defense buffs
 * (ids 13 to 16). Only PlayerInfo then adds the item bonuses and auto-play setup, which depend on
 * GMNewItemSelect._pssModeName. On a failed request each waits on DBReConnecting and restarts
 * itself while _dbConnectCnt is below 4.
 */
using System.Collections;
using UnityEngine;
using LitJson;

public partial class NewStageGM : MonoBehaviour
{
    IEnumerator PlayerInfo()
    {
        // The panel stays up until the reply is handled. It is hidden on success, when the reply
        // is empty, and on the final failed retry, but not while a retry is pending.
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("id", GMNewHome._googleID);
        _form.AddField("char_id", GMNewHome._selectedPlayerKind);
        _form.AddField("weapon_id", GMNewHome._selectedPlayerWeapon);
        // The form carries the local player's account id with the selected character and weapon.
        // The reply is expected to hold a UserInfo array whose first entry holds the stats.
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPlayInfo_S.asp", _form);
        // Yielding the WWW object suspends the coroutine until the request finishes, so _www.error
        // and _www.text are only read once they are final.
        yield return _www;
        if (_www.error == null)
        {
            //값 초기화
           JsonData _Json = JsonMapper.ToObject(_www.text);

            JsonData _UserInfo = _Json["UserInfo"];
            // An empty UserInfo array skips all stat setup. _isPlayerInfoComplete then stays false
            // and PlayerCtrl.PlayerStart is not called.
            int _count = _UserInfo.Count;
            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];
                // Whole-number fields go through Convert.ToInt32 and growth rates through
                // Convert.ToDecimal. The scaling below multiplies an int by a decimal rate and
                // truncates the decimal result toward zero.
                char_name = _User["name"].ToString();
                char_level = System.Convert.ToInt32(_User["level_id"].ToString());
                char_exp = System.Convert.ToInt32(_User["exp"].ToString());
                char_nextexp = System.Convert.ToInt32(_User["next_exp"].ToString());
                char_hp = System.Convert.ToInt32(_User["hp"].ToString());
                char_hp_inc = System.Convert.ToDecimal(_User["hp_inc"].ToString());
                char_def = System.Convert.ToInt32(_User["def"].ToString());
                char_def_inc = System.Convert.ToDecimal(_User["def_inc"].ToString());
                char_att_n = System.Convert.ToInt32(_User["att_n"].ToString());
                char_att_s1_time = System.Convert.ToInt32(_User["att_s1_time"].ToString());
                char_att_s1 = System.Convert.ToInt32(_User["att_s1"].ToString());
                char_att_s2_time = System.Convert.ToInt32(_User["att_s2_time"].ToString());
                char_att_s2 = System.Convert.ToInt32(_User["att_s2"].ToString());
                char_att_s3_time = System.Convert.ToInt32(_User["att_s3_time"].ToString());
                char_att_s3 = System.Convert.ToInt32(_User["att_s3"].ToString());
                char_att_s4_time = System.Convert.ToInt32(_User["att_s4_time"].ToString());
                char_att_s4 = System.Convert.ToInt32(_User["att_s4"].ToString());
                char_att_inc = System.Convert.ToDecimal(_User["att_inc"].ToString());

                // Records the level read from the server at load time, before any of the scaling
                // below.
                _oldCharLevel = char_level;

                //플레이어 정보 값 설정 (일반 수치 산정)
                // 체력
                char_hp = char_hp + (int)(char_hp * char_hp_inc);
                // initHpMax takes the already-grown HP. For example, hp 100 with hp_inc 0.5 gives
                // 100 + (int)50.0 = 150. The item bonus block further down may overwrite it.
                initHpMax = char_hp;

                //기본 공격력 -> 플레이어의 공격력은 보정을 주지 않을 시 1의 공격력을 가진다.
                char_att_n = char_att_n + (int)(char_att_n * char_level * char_att_inc);
                char_att_s1 = char_att_s1 + (int)(char_att_s1 * char_level * char_att_inc);
                char_att_s2 = char_att_s2 + (int)(char_att_s2 * char_level * char_att_inc);
                char_att_s3 = char_att_s3 + (int)(char_att_s3 * char_level * char_att_inc);
                char_att_s4 = char_att_s4 + (int)(char_att_s4 * char_level * char_att_inc);

                //펫 관련 => 5 ~ 8은 공격력 증가 버프(공식 2차)
                if (pet_func_id <= 8 && pet_func_id >= 5)
                {
                    // Pet buffs multiply the level-scaled attack, and each of the three pet slots
                    // compounds on the result of the previous one. Continuing the example, a value
                    // of 20 gives 15 + (int)(15 * 0.2f) = 18, and a second slot with 20 gives 18 +
                    // (int)3.6 = 21. The value is turned into an integer before dividing by 100f.
                    char_att_n = char_att_n + (int)(char_att_n * (System.Convert.ToInt32(pet_func_value) / 100f));
                    char_att_s1 = char_att_s1 + (int)(char_att_s1 * (System.Convert.ToInt32(pet_func_value) / 100f));
                    char_att_s2 = char_att_s2 + (int)(char_att_s2 * (System.Convert.ToInt32(pet_func_value) / 100f));
                    char_att_s3 = char_att_s3 + (int)(char_att_s3 * (System.Convert.ToInt32(pet_func_value) / 100f));
                    char_att_s4 = char_att_s4 + (int)(char_att_s4 * (System.Convert.ToInt32(pet_func_value) / 100f));
                }

                // Second pet slot; same id range and formula as the first, applied on top of it.
                if (pet_func_id2 <= 8 && pet_func_id2 >= 5)
                {
                    char_att_n = char_att_n + (int)(char_att_n * (System.Convert.ToInt32(pet_func_value2) / 100f));
                    char_att_s1 = char_att_s1 + (int)(char_att_s1 * (System.Convert.ToInt32(pet_func_value2) / 100f));
                    char_att_s2 = char_att_s2 + (int)(char_att_s2 * (System.Convert.ToInt32(pet_func_value2) / 100f));
                    char_att_s3 = char_att_s3 + (int)(char_att_s3 * (System.Convert.ToInt32(pet_func_value2) / 100f));
                    char_att_s4 = char_att_s4 + (int)(char_att_s4 * (System.Convert.ToInt32(pet_func_value2) / 100f));
                }

                // Third pet slot; same id range and formula, applied on top of the first two.
                if (pet_func_id3 <= 8 && pet_func_id3 >= 5)
                {
                    char_att_n = char_att_n + (int)(char_att_n * (System.Convert.ToInt32(pet_func_value3) / 100f));
                    char_att_s1 = char_att_s1 + (int)(char_att_s1 * (System.Convert.ToInt32(pet_func_value3) / 100f));
                    char_att_s2 = char_att_s2 + (int)(char_att_s2 * (System.Convert.ToInt32(pet_func_value3) / 100f));
                    char_att_s3 = char_att_s3 + (int)(char_att_s3 * (System.Convert.ToInt32(pet_func_value3) / 100f));
                    char_att_s4 = char_att_s4 + (int)(char_att_s4 * (System.Convert.ToInt32(pet_func_value3) / 100f));
                }

                //기본 방어력 -> 플레이어의 방어력은 보정을 주지 않을 시 0의 방어력을 가진다.
                char_def = char_def + (int)(char_def * char_level * char_def_inc);

                //펫 관련 => 13 ~ 16은 방어력 증가 버프(공식 1차)
                if (pet_func_id <= 16 && pet_func_id >= 13) char_def = char_def + (int)(System.Convert.ToSingle(char_def) * (System.Convert.ToSingle(pet_func_value) / 100f));

                // Unlike the attack buffs, the defense buffs convert the pet value with ToSingle,
                // so a fractional percentage is kept. Each slot compounds on the previous result.
                if (pet_func_id2 <= 16 && pet_func_id2 >= 13) char_def = char_def + (int)(System.Convert.ToSingle(char_def) * (System.Convert.ToSingle(pet_func_value2) / 100f));

                if (pet_func_id3 <= 16 && pet_func_id3 >= 13) char_def = char_def + (int)(System.Convert.ToSingle(char_def) * (System.Convert.ToSingle(pet_func_value3) / 100f));



                //레벨 설정
                if (GMNewItemSelect._pssModeName != "battle" && GMNewItemSelect._pssModeName != "stage" && GMNewItemSelect._pssModeName != "UnLimit")
                {
                    // Only modes other than battle, stage and UnLimit get the "Lv. " prefix. Those
                    // three show the bare number.
                    PlayerLvLB.text = "Lv. " + char_level.ToString();
                }
                else PlayerLvLB.text = char_level.ToString();
                PlayerNameLB.text = char_name;
                // Called with the raw exp and next_exp from the reply; neither value is scaled
                // here.
                EXPDisplay(char_exp, char_nextexp);

                //---------------------------보너스 관련-------------------------
                if (GMNewItemSelect._pssModeName != "battle")
                {
                    //보너스 패치 수치 -> 간디(10%)
                    if (GMNewItemSelect._isClickAItem01)
                    {
                        // Applied after the pet buffs, so the 10% is taken from the fully buffed
                        // defense and truncated. For example, 45 becomes (int)49.5 = 49. This
                        // whole bonus block is skipped in battle mode.
                        char_def = (int)(char_def * 1.1f);
                       
                        // Each Aitems entry is shown or hidden to match whether its bonus was
                        // taken, so the icon always reflects the current selection.
                        Aitems[0].SetActive(true);
                    }
                    else
                    {
                        Aitems[0].SetActive(false);
                    }

                    //보너스 패치 수치 -> 에릭손(10%)
                    if (GMNewItemSelect._isClickAItem02)
                    {
                        // The 10% attack bonus replaces each value with its truncated product
                        // instead of adding a separately truncated increase. For example, 21
                        // becomes (int)23.1 = 23.
                        char_att_n = (int)(char_att_n * 1.1f);
                        char_att_s1 = (int)(char_att_s1 * 1.1f);
                        char_att_s2 = (int)(char_att_s2 * 1.1f);
                        char_att_s3 = (int)(char_att_s3 * 1.1f);
                        char_att_s4 = (int)(char_att_s4 * 1.1f);
                        Aitems[1].SetActive(true);
                    }
                    else
                    {
                        Aitems[1].SetActive(false);
                    }

                    //보너스 패치 수치 -> 버치하우스(10%)
                    if (GMNewItemSelect._isClickAItem03)
                    {
                        // This HP bonus raises only initHpMax, and char_hp keeps the unboosted
                        // value. For example, 150 gives 165.
                        initHpMax = (int)(char_hp * 1.1f);
                        Aitems[2].SetActive(true);
                    }
                    else
                    {
                        // Resets initHpMax to char_hp, the same value it got above, so the result
                        // doesn't depend on what it held before.
                        initHpMax = (int)(char_hp);
                        Aitems[2].SetActive(false);
                    }
                }

                //자동 버튼 -> 앤더슨
                if (GMNewItemSelect._pssModeName != "battle")
                {
                    if (GMNewItemSelect._isClickAItem04)
                    {
                        // Choosing this item turns both auto flags on before the button is
                        // redrawn. AutoSkillBtnDisplay then receives false.
                        _isAutoSkill = true;
                        Aitems[3].SetActive(true);
                        //power 문제로 추가
                        _autoAttackON = true;
                        if (NoSelectAutoImg != null)
                            NoSelectAutoImg.SetActive(false);
                        AutoSkillBtnDisplay(!_autoAttackON);
                    }
                    else
                    {
                        // Without the item, _autoAttackON is left as it was. The button display
                        // therefore follows whatever value it already held, while PlayerAutoArea
                        // is hidden.
                        Aitems[3].SetActive(false);
                        //power 문제로 추가
                        if (PlayerAutoArea != null)
                            PlayerAutoArea.SetActive(false);
                        AutoSkillBtnDisplay(!_autoAttackON);
                    }
                }
                else
                {
                    // Battle mode always plays automatically, whatever item was chosen. Both flags
                    // are set, the auto area is shown, and the Aitems icons are left untouched.
                    _isAutoSkill = true;
                    //power 문제로 추가
                    _autoAttackON = true;
                    if (PlayerAutoArea != null)
                        PlayerAutoArea.SetActive(true);
                    AutoSkillBtnDisplay(!_autoAttackON);
                }
            //--------------------------------------------------------------------


                _isPlayerInfoComplete = true;
                // The completion flag is raised just before PlayerStart, and only on this success
                // path.
                PlayerCtrl.PlayerStart();
            }
            else
            {
                Debug.Log(_thisTag + "] 정보가 없음");
            }

            LoadingPanel.SetActive(false);
        }
        else
        {
            Debug.Log(_thisTag + "] 오류 : " + _www.error);
            // The retry first waits for DBReConnecting to finish. It then starts a fresh copy of
            // this coroutine without yielding, so the current one ends here while the new one
            // repeats the request.
            yield return StartCoroutine(DBReConnecting());

            // Retries continue only while _dbConnectCnt is below 4. Past that limit the player
            // sees message [00002], the loading panel is hidden, and the counter goes back to 0 so
            // a later attempt starts counting again.
            if(_dbConnectCnt < 4)
                StartCoroutine(PlayerInfo());
            else
            {
                MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
                MessagePanel.SetActive(true);
                LoadingPanel.SetActive(false);
                _dbConnectCnt = 0;
            }
        }
    }
    /// <summary>
    /// Loads the opponent in a battle using the ids from GMNewBattleRank. It fills the battle_*
    /// fields with the same HP, level, pet and defense formulas as PlayerInfo, but has no item
    /// bonuses, no auto-play setup and no "Lv. " prefix.
    /// </summary>
    IEnumerator BattlePlayerInfo()
    {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        // Posts to the same endpoint as PlayerInfo, so the reply has the same UserInfo layout.
        _form.AddField("id", GMNewBattleRank._pssBattleID);
        _form.AddField("char_id", GMNewBattleRank._psiBattleCharID);
        _form.AddField("weapon_id", GMNewBattleRank._psiBattleWeaponID);
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserPlayInfo_S.asp", _form);
        yield return _www;
        if (_www.error == null)
        {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];
            int _count = _UserInfo.Count;
            // As in PlayerInfo, an empty array leaves _isBattlePlayerInfoComplete false and
            // BattlePlayerCtrl is not started, though the loading panel is still hidden.
            if (_count != 0)
            {
                JsonData _User = _UserInfo[0];
                battle_char_name = _User["name"].ToString();
                battle_char_level = System.Convert.ToInt32(_User["level_id"].ToString());
                battle_char_exp = System.Convert.ToInt32(_User["exp"].ToString());
                battle_char_nextexp = System.Convert.ToInt32(_User["next_exp"].ToString());
                battle_char_hp = System.Convert.ToInt32(_User["hp"].ToString());
                battle_char_hp_inc = System.Convert.ToDecimal(_User["hp_inc"].ToString());
                battle_char_def = System.Convert.ToInt32(_User["def"].ToString());
                battle_char_def_inc = System.Convert.ToDecimal(_User["def_inc"].ToString());
                battle_char_att_n = System.Convert.ToInt32(_User["att_n"].ToString());
                battle_char_att_s1_time = System.Convert.ToInt32(_User["att_s1_time"].ToString());
                battle_char_att_s1 = System.Convert.ToInt32(_User["att_s1"].ToString());
                battle_char_att_s2_time = System.Convert.ToInt32(_User["att_s2_time"].ToString());
                battle_char_att_s2 = System.Convert.ToInt32(_User["att_s2"].ToString());
                battle_char_att_s3_time = System.Convert.ToInt32(_User["att_s3_time"].ToString());
                battle_char_att_s3 = System.Convert.ToInt32(_User["att_s3"].ToString());
                battle_char_att_s4_time = System.Convert.ToInt32(_User["att_s4_time"].ToString());
                battle_char_att_s4 = System.Convert.ToInt32(_User["att_s4"].ToString());
                battle_char_att_inc = System.Convert.ToDecimal(_User["att_inc"].ToString());


                //플레이어 정보 값 설정 (일반 수치 산정)
                // 체력
                battle_char_hp = battle_char_hp + (int)(battle_char_hp * battle_char_hp_inc);
                // _psiBattleInitHpMax is final here, because no item bonus can change the
                // opponent's maximum HP afterwards.
                _psiBattleInitHpMax = battle_char_hp;

                //기본 공격력 -> 플레이어의 공격력은 보정을 주지 않을 시 1의 공격력을 가진다.
                battle_char_att_n = battle_char_att_n + (int)(battle_char_att_n * battle_char_level * battle_char_att_inc);
                battle_char_att_s1 = battle_char_att_s1 + (int)(battle_char_att_s1 * battle_char_level * battle_char_att_inc);
                battle_char_att_s2 = battle_char_att_s2 + (int)(battle_char_att_s2 * battle_char_level * battle_char_att_inc);
                battle_char_att_s3 = battle_char_att_s3 + (int)(battle_char_att_s3 * battle_char_level * battle_char_att_inc);
                battle_char_att_s4 = battle_char_att_s4 + (int)(battle_char_att_s4 * battle_char_level * battle_char_att_inc);

                //펫 관련 => 5 ~ 8은 공격력 증가 버프(공식 2차)
                if (battle_pet_func_id <= 8 && battle_pet_func_id >= 5)
                {
                    // The opponent's own pet slots (battle_pet_func_id to battle_pet_func_id3)
                    // compound in order, exactly as the local player's do.
                    battle_char_att_n = battle_char_att_n + (int)(battle_char_att_n * (System.Convert.ToInt32(battle_pet_func_value) / 100f));
                    battle_char_att_s1 = battle_char_att_s1 + (int)(battle_char_att_s1 * (System.Convert.ToInt32(battle_pet_func_value) / 100f));
                    battle_char_att_s2 = battle_char_att_s2 + (int)(battle_char_att_s2 * (System.Convert.ToInt32(battle_pet_func_value) / 100f));
                    battle_char_att_s3 = battle_char_att_s3 + (int)(battle_char_att_s3 * (System.Convert.ToInt32(battle_pet_func_value) / 100f));
                    battle_char_att_s4 = battle_char_att_s4 + (int)(battle_char_att_s4 * (System.Convert.ToInt32(battle_pet_func_value) / 100f));
                }

                if (battle_pet_func_id2 <= 8 && battle_pet_func_id2 >= 5)
                {
                    battle_char_att_n = battle_char_att_n + (int)(battle_char_att_n * (System.Convert.ToInt32(battle_pet_func_value2) / 100f));
                    battle_char_att_s1 = battle_char_att_s1 + (int)(battle_char_att_s1 * (System.Convert.ToInt32(battle_pet_func_value2) / 100f));
                    battle_char_att_s2 = battle_char_att_s2 + (int)(battle_char_att_s2 * (System.Convert.ToInt32(battle_pet_func_value2) / 100f));
                    battle_char_att_s3 = battle_char_att_s3 + (int)(battle_char_att_s3 * (System.Convert.ToInt32(battle_pet_func_value2) / 100f));
                    battle_char_att_s4 = battle_char_att_s4 + (int)(battle_char_att_s4 * (System.Convert.ToInt32(battle_pet_func_value2) / 100f));
                }

                if (battle_pet_func_id3 <= 8 && battle_pet_func_id3 >= 5)
                {
                    battle_char_att_n = battle_char_att_n + (int)(battle_char_att_n * (System.Convert.ToInt32(battle_pet_func_value3) / 100f));
                    battle_char_att_s1 = battle_char_att_s1 + (int)(battle_char_att_s1 * (System.Convert.ToInt32(battle_pet_func_value3) / 100f));
                    battle_char_att_s2 = battle_char_att_s2 + (int)(battle_char_att_s2 * (System.Convert.ToInt32(battle_pet_func_value3) / 100f));
                    battle_char_att_s3 = battle_char_att_s3 + (int)(battle_char_att_s3 * (System.Convert.ToInt32(battle_pet_func_value3) / 100f));
                    battle_char_att_s4 = battle_char_att_s4 + (int)(battle_char_att_s4 * (System.Convert.ToInt32(battle_pet_func_value3) / 100f));
                }

                //기본 방어력 -> 플레이어의 방어력은 보정을 주지 않을 시 0의 방어력을 가진다.
                battle_char_def = battle_char_def + (int)(battle_char_def * battle_char_level * battle_char_def_inc);

                //펫 관련 => 13 ~ 16은 방어력 증가 버프(공식 1차)
                if (battle_pet_func_id <= 16 && battle_pet_func_id >= 13) battle_char_def = battle_char_def + (int)(System.Convert.ToSingle(battle_char_def) * (System.Convert.ToSingle(battle_pet_func_value) / 100f));

                if (battle_pet_func_id2 <= 16 && battle_pet_func_id2 >= 13) battle_char_def = battle_char_def + (int)(System.Convert.ToSingle(battle_char_def) * (System.Convert.ToSingle(battle_pet_func_value2) / 100f));

                if (battle_pet_func_id3 <= 16 && battle_pet_func_id3 >= 13) battle_char_def = battle_char_def + (int)(System.Convert.ToSingle(battle_char_def) * (System.Convert.ToSingle(battle_pet_func_value3) / 100f));

                //레벨 설정
                BattlePlayerLvLB.text = battle_char_level.ToString();
                BattlePlayerNameLB.text = battle_char_name;

                BattleEXPDisplay(battle_char_exp, battle_char_nextexp);

                // Set just before BattlePlayerCtrl.PlayerStart, and only when a stats row was
                // read.
                _isBattlePlayerInfoComplete = true;
                BattlePlayerCtrl.PlayerStart();
            }
            else
            {
                Debug.Log(_thisTag + "] 정보가 없음");
            }

            LoadingPanel.SetActive(false);
        }
        else
        {
            Debug.Log(_thisTag + "] 오류 : '" + _www.error + "'");
            // Same retry path as PlayerInfo. After DBReConnecting it restarts BattlePlayerInfo
            // without yielding, while _dbConnectCnt is below 4.
            yield return StartCoroutine(DBReConnecting());

            if (_dbConnectCnt < 4)
                StartCoroutine(BattlePlayerInfo());
            else
            {
                // After the retries run out, the same [00002] message is shown and the counter is
                // reset to 0.
                MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
                MessagePanel.SetActive(true);
                LoadingPanel.SetActive(false);
                _dbConnectCnt = 0;
            }
        }
    }
}
