/*
 * Shows today's day dungeon and sends the player on to item selection with a chosen difficulty.
 * Awake marks the mode "daily" for GMNewItemSelect, resets the difficulty and maps today to 1..7,
 * which Start uses to title the screen. A difficulty button stores its level and the stage scene
 * name in statics before loading the item-select scene, which reads them from there.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

// 요일던전 선택 화면 (300_DailySelect) : 오늘 요일의 던전을 난이도별로 입장
public class GMNewDailySelect : MonoBehaviour {
	// 난이도
	public static class DayLevel {
		public const int NON = 0, EASY = 1, NORMAL = 2, HARD = 3;
	}

	[NonSerialized]
	public static ObscuredInt _psiDayID;		// 요일 (1 월요일 ~ 7 일요일)
	[NonSerialized]
	public static ObscuredInt _psiDayLevel = DayLevel.NON;
	[NonSerialized]
	public static ObscuredString _pssDaySceneName;

	public UILabel DayTitleLB;
	public GameObject LoadingPanel;

	void Awake () {
		GMNewItemSelect._pssModeName = "daily";

		// Time.timeScale is global and survives scene loads, so it is set back to normal speed
		// here.
		Time.timeScale = 1;
		// DayOfWeek : 일요일 0 ~ 토요일 6
		_psiDayID = DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Now.DayOfWeek;
		// Cleared so that no earlier difficulty carries into this visit; it stays NON until a
		// difficulty button is pressed.
		_psiDayLevel = DayLevel.NON;
	}

	void Start () {
		// Index 0 is blank so that the array lines up with _psiDayID's 1..7; for example, day 7
		// gives the Sunday name.
		string[] _dayNames = { "", "월요일", "화요일", "수요일", "목요일", "금요일", "토요일", "일요일" };
		DayTitleLB.text = _dayNames[_psiDayID] + " 던전";
	}

	void Update () {
		// 스마트폰 뒤로가기 버튼
		if(Input.GetKeyDown(KeyCode.Escape)) {
			ClickBackBtn();
		}
	}

	// 난이도 선택 (EasyTitle, NormalTitle, HardTitle) 후 아이템 선택으로
	public void ClickDayLevelBtn (GameObject DayLevelTitle) {
		switch(DayLevelTitle.name) {
		case "EasyTitle" : _psiDayLevel = DayLevel.EASY; break;
		case "NormalTitle" : _psiDayLevel = DayLevel.NORMAL; break;
		case "HardTitle" : _psiDayLevel = DayLevel.HARD; break;
		// Any other object name changes nothing, loads nothing and plays no click sound.
		default : return;
		}
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);

		// The stage scene is only stored here for a later scene; only the item-select scene is
		// loaded now.
		_pssDaySceneName = "302_DailyStage";
		SceneManager.LoadSceneAsync("101_ItemSelect");
	}

	public void ClickBackBtn () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);
		SceneManager.LoadSceneAsync("01_NewHomeScene");
	}
}
