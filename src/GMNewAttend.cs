using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

// 출석체크 화면 (85_NewAttend)
public class GMNewAttend : MonoBehaviour {
	public GameObject LoadingPanel;

	public static ObscuredString _pssAttendBeforeSceneName;	// 출석체크로 오기 전 씬

	void Update () {
		// 스마트폰 뒤로가기 버튼
		if(Input.GetKeyDown(KeyCode.Escape)) {
			ClickBackBtn();
		}
	}

	// 전 씬으로 (없으면 홈)
	public void ClickBackBtn () {
		PeltaTixSound.instance.ESE_COMM_CLICK.Play();
		LoadingPanel.SetActive(true);

		if(string.IsNullOrEmpty(_pssAttendBeforeSceneName)) {
			SceneManager.LoadSceneAsync("01_NewHomeScene");
		} else {
			SceneManager.LoadSceneAsync(_pssAttendBeforeSceneName);
		}
	}
}
