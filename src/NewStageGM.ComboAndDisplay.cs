/*
 * Runs the per-frame stage bookkeeping and the stage-start sequence. Update counts down the normal
 * and battle combo windows, refreshes the gold label and play timer once the intro has finished,
 * and sends Escape to the pause handler. AddCombo and BattleAddCombo bump a counter, refill its
 * 2-second window and work out a fatal bonus from the combo tier plus any pets with function ids
 * 9–12. Stage start is a chain: StoryDisplayOnOff starts ShowStoryDisplay, which starts
 * ShowStageStart, whose branch depends on isFirstStory. initEnemyGo then sets up the repeating
 * enemy checks and pet heal calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class NewStageGM : MonoBehaviour {

	/// <summary>
	/// When Escape is pressed, the early return means the gold, timer and combo updates are skipped
	/// for that frame.
	/// </summary>
	void Update(){

		if(Input.GetKeyDown(KeyCode.Escape)) {
			ClickPauseBtn();	
			return;
		}

		// isFirstStory is set to 1 only at the end of the intro in ShowStageStart, so the gold and
		// timer labels stay frozen until then. The "#,###" format adds thousands separators, so
		// 1234567 shows as "1,234,567".
		if(isFirstStory >= 1){
			if(GMNewItemSelect._pssModeName != "battle"){
				GoldLB.text = string.Format(	"{0:#,###}", _goldNum);		
			}
			if(_isPlayEnd == false){				
				PlayTimeCal();	
			}
		}

		// AddCombo refills comboTimer to 2, so the combo survives only while hits land less than 2
		// seconds of scaled time apart. When it expires, the count and the stored bonus are both
		// cleared.
		if(comboTimer <= 0){
			ComboDisplay.SetActive(false);
			comboCount = 0;
			comboTimer = 0;
			_psiCriticalValue = 0;
		}else{
			comboTimer -= Time.deltaTime;
		}

//배틀모드일때
		if(GMNewItemSelect._pssModeName == "battle"){
			// The battle combo window is counted down only in battle mode, so outside battle it
			// never expires on its own.
			if(battleComboTimer <= 0){
				BattleComboDisplay.SetActive(false);
				battleComboCount = 0;
				battleComboTimer = 0;
				_psiBattleCriticalValue = 0;
			}else{
				battleComboTimer -= Time.deltaTime;
			}
		}
	}

	public void AddCombo(){//+ 콤보
		comboCount ++;
		comboTimer = 2;
		ComboDisplay.SetActive(true);
		ComboImgHidden();
		// Only pets whose function id is 9–12 add to the fatal bonus. petCalc counts those slots
		// and petTypeCheck marks which of the three slots qualify.
		int petCalc = 0;
		int[] petTypeCheck = {0, 0, 0};
		if(pet_func_id >= 9 && pet_func_id <= 12){
			petCalc += 1;
			petTypeCheck[0] = 1;
		}
		if(pet_func_id2 >= 9 && pet_func_id2 <= 12){
			petCalc += 1;
			petTypeCheck[1] = 1;
		}
		if(pet_func_id3 >= 9 && pet_func_id3 <= 12){
			petCalc += 1;
			petTypeCheck[2] = 1;
		}

		// Tier bonuses are 0, 5, 10, 15 and 20 at counts up to 10, 50, 100 and 200, and beyond
		// 200. When pets qualify, the tier bonus is added once per qualifying pet rather than once
		// overall. For example, count 30 with two qualifying pets valued 3 and 4 gives
		// (3+5)+(4+5)=17, and the label shows 27%. With no qualifying pet the same count gives 5,
		// shown as 15%.
		_psiCriticalValue = 0;
		if(comboCount <= 10){
			if(petCalc > 0){
				// Slot 0 assigns and the later slots add. Because the value was reset to 0 just
				// above, the result is the same whichever slots qualify.
				if(petTypeCheck[0].Equals(1)){
					_psiCriticalValue = Convert.ToInt32(pet_func_value);
				}
				if(petTypeCheck[1].Equals(1)){
					_psiCriticalValue += Convert.ToInt32(pet_func_value2);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiCriticalValue += Convert.ToInt32(pet_func_value3);	
				}
			}else{
				_psiCriticalValue = 0;	
			}
			ComboCntLB.color = Color.green;
			ComboCntLB.fontSize = 35;
			ComboImg[0].SetActive(true);
			// The label adds a base 10 for display only. The stored _psiCriticalValue holds just
			// the tier and pet part.
			ComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", comboCount, _psiCriticalValue + 10 );
		}else if(comboCount <= 50){
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiCriticalValue = Convert.ToInt32(pet_func_value) + 5;
				}
				if(petTypeCheck[1].Equals(1)){
					_psiCriticalValue += (Convert.ToInt32(pet_func_value2) + 5);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiCriticalValue += (Convert.ToInt32(pet_func_value3) + 5);	
				}
			}else{
				_psiCriticalValue = 5;	
			}
			ComboCntLB.color = Color.yellow;
			ComboCntLB.fontSize = 40;
			ComboImg[1].SetActive(true);
			ComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", comboCount, _psiCriticalValue + 10 );
		}else if(comboCount <= 100){
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiCriticalValue = Convert.ToInt32(pet_func_value) + 10;
				}
				if(petTypeCheck[1].Equals(1)){
					_psiCriticalValue += (Convert.ToInt32(pet_func_value2) + 10);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiCriticalValue += (Convert.ToInt32(pet_func_value3) + 10);	
				}
			}else{
				_psiCriticalValue = 10;	
			}
			ComboCntLB.color = Color.red;
			ComboCntLB.fontSize = 40;
			ComboImg[2].SetActive(true);
			ComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", comboCount, _psiCriticalValue + 10 );
		}else if(comboCount <= 200){
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiCriticalValue = Convert.ToInt32(pet_func_value) + 15;
				}
				if(petTypeCheck[1].Equals(1)){
					_psiCriticalValue += (Convert.ToInt32(pet_func_value2) + 15);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiCriticalValue += (Convert.ToInt32(pet_func_value3) + 15);	
				}
			}else{
				_psiCriticalValue = 15;	
			}
			ComboCntLB.color = Color.red;
			ComboCntLB.fontSize = 45;
			ComboImg[3].SetActive(true);
			ComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", comboCount, _psiCriticalValue + 10 );
		}else{
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiCriticalValue = Convert.ToInt32(pet_func_value) + 20;
				}
				if(petTypeCheck[1].Equals(1)){
					_psiCriticalValue += (Convert.ToInt32(pet_func_value2) + 20);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiCriticalValue += (Convert.ToInt32(pet_func_value3) + 20);	
				}
			}else{
				_psiCriticalValue = 20;	
			}
			ComboCntLB.color = Color.red;
			ComboCntLB.fontSize = 45;
			ComboImg[3].SetActive(true);
			ComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", comboCount, _psiCriticalValue + 10 );
		}
	}

	/// <summary>
	/// Same tiers and arithmetic as AddCombo, but it reads the battle_pet_* fields and writes only
	/// the battle counter, timer, bonus and display.
	/// </summary>
	public void BattleAddCombo(){//+ 콤보
		battleComboCount ++;
		battleComboTimer = 2;
		BattleComboDisplay.SetActive(true);
		BattleComboImgHidden();

		int petCalc = 0;
		int[] petTypeCheck = {0, 0, 0};
		if(battle_pet_func_id >= 9 && battle_pet_func_id <= 12){
			petCalc += 1;
			petTypeCheck[0] = 1;
		}
		if(battle_pet_func_id2 >= 9 && battle_pet_func_id2 <= 12){
			petCalc += 1;
			petTypeCheck[1] = 1;
		}
		if(battle_pet_func_id3 >= 9 && battle_pet_func_id3 <= 12){
			petCalc += 1;
			petTypeCheck[2] = 1;
		}

		_psiBattleCriticalValue = 0;
		if(battleComboCount <= 10){
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiBattleCriticalValue = Convert.ToInt32(battle_pet_func_value);
				}
				if(petTypeCheck[1].Equals(1)){
					_psiBattleCriticalValue += Convert.ToInt32(battle_pet_func_value2);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiBattleCriticalValue += Convert.ToInt32(battle_pet_func_value3);	
				}
			}else{
				_psiBattleCriticalValue = 0;	
			}
			BattleComboCntLB.color = Color.green;
			BattleComboCntLB.fontSize = 35;
			BattleComboImg[0].SetActive(true);
			BattleComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", battleComboCount, _psiBattleCriticalValue + 10 );
		}else if(battleComboCount <= 50){
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiBattleCriticalValue = Convert.ToInt32(battle_pet_func_value) + 5;
				}
				if(petTypeCheck[1].Equals(1)){
					_psiBattleCriticalValue += (Convert.ToInt32(battle_pet_func_value2) + 5);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiBattleCriticalValue += (Convert.ToInt32(battle_pet_func_value3) + 5);	
				}
			}else{
				_psiBattleCriticalValue = 5;	
			}
			BattleComboCntLB.color = Color.yellow;
			BattleComboCntLB.fontSize = 40;
			BattleComboImg[1].SetActive(true);
			BattleComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", battleComboCount, _psiBattleCriticalValue + 10 );
		}else if(battleComboCount <= 100){
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiBattleCriticalValue = Convert.ToInt32(battle_pet_func_value) + 10;
				}
				if(petTypeCheck[1].Equals(1)){
					_psiBattleCriticalValue += (Convert.ToInt32(battle_pet_func_value2) + 10);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiBattleCriticalValue += (Convert.ToInt32(battle_pet_func_value3) + 10);	
				}
			}else{
				_psiBattleCriticalValue = 10;	
			}
			BattleComboCntLB.color = Color.red;
			BattleComboCntLB.fontSize = 40;
			BattleComboImg[2].SetActive(true);
			BattleComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", battleComboCount, _psiBattleCriticalValue + 10 );
		}else if(battleComboCount <= 200){
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiBattleCriticalValue = Convert.ToInt32(battle_pet_func_value) + 15;
				}
				if(petTypeCheck[1].Equals(1)){
					_psiBattleCriticalValue += (Convert.ToInt32(battle_pet_func_value2) + 15);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiBattleCriticalValue += (Convert.ToInt32(battle_pet_func_value3) + 15);	
				}
			}else{
				_psiBattleCriticalValue = 15;	
			}
			BattleComboCntLB.color = Color.red;
			BattleComboCntLB.fontSize = 45;
			BattleComboImg[3].SetActive(true);
			BattleComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", battleComboCount, _psiBattleCriticalValue + 10 );
		}else{
			if(petCalc > 0){
				if(petTypeCheck[0].Equals(1)){
					_psiBattleCriticalValue = Convert.ToInt32(battle_pet_func_value) + 20;
				}
				if(petTypeCheck[1].Equals(1)){
					_psiBattleCriticalValue += (Convert.ToInt32(battle_pet_func_value2) + 20);	
				}
				if(petTypeCheck[2].Equals(1)){
					_psiBattleCriticalValue += (Convert.ToInt32(battle_pet_func_value3) + 20);	
				}
			}else{
				_psiBattleCriticalValue = 20;	
			}
			BattleComboCntLB.color = Color.red;
			BattleComboCntLB.fontSize = 45;
			BattleComboImg[3].SetActive(true);
			BattleComboCntLB.text = string.Format("Combo : {0}\nFatal : {1}%", battleComboCount, _psiBattleCriticalValue + 10 );
		}
	}

	/// <summary>
	/// Hides all four tier images so the caller can then show just the one for the current tier.
	/// The array needs at least four entries.
	/// </summary>
	void ComboImgHidden(){
		for(int i = 0; i < 4; i ++){
			ComboImg[i].SetActive(false);
		}		
	}

	void BattleComboImgHidden(){
		for(int i = 0; i < 4; i ++){
			BattleComboImg[i].SetActive(false);
		}		
	}

	/// <summary>
	/// Seconds are the whole part of the accumulated deltaTime. When they pass 59 the minute goes
	/// up and the accumulator resets to 0, so any fraction past 60 is dropped. The seconds are
	/// recomputed from the reset accumulator on the next frame.
	/// </summary>
	void PlayTimeCal(){
		if(GMNewItemSelect._pssModeName == "UnLimit"){//무한스테이지일경우엔 시 분초
			_playTimeTemp += Time.deltaTime;
			_playTimeSec = (int)_playTimeTemp;
			
			if(_playTimeSec > 59){
				_playTimeMin ++;
				_playTimeTemp = 0;
			}
			// Minutes roll over into hours only in UnLimit mode. In other modes minutes keep
			// climbing past 59, for example "75:03".
			if(_playTimeMin > 59){
				_playTimeHor ++;	
				_playTimeMin = 0;
			}
			
			TimeLB.text = string.Format("{0:00}:{1:00}:{2:00}", _playTimeHor, _playTimeMin, _playTimeSec);
			// _playTime keeps the exact text shown on the label, not a number.
			_playTime = TimeLB.text;
		}else{//일반 스테이지일때에는 분 초 표기
			_playTimeTemp += Time.deltaTime;
			_playTimeSec = (int)_playTimeTemp;
			
			if(_playTimeSec > 59){
				_playTimeMin ++;
				_playTimeTemp = 0;
			}
			
			TimeLB.text = string.Format("{0:00}:{1:00}", _playTimeMin, _playTimeSec);
			_playTime = TimeLB.text;
		}		
	}

	/// <summary>
	/// Passing true requires a non-null _talkObj and _showLB, because ShowStoryDisplay reads
	/// _talkObj.Length and writes _showLB.text. Passing false restores time through
	/// TimeManager(true) and hides the panel.
	/// </summary>
	void StoryDisplayOnOff(bool isDisplay, GameObject StoryDisplayObj, string[] _talkObj = null, UILabel _showLB = null){
		if(isDisplay){
			StartCoroutine(ShowStoryDisplay(StoryDisplayObj, _talkObj, _showLB));
		}else{
			TimeManager(true);
			StoryDisplayObj.SetActive(isDisplay);
		}
	}
	/// <summary>
	/// Each line stays on screen for 0.1 seconds, and TimeManager(false) is called again for every
	/// line. With an empty array the panel is never shown and control goes straight to
	/// ShowStageStart.
	/// </summary>
	IEnumerator ShowStoryDisplay(GameObject StoryDisplayObj, string[] _talkObj, UILabel _showLB){
		if(_talkObj.Length > 0){
			StoryDisplayObj.SetActive(true);
			for(int _i = 0; _i < _talkObj.Length; _i++){
				_showLB.text = _talkObj[_i];
				TimeManager(false);
				yield return new WaitForSeconds(.1f);
			}
			StoryDisplayOnOff(false, StoryDisplayObj);
		}
		StartCoroutine(ShowStageStart());
	}

	/// <summary>
	/// Branches on isFirstStory. At 0 it plays the intro and ends by setting 1. At 1 it starts
	/// CheckEnemy every second and sets 2. At 2 it calls PlayerWin.
	/// </summary>
	IEnumerator ShowStageStart(){//스테이지 시작 알림 보여줌
		if(isFirstStory == 0){
			StageAURDisplayPanel.SetActive(false);
			// Turns on StageNoTouchPanel, which blocks input for the whole intro until
			// TouchPanelOnOff(false) below.
			TouchPanelOnOff(true);
			switch(GMNewItemSelect._pssModeName){
			case "story":
				StartCoroutine(MonsterSetting(0));
				break;
			case "stage":
				StartCoroutine(MonsterSetting2(0));
				UnLimitLevelArea.SetActive(true);
				// In stage and daily modes the level-progress bar starts at a fill of 0.33.
				UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 0.33f;
				break;
			case "daily":
				StartCoroutine(MonsterSetting3(0));
				UnLimitLevelArea.SetActive(true);
				UnLimitLocationFG.GetComponent<UISprite>().fillAmount = 0.33f;
				break;
			case "UnLimit":
				StartCoroutine(MonsterSetting4(0));
				break;
			case "battle":
				break;
			}

			// In battle mode the effect camera runs for 8 seconds, then the main camera returns
			// and there is a 0.5-second pause before the zoom.
			if(GMNewItemSelect._pssModeName == "battle"){
				MainCamera.gameObject.SetActive(false);
				Effect_Camera.gameObject.SetActive(true);
				
				yield return new WaitForSeconds(8);
				
				Effect_Camera.gameObject.SetActive(false);
				MainCamera.gameObject.SetActive(true);
				yield return new WaitForSeconds(.5f);
				
			}
			// Zooms in, waits 1 second, then shows the start panel while zooming out, and hides
			// the panel 1.5 seconds later.
			StartCoroutine(CameraZoom("in", false));
			yield return new WaitForSeconds(1);
			
			StageStartDisplayPanel.SetActive(true);
			StartCoroutine(CameraZoom("out", false));
			
			yield return new WaitForSeconds(1.5f);
			
			StageStartDisplayPanel.SetActive(false);
			TouchPanelOnOff(false);
			Camera.main.GetComponent<NewCameraFollow>().param.orthographicEnabled = false;
			// Battle mode skips initEnemyGo here, so no enemy checks or pet heal repeats are
			// started from this path.
			if(GMNewItemSelect._pssModeName != "battle"){
				initEnemyGo();
			}
			isFirstStory = 1;
		}else if(isFirstStory == 1){
			InvokeRepeating("CheckEnemy", 0f, 1f);
			isFirstStory = 2;
		}else if(isFirstStory == 2){
			PlayerWin();
		}
	}

	/// <summary>
	/// Does nothing unless _isAutoSkill is true. NoSelectAutoImg is visible while auto attack is
	/// off.
	/// </summary>
	public void ClickAutoAttackBtn(){
		if(_isAutoSkill == true){
			if(_autoAttackON){
				NoSelectAutoImg.SetActive(true);
				_autoAttackON = false;
			}else{
				NoSelectAutoImg.SetActive(false);
				_autoAttackON = true;
			}
			AutoSkillBtnDisplay(!_autoAttackON);
		}
	}

	/// <summary>
	/// With true, the skill icons are fully opaque; with false they are dimmed to alpha 100/255.
	/// The caller passes !_autoAttackON, so the icons dim while auto attack is on.
	/// </summary>
	void AutoSkillBtnDisplay(bool _isDisplay){
		for(int i = 0; i < PlayerWeaponSkills.Length; i++){
			if(_isDisplay){
				PlayerWeaponSkills[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
			}else{
				PlayerWeaponSkills[i].GetComponent<UISprite>().color = new Color(1, 1, 1, 100/255f);				
			}
		}
	}

	/// <summary>
	/// TimeManager(true) is called after the flag flips, on both branches.
	/// </summary>
	public void ClickTimeScale2xBtn(){
		if(_timeScale2xOn){
			NoSelectScaleImg.SetActive(true);
			_timeScale2xOn = false;
		}else{
			NoSelectScaleImg.SetActive(false);
			_timeScale2xOn = true;
		}

		TimeManager(true);
	}

	public void TouchPanelOnOff(bool _isDontCheck){
		StageNoTouchPanel.SetActive(_isDontCheck);
	}

	public void StoryDisplaySkip(){
		TimeManager(true);
	}

	/// <summary>
	/// UnLimit mode polls UnLimitCheckEnemy starting after 0.5 seconds. Battle mode starts no
	/// polling. Other modes activate EnemyObjs[enemyObjIndex] and poll CheckEnemy every second
	/// starting after 1 second.
	/// </summary>
	void initEnemyGo(){//몬스터 불러옴
		GoldTimeArea.SetActive(true);
		if(GMNewItemSelect._pssModeName == "UnLimit"){ 
			InvokeRepeating("UnLimitCheckEnemy", .5f, 1f);
		}else if(GMNewItemSelect._pssModeName == "battle"){
			
		}else{
			EnemyObjs[enemyObjIndex].SetActive(true);
			InvokeRepeating("CheckEnemy", 1f, 1f);
		}

		// If any normal pet slot has a function id of 21–24, the HP return call repeats every 10
		// seconds after a 5-second delay. InvokeRepeating finds the method by its name string, so
		// renaming the wrapper would silently stop these calls.
		if((pet_func_id >= 21 && pet_func_id <= 24) || (pet_func_id2 >= 21 && pet_func_id2 <= 24) || (pet_func_id3 >= 21 && pet_func_id3 <= 24)){
			InvokeRepeating("CallPetFuncHPReturn", 5f, 10f);
		}

		if(GMNewItemSelect._pssModeName == "battle"){
			if((battle_pet_func_id >= 21 && battle_pet_func_id <= 24) || (battle_pet_func_id2 >= 21 && battle_pet_func_id2 <= 24) || (battle_pet_func_id3 >= 21 && battle_pet_func_id3 <= 24)){
				InvokeRepeating("CallBattlePetFuncHPReturn", 5f, 10f);
			}
		}

	}

	/// <summary>
	/// These wrappers exist so InvokeRepeating, which takes only a method name on this component,
	/// can reach PetFuncHPReturn on the player controllers.
	/// </summary>
	void CallPetFuncHPReturn(){
		PlayerCtrl.PetFuncHPReturn();	
	}

	void CallBattlePetFuncHPReturn(){
		BattlePlayerCtrl.PetFuncHPReturn();	
	}
}
