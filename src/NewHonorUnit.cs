/*
 * Shows one honor ranking row with a title, name and score, and turns on one of three character
 * images picked by ID.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewHonorUnit : MonoBehaviour {
	#region public
	public GameObject CharAImg;
	public GameObject CharMImg;
	public GameObject CharKImg;
	public UILabel TitleLB;
	public UILabel NameLB;
	public UILabel ScoreLB;
	#endregion
	#region private
	private ObscuredString _playerImg;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewHonorUnit]";

	/// <summary>
	/// All three images start hidden, so an ID outside 1–3 shows none. HonorSetting only turns an
	/// image on, so a second call can leave two images visible.
	/// </summary>
	void Awake () {
		CharAImg.SetActive(false);
		CharMImg.SetActive(false);
		CharKImg.SetActive(false);
	}
	// ItemList를 등록해주는 부분
	public void HonorSetting(ObscuredString _tempTitle, ObscuredString _tempName, ObscuredInt _tempScore, ObscuredInt _tempCharID){
		TitleLB.text = _tempTitle;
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
