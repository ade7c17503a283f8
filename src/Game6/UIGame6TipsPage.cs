/*
 * Shows a short-lived tip banner. OpenTipsPage fills the text, widens the background and tweens it
 * open. Update closes the panel through PageManager once mCloseCD seconds have passed since Start
 * recorded the open time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
	public class UIGame6TipsPage : UIGame6DialogBase
	{
		[SerializeField] private Text               mContentText;
		[SerializeField] private Image              mContentImage;
		
		/// <summary>
		/// Padding added to the text's preferred width. A preferredWidth of 300 gives a background
		/// 440 wide, with its height kept.
		/// </summary>
		private int mInitialLength = 140;
		private float mStartPlayTime;
		private float mCloseCD = 2.0f;

		void Update()
		{
			// The check is strictly greater than, so with the 2-second default the close call
			// comes on the first frame after 2 seconds.
			if (Time.time - mStartPlayTime > mCloseCD)
			{
				PageManager.OpenOrCloseOpenPanel(UIGame6Config.S_GAME6_TIPSPAGE);
			}
		}
		
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
			mContentText = null;
			mContentImage = null;
		}

		protected override void Start()
		{
			base.Start();
			mStartPlayTime = Time.time;
		}

		public void OpenTipsPage(string tips)
		{
			mContentText.text = tips;
			mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);
			mContentImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutQuad);
		}
	}
}
