/*
 * Holds the game's option flags and sound volumes as static values, which keep their defaults
 * until LoadOption finds saved ones. SaveOption writes every value to PlayerPrefs, sets the
 * WFAN_Option marker and flushes. LoadOption reads the values back only when that marker exists.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 게임관리 설정값 저장 (PlayerPrefs)
public static class NewSaveData {
	public static ObscuredInt _psiDisplayOffProtect = 1;	// 화면 꺼짐 방지 (0:off, 1:on)
	public static ObscuredInt _psiVibration = 1;			// 진동
	public static ObscuredInt _psiPushAlram = 1;			// 푸시알림
	public static ObscuredInt _psiChallengeDP = 0;			// 도전던전 입장확인
	public static ObscuredInt _psiBGMSound = 1;				// BGM
	public static ObscuredInt _psiEffectSound = 1;			// 효과음
	public static ObscuredFloat SoundBGMVolume = 1.0f;
	public static ObscuredFloat SoundCSEVolume = 0.8f;
	public static ObscuredFloat SoundMSEVolume = 0.8f;
	public static ObscuredFloat SoundESEVolume = 1.0f;

	// 저장된 설정값이 있으면 불러오고 true, 없으면 기본값 그대로 false
	public static bool LoadOption() {
		// Without the marker nothing is read and every field keeps its current value, which at
		// start-up is the default above.
		if(!PlayerPrefs.HasKey("WFAN_Option")) {
			return false;
		}
		// A key that is missing even though the marker exists reads as the PlayerPrefs default of
		// 0, not as the field's initial value. The same holds for the volumes with 0.0.
		_psiDisplayOffProtect = PlayerPrefs.GetInt("WFAN_DisplayOffProtect");
		_psiVibration = PlayerPrefs.GetInt("WFAN_Vibration");
		_psiPushAlram = PlayerPrefs.GetInt("WFAN_PushAlram");
		_psiChallengeDP = PlayerPrefs.GetInt("WFAN_ChallengeDP");
		_psiBGMSound = PlayerPrefs.GetInt("WFAN_BGMSound");
		_psiEffectSound = PlayerPrefs.GetInt("WFAN_EffectSound");
		SoundBGMVolume = PlayerPrefs.GetFloat("WFAN_BGMVolume");
		SoundCSEVolume = PlayerPrefs.GetFloat("WFAN_CSEVolume");
		SoundMSEVolume = PlayerPrefs.GetFloat("WFAN_MSEVolume");
		SoundESEVolume = PlayerPrefs.GetFloat("WFAN_ESEVolume");
		return true;
	}

	/// <summary>
	/// Converts each obscured field to a plain int or float for PlayerPrefs and always returns
	/// true.
	/// </summary>
	public static bool SaveOption() {
		PlayerPrefs.SetInt("WFAN_DisplayOffProtect", _psiDisplayOffProtect);
		PlayerPrefs.SetInt("WFAN_Vibration", _psiVibration);
		PlayerPrefs.SetInt("WFAN_PushAlram", _psiPushAlram);
		PlayerPrefs.SetInt("WFAN_ChallengeDP", _psiChallengeDP);
		PlayerPrefs.SetInt("WFAN_BGMSound", _psiBGMSound);
		PlayerPrefs.SetInt("WFAN_EffectSound", _psiEffectSound);
		PlayerPrefs.SetFloat("WFAN_BGMVolume", SoundBGMVolume);
		PlayerPrefs.SetFloat("WFAN_CSEVolume", SoundCSEVolume);
		PlayerPrefs.SetFloat("WFAN_MSEVolume", SoundMSEVolume);
		PlayerPrefs.SetFloat("WFAN_ESEVolume", SoundESEVolume);
		PlayerPrefs.SetInt("WFAN_Option", 1);
		// Save writes to disk right away rather than leaving the flush until the application
		// quits.
		PlayerPrefs.Save();
		return true;
	}
}
