/*
 * Character id 1, 2 or 3 shows CharAImg, CharMImg or CharKImg. ItemSetting only ever turns images
 * on, so it relies on Awake having hidden all three first.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One row of the challenge-mode result ranking (NewStageGM.UnLimitPlayResultRank).
/// </summary>
public class NewResultUnLimitRankUnit : MonoBehaviour {
	#region public
	public UILabel RankLB;
	public GameObject CharAImg;
	public GameObject CharMImg;
	public GameObject CharKImg;
	public UILabel NameLB;
	public UILabel ScoreLB;
	#endregion

	/// <summary>
	/// Any other id leaves every image hidden. A second ItemSetting call on the same row keeps the
	/// earlier image visible as well.
	/// </summary>
	void Awake () {
		CharAImg.SetActive(false);
		CharMImg.SetActive(false);
		CharKImg.SetActive(false);
	}

	public void ItemSetting(ObscuredInt _tempRank, ObscuredInt _tempCharID, ObscuredString _tempName, ObscuredInt _tempScore){
		RankLB.text = _tempRank.ToString();
		switch(_tempCharID){
		case 1:
			CharAImg.SetActive(true);
			break;
		case 2:
			CharMImg.SetActive(true);
			break;
		case 3:
			CharKImg.SetActive(true);
			break;
		}
		NameLB.text = _tempName;
		ScoreLB.text = _tempScore.ToString();
	}
}
