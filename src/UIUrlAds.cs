/*
 * Shows an advertisement image downloaded from a URL in a RawImage and hides the loading spinner
 * once the image arrives. The close button and the background mask both close the page through
 * PageManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIUrlAds : MonoBehaviour {
	[SerializeField] private RawImage mShowImg;
	[SerializeField] private Button mCloseBtn;
	[SerializeField] private Button mCloseMask;
	[SerializeField] private GameObject mCircle;
	
	float mClosePageTime = 0;
	float mCanCloseTime = 0;
	
	private void Update() {
	}

	private void Start() {
		mCloseBtn.onClick.AddListener(CloseBtn);
		mCloseMask.onClick.AddListener(CloseBtn);
	}

	public void LoadUrl(string url) {
		// realtimeSinceStartup ignores Time.timeScale, so these marks, 3 and 2 seconds ahead,
		// track wall-clock time even while the game is paused.
		mClosePageTime = Time.realtimeSinceStartup + 3.0f;
		mCanCloseTime = Time.realtimeSinceStartup + 2.0f;
		StartCoroutine(StartLoadMarqueeData(url));
	}

	IEnumerator StartLoadMarqueeData(string url) {
		WWW postData = new WWW(url);
		yield return postData;
			
		// The image is shown and the spinner hidden only when the request succeeded.
		if (postData.error != null) {
			Debug.LogError(postData.error);
		} else {
			mShowImg.texture = postData.texture;
			mCircle.gameObject.SetActive(false);
		}
		postData.Dispose();
	}

	private void CloseBtn() {
		PageManager.ClosePage(PageManager.UrlAdsPagePath);
	}
}
