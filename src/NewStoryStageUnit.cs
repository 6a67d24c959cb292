/*
 * One story entry on the story select screen. StoryStageSetting fills its texts, level and reward
 * count, and keeps the story id, the required level and the first-play flag. A click checks the
 * first-play flag, then the character level against GMStoryStageSelect.char_level, and either
 * failure plays the alert sound and shows a toast. On success the click writes the story id and
 * both scene names into GMStoryStageSelect and then calls ItemSelectSceneMove.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 스토리 선택 화면의 스토리 하나
public class NewStoryStageUnit : MonoBehaviour {
	#region public
	public UISprite StoryImg;
	public UILabel TitleLB;
	public UILabel SubTitleLB;
	public UILabel LevelLB;
	public UILabel RewardCntLB;
	public GameObject RewardCompleteImg;
	#endregion
	#region private
	private GMStoryStageSelect GMStoryStageSelect;
	private ObscuredInt _storyID;
	private ObscuredInt _storyLevel;		// 플레이 가능한 캐릭터 레벨
	private ObscuredBool _isFirstPlay;		// 스토리 1을 아직 플레이하지 않음
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewStoryStageUnit]";

	void Awake () {
		GMStoryStageSelect = GameObject.FindGameObjectWithTag("GM").GetComponent<GMStoryStageSelect>();
	}

	public void StoryStageSetting(ObscuredInt _tempStoryID, ObscuredString _tempTitle, ObscuredString _tempSubTitle, ObscuredInt _tempLevel,
	                              ObscuredString _tempImgName, ObscuredInt _tempRewardKind, ObscuredInt _tempRewardID, ObscuredInt _tempRewardCnt,
	                              ObscuredString _tempUserRewardYN, ObscuredBool _tempIsFirstPlay){
		_storyID = _tempStoryID;
		_storyLevel = _tempLevel;
		_isFirstPlay = _tempIsFirstPlay;

		StoryImg.spriteName = _tempImgName;
		TitleLB.text = _tempTitle;
		SubTitleLB.text = _tempSubTitle;
		LevelLB.text = string.Format("Lv.{0}", _tempLevel);
		RewardCntLB.text = string.Format("x{0}", _tempRewardCnt);
		// Only the exact value "y" shows the reward-received mark.
		RewardCompleteImg.SetActive(_tempUserRewardYN == "y");
	}

	// 스토리 선택 : 스토리 씬 이름 "102_StoryStage{캐릭터:00}_{스토리:00}"
	public void OnClick(){
		// The first-play check comes before the level check, so a story blocked for both reasons
		// shows only the first-play toast.
		if(_isFirstPlay) {
			PeltaTixSound.instance.ESE_COMM_ALERT.Play();
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("스토리 1을 먼저 플레이 해주세요", 1);
			return;
		}
		// The required level is inclusive: a level 5 character may play a level 5 story, but a
		// level 4 character may not.
		if(GMStoryStageSelect.char_level < _storyLevel) {
			PeltaTixSound.instance.ESE_COMM_ALERT.Play();
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification(string.Format("레벨 {0} 이상 플레이 할 수 있습니다", _storyLevel), 1);
			return;
		}
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		GMStoryStageSelect._storyID = _storyID;
		// Both numbers are zero-padded to two digits. Player kind 2 with story 7 gives "02_07" and
		// the scene "102_StoryStage02_07". Both names are set before ItemSelectSceneMove is
		// called.
		GMStoryStageSelect._storyStageName = string.Format("{0:00}_{1:00}", (int)GMNewHome._selectedPlayerKind, (int)_storyID);
		GMStoryStageSelect._storyStageSceneName = "102_StoryStage" + GMStoryStageSelect._storyStageName;
		GMStoryStageSelect.ItemSelectSceneMove();
	}
}
