/*
 * Reward button inside a mission row. BtnSetting records which mission it claims, and a click asks
 * GMNewMission for that mission's reward only when the parent row is marked complete.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewMissionRewardBtn : MonoBehaviour {
	#region private
	private GMNewMission GMNewMission;
	private ObscuredString _missionKind;
	private ObscuredInt _missionKindID;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewMissionRewardBtn]";

	void Awake () {
		GMNewMission = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewMission>();
	}

	public void BtnSetting(string _tempKind, ObscuredInt _tempMissionKindID){
		_missionKind = _tempKind;
		_missionKindID = _tempMissionKindID;
	}

	// 보상 받기 : 미션을 달성한 경우에만
	public void OnClick(){
		// The flag is read from the nearest NewMissionUnit above this object, so the button has to
		// sit under one. An unfinished mission plays the alert sound, shows a toast and returns
		// without calling the GM.
		if(!GetComponentInParent<NewMissionUnit>()._isComplete) {
			PeltaTixSound.instance.ESE_COMM_ALERT.Play();
			SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("미션을 달성하면 보상을 받을 수 있습니다", 1);
			return;
		}
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		GMNewMission.MissionReward(_missionKind, _missionKindID);
	}
}
