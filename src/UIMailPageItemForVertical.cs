/*
 * Drives one row of a portrait mail list. InitalMail fills the title, date and unread dot, and the
 * row's buttons either hand the mail to UIMailPage or send a read-mail command as JSON over the
 * game socket. Listeners are added in OnEnable and removed in OnDisable, so each enable cycle has
 * one listener per button. InitalMail must run before any click or GetID call, because those read
 * mMail and mMailPage.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 竖屏邮件的 item
/// </summary>
public class UIMailPageItemForVertical : MonoBehaviour
{
    // 打开邮件详情
    [SerializeField]
    private Button mButton;
    // 邮件标题
    [SerializeField]
    private Text mContentDesText;
    // 日期
    [SerializeField]
    private Text mDateDesText;
    // 删除按钮
    [SerializeField]
    private Button mDelButton;
    // 阅读按钮
    [SerializeField]
    private Button mReadButton;
    // 红点
    [SerializeField]
    private Image mRedImage;
    // mail page
    private UIMailPage mMailPage;
    // 邮件
    private ClientProto.MailItem mMail;
    // 是否是收件箱
    private bool mIsInBox;

    /// <summary>
    /// Updates only the cached mail and the dot; no message is sent.
    /// </summary>
    public void SetReaded()
    {
        mMail.isReaded = true;
        mRedImage.gameObject.SetActive(false);
    }

    private void Start()
    {
        
    }

    /// <summary>
    /// Initials the mail.
    /// </summary>
    /// <param name="mail">Mail.</param>
    /// <param name="mailPage">Mail page.</param>
    public void InitalMail(ClientProto.MailItem mail, UIMailPage mailPage, bool isInBox)
    {
        // The read button is hidden on every init, so ReadMail needs something else to show it
        // before it can be clicked.
        mReadButton.gameObject.SetActive(false);
        mMail = mail;
        mMailPage = mailPage;
        mIsInBox = isInBox;
        mContentDesText.text = mail.title;
        mDateDesText.text = mail.date;
        // The dot shows only for an unread inbox mail; for example, an unread mail in a non-inbox
        // list shows no dot.
        if (mail.isReaded || !isInBox)
        {
            mRedImage.gameObject.SetActive(false);
        }
        else
        {
            mRedImage.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 删除邮件
    /// </summary>
    private void DeleteMail()
    {
        // Delete and read both open the wait-tips page and then send command 40; the two differ
        // only in the isRead flag.
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
        ClientProto.CS_CMD_READ_MAIL cs = new ClientProto.CS_CMD_READ_MAIL();
        cs.cmd = 40;
        cs.body = new ClientProto.CS_CMD_READ_MAIL_body();
        // A false isRead is what marks this command as a delete rather than a read.
        cs.body.isRead = false;
        cs.body.mailId = mMail.mailid;
        string msg = JsonUtility.ToJson(cs);
        GameSocketManager.Send(msg, false);
    }

    /// <summary>
    /// Ons the button_ click.
    /// </summary>
    private void OnButton_Click()
    {
		// The second argument is true under the same condition that shows the red dot: unread and
		// in the inbox.
		mMailPage.ReadMail(mMail, !mMail.isReaded && mIsInBox);
    }


    private void OnEnable()
    {
        // Paired with RemoveListener in OnDisable so that re-enabling the row does not stack
        // duplicate handlers.
        mButton.onClick.AddListener(OnButton_Click); 
        mDelButton.onClick.AddListener(DeleteMail);
        mReadButton.onClick.AddListener(ReadMail);
    }

    public string GetID()
    {
        return mMail.mailid;
    }
    /// <summary>
    /// Reads the mail.
    /// </summary>
    private void ReadMail()
    {
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
        ClientProto.CS_CMD_READ_MAIL cs = new ClientProto.CS_CMD_READ_MAIL();
        cs.cmd = 40;
        cs.body = new ClientProto.CS_CMD_READ_MAIL_body();
        cs.body.isRead = true;
        cs.body.mailId = mMail.mailid;
        string msg = JsonUtility.ToJson(cs);
        GameSocketManager.Send(msg, false);
    }

    private void EventListen()
    { }

    private void OnDisable()
    {
        mButton.onClick.RemoveListener(OnButton_Click);
        mDelButton.onClick.RemoveListener(DeleteMail);
        mReadButton.onClick.RemoveListener(ReadMail);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    private void OnDestroy()
    {
        // Only these serialized references are cleared; mRedImage, mMail and mMailPage keep their
        // values.
        mButton = null;
        mContentDesText = null;
        mDateDesText = null;
        mDelButton = null;
        mReadButton = null;
    }
} 
