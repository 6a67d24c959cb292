using UnityEngine;
using UnityEngine.SceneManagement;

// 스킬 미리보기 화면 (24_NewBookSkill): 뒤로가기만 맡고, 미리보기는 _Book 클래스들이 한다
public class GMNewBookSkill : MonoBehaviour {
	public GameObject LoadingPanel;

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
