using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

// 스킬 미리보기 화면 (24_NewBookSkill): 도감에서 고른 캐릭터와 무기의 플레이어를 세우고 뒤로가기를 맡는다.
// 미리보기는 그 플레이어의 _Book 클래스들이 한다.
public class GMNewBookSkill : MonoBehaviour {
	public static ObscuredInt _pssCharID;	// 도감에서 고른 캐릭터 (GMNewBook이 씬을 부르기 전에 넣는다)
	public static ObscuredInt _pssWeaponID;	// 도감에서 고른 무기
	public GameObject LoadingPanel;

	// Awake, so that the player is there before the buttons and the enemy look it up by its tag in their Start.
	void Awake () {
		Instantiate(Resources.Load(string.Format("NewBookPlayer/Player{0:0#}_{1:0#}", (int)_pssCharID, (int)_pssWeaponID), typeof(GameObject)));
	}

	void Update () {
		// 스마트폰 뒤로가기 버튼
		if(Input.GetKeyDown(KeyCode.Escape)) {
			ClickBackBtn();
		}
	}

	// 도감으로
	public void ClickBackBtn () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);
		SceneManager.LoadSceneAsync("20_NewBook");
	}
}
