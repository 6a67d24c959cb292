/*
 * Fills one mission row from values the caller passes in: the title texts, progress as count over
 * total with a matching fill bar, and the reward name with its amount. It also sets _isComplete,
 * which the child reward button reads before it lets a claim through.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 미션 한 줄 (보상 버튼은 자식의 NewMissionRewardBtn)
public class NewMissionUnit : MonoBehaviour {
	#region public
	public UILabel TitleLB;
	public UILabel SubTitleLB;
	public UILabel CompleteCntLB;
	public UISprite CompleteBar;
	public UILabel RewardLB;
	public GameObject RewardBtn;
	public GameObject RewardCompleteImg;
	#endregion
	#region private
	/// <summary>
	/// NonSerialized keeps this public flag out of the Inspector and scene data, so it holds only
	/// what MissionUnitSetting last set.
	/// </summary>
	[System.NonSerialized]
	public bool _isComplete;			// 달성 수치를 채웠는지 (보상 버튼이 확인)
	private ObscuredInt _missionKindID;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewMissionUnit]";

	// 보상 종류 (1 : 행동력, 2 : 감, 3 : 골드, 4 : 포인트, 5 : 카드)
	static readonly string[] REWARD_NAME = { string.Empty, "행동력", "감", "골드", "포인트", "카드" };

	public void MissionUnitSetting(string _tempKind, ObscuredInt _tempMissionKindID, ObscuredString _tempTitle, ObscuredString _tempSubTitle,
	                               ObscuredInt _tempCompleteTotal, ObscuredInt _tempCompleteCnt, ObscuredInt _tempRewardKind,
	                               ObscuredInt _tempRewardKindID, ObscuredInt _tempRewardCnt, ObscuredString _tempRewardComplete){
		_missionKindID = _tempMissionKindID;
		// The mission counts as complete once the count reaches the total, so a total of 0 is
		// always complete.
		_isComplete = _tempCompleteCnt >= _tempCompleteTotal;

		TitleLB.text = _tempTitle;
		SubTitleLB.text = _tempSubTitle;
		CompleteCntLB.text = string.Format("{0} / {1}", _tempCompleteCnt, _tempCompleteTotal);
		// The fill is count divided by total, capped at 1. For example, 3 of 4 gives 0.75 and 6 of
		// 4 gives 1. A zero total fills the bar fully instead of dividing by zero.
		CompleteBar.fillAmount = _tempCompleteTotal > 0 ? Mathf.Min(1f, (float)_tempCompleteCnt / _tempCompleteTotal) : 1f;
		// A reward kind outside 1 to 5 prints no name, only the amount. The amount gets thousands
		// separators, so kind 3 with 12000 shows "골드 12,000".
		RewardLB.text = string.Format("{0} {1:#,##0}", (_tempRewardKind >= 1 && _tempRewardKind <= 5) ? REWARD_NAME[_tempRewardKind] : string.Empty, (int)_tempRewardCnt);

		// 보상을 받은 미션은 보상 버튼 대신 완료 표시
		RewardBtn.SetActive(_tempRewardComplete == "n");
		// A value other than "y" or "n" hides both the button and the completion mark.
		RewardCompleteImg.SetActive(_tempRewardComplete == "y");
	}
}
