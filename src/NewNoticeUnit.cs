/*
 * One notice row. NoticeSetting stores the notice id, contents image and link, then starts a
 * coroutine that downloads the title image from the news image path under
 * GMNewIntro.HTTP_IP_VerCheck and puts it on TitleImg. A click hands the contents image and id to
 * GMNewNotice.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

// 공지 목록 한 줄 : 제목 이미지를 서버에서 받아 표시
public class NewNoticeUnit : MonoBehaviour {
	#region public
	public UITexture TitleImg;
	#endregion
	#region private
	private GMNewNotice GMNewNotice;
	private ObscuredInt _newsID;
	private ObscuredString _newsContentsImg;
	private ObscuredString _newsLink;
	#endregion
	// tag for debugging
	protected string _thisTag = "[NewNoticeUnit]";

	void Awake () {
		GMNewNotice = GameObject.FindGameObjectWithTag("GM").GetComponent<GMNewNotice>();
	}

	public void NoticeSetting(ObscuredInt _tempNewsID, ObscuredString _tempTitleImg, ObscuredString _tempContentsImg, ObscuredString _tempLink){
		_newsID = _tempNewsID;
		_newsContentsImg = _tempContentsImg;
		_newsLink = _tempLink;

		StartCoroutine(TitleImgShow(GMNewIntro.HTTP_IP_VerCheck + "games/NewsImg/" + _tempTitleImg));
	}

	IEnumerator TitleImgShow(string _url){
		WWW _www = new WWW(_url);
		yield return _www;

		// When the download fails, the error is only logged and TitleImg keeps whatever texture it
		// had before.
		if(_www.error == null) {
			TitleImg.mainTexture = _www.texture;
		} else {
			Debug.Log("오류 : " + _www.error);
		}
	}

	// 공지 내용 보기
	public void OnClick(){
		GMNewNotice.NoticeContentsCall(_newsContentsImg, _newsID);
	}
}
