/*
 * One stage button on the stage select screen. StageSetting labels it with two numbers, the first
 * taken from GMNewStageSelect._psiStageID1, and switches the lock, clear and present marks from
 * flags where 1 means on. Clicking an open stage stores its number in
 * GMNewStageSelect._psiStageID2 and then calls ItemSelectSceneMove.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 스테이지 선택 화면의 스테이지 버튼 하나
public class NewStageUnit : MonoBehaviour {
	#region public
	public UILabel StageNumLB;
	public UISprite RewardImg;
	public UILabel RewardNameLB;
	public GameObject LockImg;
	public GameObject CompleteImg;
	public GameObject PresentImg;
	#endregion
	#region private
	private GMNewStageSelect GMNewStageSelect;
	private ObscuredInt _stageID2;
	private ObscuredInt _canPlay;			// 1 : 플레이 가능
	private ObscuredString _materialKind;	// 보상 재료 판매가능 여부
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewStageUnit]";

	void Awake () {
		GMNewStageSelect = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewStageSelect>();
	}

	public void StageSetting(ObscuredInt _tempStageID2, ObscuredString _tempRewardName, ObscuredString _tempRewardImgName,
	                         ObscuredInt _tempCanPlay, ObscuredInt _tempCompletePlay, ObscuredInt _tempPresentPlay, ObscuredString _tempMaterialKind){
		_stageID2 = _tempStageID2;
		_canPlay = _tempCanPlay;
		_materialKind = _tempMaterialKind;

		// For example, _psiStageID1 2 and stage 5 show "2-5". The first number is read when
		// StageSetting runs, so it has to be set on the GM beforehand.
		StageNumLB.text = string.Format("{0}-{1}", GMNewStageSelect._psiStageID1, _tempStageID2);
		RewardImg.spriteName = _tempRewardImgName;
		RewardNameLB.text = _tempRewardName;
		// Only the value 1 unlocks the stage. Any other value, 0 included, shows the lock and
		// makes OnClick refuse the click.
		LockImg.SetActive(_tempCanPlay != 1);
		CompleteImg.SetActive(_tempCompletePlay == 1);
		PresentImg.SetActive(_tempPresentPlay == 1);
	}

	// 열린 스테이지만 선택 : 아이템 선택 화면으로
	public void OnClick(){
		if(_canPlay != 1) {
			PeltaTixSound.instance.ESE_COMM_ALERT.Play();
			return;
		}
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		// The stage number is written to the GM before the scene move is called.
		GMNewStageSelect._psiStageID2 = _stageID2;
		GMNewStageSelect.ItemSelectSceneMove();
	}
}
