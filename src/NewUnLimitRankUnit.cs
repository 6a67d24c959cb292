using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 도전모험 랭킹 한 줄 (점수 : 최고 점수), 결투장 랭킹 한 줄
public class NewUnLimitRankUnit : MonoBehaviour {
	#region public
	public UILabel RankNumLB;
	public UISprite CharImg;
	public UILabel LevelLB;
	public UILabel NameLB;
	public UILabel ScoreLB;
	public GameObject MyRankBG;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewUnLimitRankUnit]";

	public void ItemSetting(ObscuredInt _tempRank, ObscuredInt _tempCharID, ObscuredInt _tempLevelID, ObscuredString _tempName, ObscuredInt _tempScore, bool _isMine){
		RankNumLB.text = _tempRank.ToString();
		// 1 궁수, 2 법사, 3 기사 (그 외는 궁수 이미지)
		switch((int)_tempCharID){
		case 2:
			CharImg.spriteName = "Play_Char_02";
			break;
		case 3:
			CharImg.spriteName = "Play_Char_03";
			break;
		default:
			CharImg.spriteName = "Play_Char_01";
			break;
		}
		LevelLB.text = "Lv." + _tempLevelID;
		NameLB.text = _tempName;
		ScoreLB.text = _tempScore.ToString();
		MyRankBG.SetActive(_isMine);
	}
}
