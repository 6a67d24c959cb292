/*
 * Builds one play session when the scene wakes: the mode string in GMNewItemSelect._pssModeName
 * ("story", "stage", "daily", "UnLimit" or "battle") drives every branch in Awake. For that mode,
 * Awake sets the level label, picks which background map is active, names the skill sprites,
 * instantiates the player prefab and an optional pet under PlayerObj, and resets the per-run
 * flags. It then starts the coroutines for that mode. BattleStartSetting and StoryInfo post a form
 * to the server, read the first row of the returned "UserInfo" JSON array, and either store the
 * result or show the shared message panel when the request fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class NewStageGM : MonoBehaviour {
    #region - Awake() -
    void Awake() {
        LoadingPanel.SetActive(true);
        _dbConnectCnt = 0;
        // The main camera is looked up and the player-dead flag is cleared only for battle; other
        // modes leave MainCamera as it was.
        if (GMNewItemSelect._pssModeName == "battle") {
            MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            _isPlayerDead = false;
        }

        _isThisFirst = true;
        _monsterAlive = false;

        // 옵션 불러오기
        NewSaveData.LoadOption();

        #region - 무제한 던전에서 캐릭터 이미지 무기 종류 상관없이 표시하기 -
        // One ObscuredInt counter serves both the character-image loop below and the item-button
        // loop further down, and each loop starts it at 0.
        ObscuredInt i;

        if (GMNewItemSelect._pssModeName == "UnLimit") {
            UnLimitLocationBG.SetActive(true);
            UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 0;
            UnLimitLocationFG.gameObject.SetActive(true);

            // Every character image is hidden first so that exactly one stays visible. The kind
            // value is 1-based, so kind 1 shows UnLimitCharImg[0].
            for (i = 0; i < UnLimitCharImg.Length; i++) {
                UnLimitCharImg[(int)i].SetActive(false);
            }

            UnLimitCharImg[(int)GMNewHome._selectedPlayerKind - 1].SetActive(true);
            TimeManager(true);

            // The chosen level is kept in _unLimitLevelNum because StageInfoLB reuses it near the
            // end of Awake.
            _unLimitLevelNum = GMNewUnLimitStageRank._psiSelectedLevel;

            UnLimitLevelLB.text = string.Format("도전모험 : {0} 레벨", _unLimitLevelNum);

            UnLimitLevelArea.SetActive(true);
        }
        #endregion
        else if (GMNewItemSelect._pssModeName == "stage") {
            #region - 스테이지 레벨별 글자색 표현 -
            // Stage levels 1 to 4 map to green, yellow, red and cyan. Any other level keeps the
            // label's current color. StageInfoLB uses the same mapping later.
            switch ((int)GMNewStageSelect._psiStageLevel) {
                case 1:
                    UnLimitLevelLB.color = Color.green;
                    break;
                case 2:
                    UnLimitLevelLB.color = Color.yellow;
                    break;
                case 3:
                    UnLimitLevelLB.color = Color.red;
                    break;
                case 4:
                    UnLimitLevelLB.color = Color.cyan;
                    break;
            }
            #endregion

            TimeManager(true);

            // The two stage IDs are joined with a dash; for example, ID1 = 2 and ID2 = 5 gives
            // "2-5" after the prefix.
            UnLimitLevelLB.text = string.Format("스테이지 : {0}", GMNewStageSelect._psiStageID1.ToString() + "-" + GMNewStageSelect._psiStageID2.ToString());
        }
        else if (GMNewItemSelect._pssModeName == "daily") {
            #region - SwitchCase 로 정리(정확한 값으로 데이터분석)
            // Day IDs 1 to 7 map to the weekday names from Monday to Sunday. An ID outside that
            // range leaves _dayName at its previous value.
            switch ((int)GMNewDailySelect._psiDayID) {
                case 1:
                    _dayName = "월요일";
                    break;
                case 2:
                    _dayName = "화요일";
                    break;
                case 3:
                    _dayName = "수요일";
                    break;
                case 4:
                    _dayName = "목요일";
                    break;
                case 5:
                    _dayName = "금요일";
                    break;
                case 6:
                    _dayName = "토요일";
                    break;
                case 7:
                    _dayName = "일요일";
                    break;
            }

            // Difficulty levels 1 to 3 set both the difficulty name and the label color. Other
            // levels change neither.
            switch ((int)GMNewDailySelect._psiDayLevel) {
                case 1:
                    _diffName = "쉬움";
                    UnLimitLevelLB.color = Color.green;
                    break;
                case 2:
                    _diffName = "보통";
                    UnLimitLevelLB.color = Color.yellow;
                    break;
                case 3:
                    _diffName = "극악";
                    UnLimitLevelLB.color = Color.red;
                    break;
            }
            #endregion
            TimeManager(true);
            // The label shows the day name, then the difficulty name, then the step suffix. Day 1
            // with level 2 yields Monday's name followed by the level-2 name.
            UnLimitLevelLB.text = string.Format("{0} {1} 단계", _dayName, _diffName);
        }
        else {
            TimeManager(true);
        }

        #region - StageKind 에 따른 맵 정보 표시(UnLimitCallMons_1): -
        // Each mode leaves one background in UnLimit_Map active. Every branch except story calls
        // AllMapHidden first, so only the chosen entry stays on.
        switch ((string)GMNewItemSelect._pssModeName) {
            case "story":
                // Story only checks that the array is non-empty and turns on entry 0. It does not
                // hide the other maps.
                if (UnLimit_Map.Length != 0) {
                    UnLimit_Map[0].SetActive(true);
                }
                break;
            case "stage":
                AllMapHidden();
                #region - 스테이지처럼 미리 랜덤하게 표시한다 -
                // Stage kind k uses a block of three maps starting at index 3·(k−1). Levels 1 to 3
                // pick a fixed map inside the block, and level 4 picks a random one. Random.Range
                // with ints excludes the upper bound, so kind 2 at level 4 calls Random.Range(3,
                // 6) and gets 3, 4 or 5.
                switch ((int)GMNewStageMainMap._psiStageKind) {
                    case 1:
                        switch ((int)GMNewStageSelect._psiStageLevel) {
                            case 1:
                                UnLimit_Map[0].SetActive(true);
                                break;
                            case 2:
                                UnLimit_Map[1].SetActive(true);
                                break;
                            case 3:
                                UnLimit_Map[2].SetActive(true);
                                break;
                            case 4:
                                UnLimit_Map[UnityEngine.Random.Range(0, 3)].SetActive(true);
                                break;
                        }
                        break;
                    case 2:
                        switch ((int)GMNewStageSelect._psiStageLevel) {
                            case 1:
                                UnLimit_Map[3].SetActive(true);
                                break;
                            case 2:
                                UnLimit_Map[4].SetActive(true);
                                break;
                            case 3:
                                UnLimit_Map[5].SetActive(true);
                                break;
                            case 4:
                                UnLimit_Map[UnityEngine.Random.Range(3, 6)].SetActive(true);
                                break;
                        }
                        break;
                    case 3:
                        switch ((int)GMNewStageSelect._psiStageLevel) {
                            case 1:
                                UnLimit_Map[6].SetActive(true);
                                break;
                            case 2:
                                UnLimit_Map[7].SetActive(true);
                                break;
                            case 3:
                                UnLimit_Map[8].SetActive(true);
                                break;
                            case 4:
                                UnLimit_Map[UnityEngine.Random.Range(6, 9)].SetActive(true);
                                break;
                        }
                        break;
                }
                #endregion
                break;
            case "daily":
                AllMapHidden();
                // The daily level is 1-based, so level 3 activates UnLimit_Map[2].
                UnLimit_Map[(int)GMNewDailySelect._psiDayLevel - 1].SetActive(true);

                break;
            case "UnLimit":
                AllMapHidden();
                UnLimit_Map[0].SetActive(true);
                break;
            case "battle":
                AllMapHidden();
                // Random.Range(0, 9) returns 0 to 8, so battle can land on any of the first nine
                // maps.
                ObscuredInt _mapNum = UnityEngine.Random.Range(0, 9);
                UnLimit_Map[(int)_mapNum].SetActive(true);
                break;
        }
        #endregion

        #region - 플레이어 스킬 이미지 입력 -
        // The "{0:0#}" format pads values to two digits. Kind 3 with weapon 12 gives sprite names
        // "W_03_J", "W_03_12_N", and "W_03_12_S1" through "W_03_12_S4".
        PlayerWeaponSkills[0].GetComponent<UISprite>().spriteName = "W_" + string.Format("{0:0#}", GMNewHome._selectedPlayerKind) + "_J";
        PlayerWeaponSkills[1].GetComponent<UISprite>().spriteName = "W_" + string.Format("{0:0#}", GMNewHome._selectedPlayerKind) + "_" + string.Format("{0:0#}", GMNewHome._selectedPlayerWeapon) + "_N";
        PlayerWeaponSkills[2].GetComponent<UISprite>().spriteName = "W_" + string.Format("{0:0#}", GMNewHome._selectedPlayerKind) + "_" + string.Format("{0:0#}", GMNewHome._selectedPlayerWeapon) + "_S1";
        PlayerWeaponSkills[3].GetComponent<UISprite>().spriteName = "W_" + string.Format("{0:0#}", GMNewHome._selectedPlayerKind) + "_" + string.Format("{0:0#}", GMNewHome._selectedPlayerWeapon) + "_S2";
        PlayerWeaponSkills[4].GetComponent<UISprite>().spriteName = "W_" + string.Format("{0:0#}", GMNewHome._selectedPlayerKind) + "_" + string.Format("{0:0#}", GMNewHome._selectedPlayerWeapon) + "_S3";
        PlayerWeaponSkills[5].GetComponent<UISprite>().spriteName = "W_" + string.Format("{0:0#}", GMNewHome._selectedPlayerKind) + "_" + string.Format("{0:0#}", GMNewHome._selectedPlayerWeapon) + "_S4";
        #endregion

        #region - 스테이지 Gate 열린 정보 저장 변수(리셋) -
        // The gate-opened flags and the boss-dead flag start each run cleared.
        stageGateTrigger1 = false;
        stageGateTrigger2 = false;

        _isBossDead = false;
        #endregion

        #region - 플레이어 정보, 기타 버튼 정보 리셋 -
        _isPlayerInfoComplete = false;
        _isBattlePlayerInfoComplete = false;
        _autoAttackON = false;
        _timeScale2xOn = false;

        // Battle is the only mode that begins with auto attack already on; every other mode starts
        // with it off.
        if (GMNewItemSelect._pssModeName == "battle") {
            _autoAttackON = true;
        }
        #endregion

        #region - 도전모험 -
        if (GMNewItemSelect._pssModeName == "UnLimit") {
            #region - 레벨별 골드 -
            // Gold is assigned only for levels 1, 11, 21, 31, 41 and 51. Any other UnLimit level
            // leaves _goldNum at its prior value, while non-UnLimit modes reset it to 0.
            switch ((int)GMNewUnLimitStageRank._psiSelectedLevel) {
                case 1:
                    _goldNum = 100;
                    break;
                case 11:
                    _goldNum = 1500;
                    break;
                case 21:
                    _goldNum = 3000;
                    break;
                case 31:
                    _goldNum = 5000;
                    break;
                case 41:
                    _goldNum = 7000;
                    break;
                case 51:
                    _goldNum = 9000;
                    break;
            }
            #endregion
        }
        else {
            _goldNum = 0;
        }
        #endregion

        #region - Mobile 체크하기 -
        // Android and iOS players count as mobile; every other runtime platform, including the
        // editor, does not.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            _isMobile = true;
        }
        else {
            _isMobile = false;
        }
        #endregion

        _effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<EffectManager_old>();
        StageTalkData = gameObject.GetComponent<NewStageTalkData>();

        #region - 적 HP 바 , 보상 정보 -
        if (GMNewItemSelect._pssModeName != "battle") {
            EnemyArea.SetActive(false);
        }
        #endregion

        // The gate objects are looked up by tag only in story, stage and daily modes. UnLimit and
        // battle leave Gate1Temp and Gate2Temp untouched.
        if (GMNewItemSelect._pssModeName != "UnLimit" && GMNewItemSelect._pssModeName != "battle") {
            Gate1Temp = GameObject.FindGameObjectWithTag("Gate1");
            Gate2Temp = GameObject.FindGameObjectWithTag("Gate2");
        }

        #region - 무제한 던전, 전장일 경우 캐릭터 생성 정보가 다르다 -
        #region - Player 생성1 -
        // All five modes load the same prefab path, for example "NewPlayer/Player03_12" for kind 3
        // and weapon 12. The branches differ only in which HUD parts they show: story hides the
        // auto area, UnLimit adds the time-scale area, and battle hides the no-auto image.
        switch ((string)GMNewItemSelect._pssModeName) {
            case "story":
                PlayerName = string.Format("Player{0:0#}_{1:0#}", GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon);
                playerTemp = Instantiate(Resources.Load("NewPlayer/" + PlayerName, typeof(GameObject))) as GameObject;
                if (PlayerAutoArea != null) {
                    PlayerAutoArea.SetActive(false);
                }
                break;
            case "stage":
                PlayerName = string.Format("Player{0:0#}_{1:0#}", GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon);
                playerTemp = Instantiate(Resources.Load("NewPlayer/" + PlayerName, typeof(GameObject))) as GameObject;

                PlayerImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}", (int)GMNewHome._selectedPlayerKind);
                JoyCharImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}", (int)GMNewHome._selectedPlayerKind);
                PlayerAutoArea.SetActive(true);
                NoSelectAutoImg.SetActive(true);
                break;
            case "daily":
                PlayerName = string.Format("Player{0:0#}_{1:0#}", GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon);
                playerTemp = Instantiate(Resources.Load("NewPlayer/" + PlayerName, typeof(GameObject))) as GameObject;

                PlayerImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}", (int)GMNewHome._selectedPlayerKind);
                JoyCharImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}", (int)GMNewHome._selectedPlayerKind);
                PlayerAutoArea.SetActive(true);
                NoSelectAutoImg.SetActive(true);
                break;
            case "UnLimit":
                PlayerName = string.Format("Player{0:0#}_{1:0#}", GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon);
                playerTemp = Instantiate(Resources.Load("NewPlayer/" + PlayerName, typeof(GameObject))) as GameObject;

                PlayerImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}", (int)GMNewHome._selectedPlayerKind);
                JoyCharImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}", (int)GMNewHome._selectedPlayerKind);
                PlayerAutoArea.SetActive(true);
                NoSelectAutoImg.SetActive(true);
                TimeScaleArea.SetActive(true);
                NoSelectScaleImg.SetActive(true);
                break;
            case "battle":
                PlayerName = string.Format("Player{0:0#}_{1:0#}", GMNewHome._selectedPlayerKind, GMNewHome._selectedPlayerWeapon);
                playerTemp = Instantiate(Resources.Load("NewPlayer/" + PlayerName, typeof(GameObject))) as GameObject;

                PlayerImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}", (int)GMNewHome._selectedPlayerKind);
                JoyCharImg.GetComponent<UISprite>().spriteName = "Play_Char_" + string.Format("{0:00}", (int)GMNewHome._selectedPlayerKind);
                PlayerAutoArea.SetActive(true);
                NoSelectAutoImg.SetActive(false);
                break;
        }
        #endregion
        // The player is parented first so that the scale and position set next are relative to
        // PlayerObj. Assigning Transform.parent keeps the world pose, so the local values must be
        // reset afterwards.
        playerTemp.transform.parent = PlayerObj;
        playerTemp.transform.localScale = Vector3.one;
        #region - Player 위치 정보 -
        // UnLimit places the player at local x 40, battle at 0, and every other mode at 7.
        if (GMNewItemSelect._pssModeName == "UnLimit") {
            playerTemp.transform.localPosition = new Vector3(40, 0, 0);
        }
        else if (GMNewItemSelect._pssModeName == "battle") {
            playerTemp.transform.localPosition = new Vector3(0, 0, 0);
        }
        else {
            playerTemp.transform.localPosition = new Vector3(7, 0, 0);
        }
        #endregion
        // PlayerCtrl is taken from the new instance, so it refers to the player created in this
        // Awake.
        PlayerCtrl = playerTemp.GetComponent<NewPlayerController>();
        #endregion

        #region - 펫 생성 -
        // A pet is created only when a pet name is set. It is placed after the player because its
        // x is derived from the player's local x.
        if (GMNewHome._pssPetName != string.Empty && GMNewHome._pssPetName != null) {
            PetTemp = Instantiate(Resources.Load("NewPet/" + GMNewHome._pssPetName, typeof(GameObject))) as GameObject;
            PetTemp.name = GMNewHome._pssPetName;
            PetTemp.transform.parent = PlayerObj;

            #region - 펫 이동방식에 따른 위치값 -
            // Move kind "f" raises the pet to y 4.5 and "w" sets y to -1. Any other kind keeps the
            // previous _petPosY.
            switch ((string)GMNewHome._pssPetMoveKind) {
                case "f":
                    _petPosY = 4.5f;
                    break;
                case "w":
                    _petPosY = -1;
                    break;
            }
            #endregion

            // The pet sits 3 units behind the player. In a stage with a flying pet, the player at
            // x 7 puts the pet at (4, 4.5, 0).
            PetTemp.transform.localPosition = new Vector3(playerTemp.transform.localPosition.x - 3, _petPosY, 0);
        }
        #endregion

        // 전장의 몬스터 셋팅
        if (GMNewItemSelect._pssModeName == "battle") {
            // StartCoroutine runs the coroutine right away up to its first yield, so battle
            // monster setup begins inside Awake.
            StartCoroutine(BattleMonsterSetting());
        }

        #region - 콤보 디스프레이 숨기기 -
        ComboDisplay.SetActive(false);
        if (GMNewItemSelect._pssModeName == "battle") {
            BattleComboDisplay.SetActive(false);
        }
        #endregion

        #region - 스테이지 정보 리셋 -
        // When the road objects exist, each run starts with the first road visible and the other
        // two hidden.
        if (StageRoad_01 != null) {
            StageRoad_01.SetActive(true);
            StageRoad_02.SetActive(false);
            StageRoad_03.SetActive(false);
        }
        #endregion

        #region - 아이템 버튼 끄기 -
        // Outside battle, the first four item buttons are hidden, reusing the counter declared
        // above.
        if (GMNewItemSelect._pssModeName != "battle") {
            for (i = 0; i < 4; i++) {
                Aitems[(int)i].SetActive(false);
            }
        }
        #endregion

        StartCoroutine(PetFuncInfo());

        // UnLimit starts its own action process with the argument 3. Battle starts no action
        // process here, and the other modes share UserActionProcess.
        if (GMNewItemSelect._pssModeName == "UnLimit") {
            StartCoroutine(UserUnLimitActionProcess(3));
        }
        else if (GMNewItemSelect._pssModeName == "battle") {

        }
        else {
            StartCoroutine(UserActionProcess());
        }

        #region - 모드에 따른 코루틴 호출 -
        // Each mode starts its own info work: server lookups for story and daily, while stage also
        // writes its ID and colors StageInfoLB directly.
        if (GMNewItemSelect._pssModeName == "story") {
            StartCoroutine(StoryInfo());
        }
        else if (GMNewItemSelect._pssModeName == "stage") {
            StartCoroutine(StageOneInfo());

            StageInfoLB.text = string.Format("{0}-{1}", GMNewStageSelect._psiStageID1, GMNewStageSelect._psiStageID2);
            #region - 스테이지 레벨별 글자색 표현 -
            switch ((int)GMNewStageSelect._psiStageLevel) {
                case 1:
                    StageInfoLB.color = Color.green;
                    break;
                case 2:
                    StageInfoLB.color = Color.yellow;
                    break;
                case 3:
                    StageInfoLB.color = Color.red;
                    break;
                case 4:
                    StageInfoLB.color = Color.cyan;
                    break;
            }
            #endregion
        }
        else if (GMNewItemSelect._pssModeName == "daily") {
            // Information
            StartCoroutine(DailyInfo());
        }
        else if (GMNewItemSelect._pssModeName == "UnLimit") {
            StageInfoLB.text = string.Format("도전모험 레벨 {0} 단계", _unLimitLevelNum);
        }

        else if (GMNewItemSelect._pssModeName == "battle") {
            StartCoroutine(BattleStartSetting());

            #region - 메세지 출력(RandomProcessMSG) -
            // Random.Range(1, 13) returns 1 to 12, so one of the twelve taunt lines is always
            // chosen.
            switch (UnityEngine.Random.Range(1, 13)) {
                case 1:
                    StageInfoLB.text = "아레스(전투의신)는 나를 선택했다";
                    break;
                case 2:
                    StageInfoLB.text = "곧 내 발 아래에 눕게 될 것이다.";
                    break;
                case 3:
                    StageInfoLB.text = "승리의 기쁨은 꿈도 꾸지마라.";
                    break;
                case 4:
                    StageInfoLB.text = "누가 감히 내게 대항하는가?";
                    break;
                case 5:
                    StageInfoLB.text = "나는 1패도 용납하지 않는다.";
                    break;
                case 6:
                    StageInfoLB.text = "푸하하!! 감히 니놈이 ?!!";
                    break;
                case 7:
                    StageInfoLB.text = "겁쟁이는 썩 꺼저라!";
                    break;
                case 8:
                    StageInfoLB.text = "신의 은충은 오직 나에게만.";
                    break;
                case 9:
                    StageInfoLB.text = "이거 실력차이가 너무 나는군.";
                    break;
                case 10:
                    StageInfoLB.text = "하루 강아지 범 무서운 줄 모르고 덤비는군";
                    break;
                case 11:
                    StageInfoLB.text = "살고 싶다면 무릅을 꿇어라";
                    break;
                case 12:
                    StageInfoLB.text = "살살해줄테니 혼심의 힘으로 덤벼라";
                    break;
            }
            #endregion
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Turns off every map so that the caller can switch on exactly one. Awake calls it before each
    /// map choice except story.
    /// </summary>
    void AllMapHidden() {
        for (ObscuredInt iMap = 0; iMap < UnLimit_Map.Length; iMap++) {
            UnLimit_Map[(int)iMap].SetActive(false);
        }
    }

    #region - 배틀 시작시 정보 셋팅하기 -
    /// <summary>
    /// Sends the account ID, character and battle selection to the battle-start endpoint and waits
    /// for the reply. The first "UserInfo" row's battle_no becomes _battlePlayNo; an empty array
    /// stores 0. A failed request shows error message 00002 and calls TimeManager(false), where
    /// Awake had called it with true. Convert.ToInt32 throws if battle_no is not numeric.
    /// </summary>
    IEnumerator BattleStartSetting() {
        WWWForm _form = new WWWForm();
        _form.AddField("id", (string)GMNewHome._googleID);
        _form.AddField("char_id", (int)GMNewHome._selectedPlayerKind);
        _form.AddField("battle_id", (string)GMNewBattleRank._pssBattleID);
        _form.AddField("battle_level_id", (int)GMNewBattleRank._psiBattleLevelID);
        _form.AddField("battle_char_id", (int)GMNewBattleRank._psiBattleCharID);

        // The endpoint URL is appended to the base address held in GMNewIntro.HTTP_IP_VerCheck.
        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_UserBattleStart_UIS.asp", _form);
        yield return _www;

        if (_www.error == null) {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            int _count = _UserInfo.Count;
            if (_count != 0) {
                JsonData _User = _UserInfo[0];
                _battlePlayNo = Convert.ToInt32(_User["battle_no"].ToString());
            }
            else {
                _battlePlayNo = 0;
            }
        }
        else {
            Debug.Log(_thisTag + " 오류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessagePanel.SetActive(true);
            TimeManager(false);
        }
    }
    #endregion

    #region - 스토리 정보 -
    /// <summary>
    /// Looks up the story title and its reward for the selected character and story ID, and fills
    /// the result panel. The loading panel is shown at the start and hidden on both success and
    /// failure. An empty result only logs a message and leaves the panel's previous contents.
    /// </summary>
    IEnumerator StoryInfo() {
        LoadingPanel.SetActive(true);

        WWWForm _form = new WWWForm();
        _form.AddField("char_id", (int)GMNewHome._selectedPlayerKind);
        _form.AddField("story_id", (int)GMStoryStageSelect._storyID);

        WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_StoryKindTitleRewardInfo_S.asp", _form);
        yield return _www;

        // These defaults apply only if no row arrives; in that case they are never shown, because
        // the panel is written only inside the row branch.
        string _storyRewardImg = string.Empty;
        int _storyRewardKind = 0;
        int _storyRewardCnt = 0;

        if (_www.error == null) {
            JsonData _Json = JsonMapper.ToObject(_www.text);
            JsonData _UserInfo = _Json["UserInfo"];

            int _count = _UserInfo.Count;
            if (_count != 0) {
                JsonData _User = _UserInfo[0];
                _StoryTitle = _User["story_title"].ToString();
                _storyRewardKind = Convert.ToInt32(_User["story_reward_kind"].ToString());
                _storyRewardCnt = Convert.ToInt32(_User["story_reward_cnt"].ToString());
                _storyRewardImg = _User["story_reward_img"].ToString();

                if (_storyRewardKind <= 4) {
                    ResultsImg_S.spriteName = _storyRewardImg;
                    ResultsImg_S.gameObject.SetActive(true);
                    ResultsImg_I.gameObject.SetActive(false);
                    ResultsImg_M.gameObject.SetActive(false);
                }
                else if (_storyRewardKind == 5) {
                    ResultsImg_I.spriteName = _storyRewardImg;
                    ResultsImg_S.gameObject.SetActive(false);
                    ResultsImg_I.gameObject.SetActive(true);
                    ResultsImg_M.gameObject.SetActive(false);
                }
                else if (_storyRewardKind == 6) {
                    ResultsImg_M.spriteName = _storyRewardImg;
                    ResultsImg_S.gameObject.SetActive(false);
                    ResultsImg_I.gameObject.SetActive(false);
                    ResultsImg_M.gameObject.SetActive(true);
                }

                // The reward count is written for every received row, whatever the reward kind.
                ResultsLB.text = _storyRewardCnt.ToString();
            }
            else {
                Debug.Log(_thisTag + "] StoryInfo : 정보 없음");
            }
            // On success the loading panel is hidden even when no row came back, so the scene
            // never stays behind it.
            LoadingPanel.SetActive(false);
        }
        else {
            Debug.Log(_thisTag + "] 요류 : " + _www.error);
            MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
            MessagePanel.SetActive(true);
            LoadingPanel.SetActive(false);
        }
    }
    #endregion
}
