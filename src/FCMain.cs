using UnityEngine;
using System.Collections;

// 우편함 보물상자 : 누르면 뚜껑이 열리고(보상 요청), Close 로 닫힘
public class FCMain : MonoBehaviour {
	public float moveTime = 1.0f;	// 열리고 닫히는 시간

	bool _isOpened = false;
	bool _isMoving = false;

	// 상자 터치 : 열쇠가 있고 아직 열지 않았을 때만 열림
	public void OnClick() {
		GMNewPost _post = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewPost>();
		if(!_post._pbCanChestOpen || _post._pbIsChestOpened || _isMoving) {
			return;
		}
		_post._pbIsChestOpened = true;
		PeltaTixSound.instance.ESE_COMM_OPEN.Play();
		StartCoroutine(Move(true, _post));
	}

	public bool IsOpened() {
		return _isOpened;
	}

	public void Close() {
		StartCoroutine(Move(false, null));
	}

	// 닫힐 때까지 기다림
	public IEnumerator IsClosed() {
		while(_isOpened || _isMoving) {
			yield return null;
		}
	}

	IEnumerator Move(bool _open, GMNewPost _post) {
		_isMoving = true;
		yield return new WaitForSeconds(moveTime);
		_isOpened = _open;
		_isMoving = false;
		if(_open) {
			_post.PostChestReward();
		}
	}
}
