/*
 * Shows a configurable message box. OpenMessageBox stores a callback, fills the title and body,
 * and picks the visible buttons from the box type. Listeners are attached in OnEnable and detached
 * in OnDisable, so the buttons respond only while the object is active. Both OK buttons report OK
 * to the callback, cancel reports CANCEL, and the close button hands the dialog's key to
 * PageManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6TishiPage : UIGame6DialogBase
	{
		[SerializeField] private Button mCloseButton;             // 关闭页面按钮
		[SerializeField] private Button mOkButton;                // 确定按钮
		[SerializeField] public Button mSingleOkButton;           // 单按钮
		[SerializeField] private Button mCancelButton;            // 取消按钮
		[SerializeField] private Text mTitleText;                 // 标题
		[SerializeField] private Text mContentText;               // 正文
		
		/// <summary>
		/// This is public and replaced on every OpenMessageBox call, so only the latest caller
		/// receives button results. OnDestroy clears it.
		/// </summary>
		public GameCallback mCallback = null;
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
			mCloseButton = null;
			mOkButton = null;
			mSingleOkButton = null;
			mCancelButton = null;
			mTitleText = null;
			mContentText = null;
			mCallback = null;
		}

		protected override void Start()
		{
			base.Start();
		}
		
		void OnDisable()
		{
			mCloseButton.onClick.RemoveListener(HandleCloseEvent);
			mOkButton.onClick.RemoveListener(HandleOkEvent);
			mSingleOkButton.onClick.RemoveListener(HandleOkEvent);
			mCancelButton.onClick.RemoveListener(HandleCancelEvent);
		}
		
		/// <summary>
		/// mOkButton and mSingleOkButton share HandleOkEvent, so either layout reports the same OK
		/// result.
		/// </summary>
		void OnEnable()
		{
			mCloseButton.onClick.AddListener(HandleCloseEvent);
			mOkButton.onClick.AddListener(HandleOkEvent);
			mSingleOkButton.onClick.AddListener(HandleOkEvent);
			mCancelButton.onClick.AddListener(HandleCancelEvent);
		}
		
		// 打开公共消息框1.
		public void OpenMessageBox(MESSAGE_BOX_TYPE enMessageBoxType, string strTitle, string strTxt, GameCallback messageBoxcb)
		{
			mCallback = messageBoxcb;	// 注册按钮回调
			mTitleText.text   = strTitle;		// 标题设置
			mContentText.text = strTxt;			// 正文设置
			// A type that matches none of the three branches changes no visibility and leaves the
			// buttons as the previous call set them.
			if (enMessageBoxType == MESSAGE_BOX_TYPE.enMessageBoxType_OK)
			{
				mOkButton.gameObject.SetActive(false);
				mCancelButton.gameObject.SetActive(false);
				mSingleOkButton.gameObject.SetActive(true);
				mCloseButton.gameObject.SetActive(true);
			}
			else if(enMessageBoxType == MESSAGE_BOX_TYPE.enMessageBoxType_OK_CACNEL)
			{
				mOkButton.gameObject.SetActive(true);
				mCancelButton.gameObject.SetActive(true);
				mSingleOkButton.gameObject.SetActive(false);
				mCloseButton.gameObject.SetActive(true);
			}
			else if(enMessageBoxType == MESSAGE_BOX_TYPE.enMessageBoxType_OK_NO_CLOSE)
			{
				// The other types show the close button again.
				mOkButton.gameObject.SetActive(false);
				mCancelButton.gameObject.SetActive(false);
				mSingleOkButton.gameObject.SetActive(true);
				mCloseButton.gameObject.SetActive(false);
			}
		}

		private void HandleCloseEvent()
		{
			SoundManager.GetInstance().PlaySoundByKey(SoundManager.Game6Sounds.SevenPoker_CLICK);
			PageManager.OpenOrCloseOpenPanel(UIGame6Config.S_GAME6_TISHIPAGE);
		}

		/// <summary>
		/// Reports OK only when a callback is set. Neither this handler nor HandleCancelEvent
		/// closes the panel; only HandleCloseEvent calls PageManager.
		/// </summary>
		private void HandleOkEvent()
		{
			SoundManager.GetInstance().PlaySoundByKey(SoundManager.Game6Sounds.SevenPoker_CLICK);
			if (mCallback != null)
				mCallback(GAME_MSGBOX_BTN_TYPE.OK);		// 回调
		}

		private void HandleCancelEvent()
		{
			SoundManager.GetInstance().PlaySoundByKey(SoundManager.Game6Sounds.SevenPoker_CLICK);
			if (mCallback != null)
				mCallback(GAME_MSGBOX_BTN_TYPE.CANCEL);	// 回调
		}
	}
}
