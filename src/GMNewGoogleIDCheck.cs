/*
 * Signs in with Google Play on start, waits up to ten seconds for the connection, then stores the
 * player ID and the device's unique identifier in GMNewHome statics. A second coroutine posts
 * those two values to the server and loads the main door scene when the response has no error. On
 * either failure, the loading panel is hidden and a message box is shown, which
 * ClickMessageBoxClose dismisses.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

// 구글 로그인 (01_GoogleIDCheck) : 로그인 후 ID 와 폰 ID 를 서버에 등록하고 메인 도어로
public class GMNewGoogleIDCheck : MonoBehaviour {
	public GameObject MessageBoxObj;
	public UILabel MessageLB;
	public GameObject LoadingPanel;

	void Start () {
		StartCoroutine(GoogleLogin());
	}

	IEnumerator GoogleLogin () {
		LoadingPanel.SetActive(true);

		GooglePlayConnection _connection = SA_Singleton<GooglePlayConnection>.Instance;
		_connection.Connect();

		// 로그인 응답 대기 (최대 10초)
		float _waitTime = 0f;
		// Time.deltaTime adds up frame by frame, so the limit is ten seconds of game time; the
		// loop ends early as soon as IsConnected turns true.
		while(!_connection.IsConnected && _waitTime < 10f) {
			_waitTime += Time.deltaTime;
			yield return null;
		}

		if(!_connection.IsConnected) {
			LoadingPanel.SetActive(false);
			MessageLB.text = "구글 로그인에 실패했습니다\n다시 시도해 주세요";
			MessageBoxObj.SetActive(true);
			yield break;
		}

		GMNewHome._googleID = _connection.PlayerId;
		GMNewHome._phoneID = SystemInfo.deviceUniqueIdentifier;

		// The IDs are stored before MyLogin starts because MyLogin reads them back from GMNewHome.
		StartCoroutine(MyLogin());
	}

	// 서버에 ID, 폰 ID 등록
	IEnumerator MyLogin () {
		WWWForm _form = new WWWForm();
		_form.AddField("id", GMNewHome._googleID);
		_form.AddField("phone_id", GMNewHome._phoneID);

		WWW _www = new WWW(GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_Login_U.asp", _form);

		yield return _www;

		// Any error string counts as failure, even when isDone is true.
		if(_www.error == null && _www.isDone) {
			SceneManager.LoadSceneAsync("01_MainDoorScene");
		} else {
			LoadingPanel.SetActive(false);
			Debug.Log("DB 연결 오류 : " + _www.error);
			MessageLB.text = "[00002] 통신이 원활하지 않습니다\n다시 시도해 주세요";
			MessageBoxObj.SetActive(true);
		}
	}

	public void ClickMessageBoxClose () {
		MessageBoxObj.SetActive(false);
	}
}
