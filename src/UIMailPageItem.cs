/*
 * Represents one row of the mail list. UIMailPage creates it and calls Init with the mail, the
 * owning page and whether the list is the inbox. A click on the row hands the mail back to the
 * page to open. The row's delete and read buttons send read-mail requests, and the page applies
 * the reply by matching GetId and then calling SetRead or destroying the row.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

#pragma warning disable 0168
#pragma warning disable 0219
public class UIMailPageItem : MonoBehaviour {

    [SerializeField] private Button mButton;
    [SerializeField] private Text mContentDesText;//内容显示
    [SerializeField] private Text mDateDesText;//收到时间
    [SerializeField] private Button mDelButton;

    [SerializeField] private Button mReadButton;
    [SerializeField] private Image mRedImage;

    UIMailPage mMailPage;
    ClientProto.MailItem mMail;
    /// <summary>
    /// Stored from Init; outbox rows never show the unread marker and never send a read request on
    /// click.
    /// </summary>
    bool mIsInBox;

    // Use this for initialization
    void Start() {

    }

    void OnEnable() {
        _AddBtnClickListener();
    }

    void OnDisable() {
        _RemoveBtnClickListener();
    }

    void OnDestroy() {

        mButton = null;
        mContentDesText = null;
        mDateDesText = null;
        mDelButton = null;
        mReadButton = null;
    }




    /// <summary>
    /// 添加点击回调监听
    /// </summary>
    void _AddBtnClickListener() {
        mButton.onClick.AddListener(_OnClickMailButton);
        mDelButton.onClick.AddListener(_OnClickDelButton);
        mReadButton.onClick.AddListener(_OnClickReadButton);
    }

    /// <summary>
    /// 移除点击回调监听
    /// </summary>
    void _RemoveBtnClickListener() {
        mButton.onClick.RemoveListener(_OnClickMailButton);
        mDelButton.onClick.RemoveListener(_OnClickDelButton);
        mReadButton.onClick.RemoveListener(_OnClickReadButton);
    }




    /// <summary>
    /// 点击邮件
    /// </summary>
    private void _OnClickMailButton() {
        // The second argument is true only for an unread inbox mail; for example, an unread outbox
        // mail gives !false && false, which is false.
        mMailPage.ReadMail(mMail, !mMail.isReaded && mIsInBox);

    }

    void _OnClickDelButton() {

        // Sends a delete request (isRead false). The row is destroyed by UIMailPage only after a
        // successful reply.
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);

        ClientProto.CS_CMD_READ_MAIL mReq = new ClientProto.CS_CMD_READ_MAIL();
        mReq.cmd = 40;
        mReq.body = new ClientProto.CS_CMD_READ_MAIL_body();
        mReq.body.isRead = false;//删除邮件
        mReq.body.mailId = mMail.mailid;
        string jsonStr = JsonUtility.ToJson(mReq);
        GameSocketManager.Send(jsonStr, false);

    }

    void _OnClickReadButton() {

        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);

        ClientProto.CS_CMD_READ_MAIL mReq = new ClientProto.CS_CMD_READ_MAIL();
        mReq.cmd = 40;
        mReq.body = new ClientProto.CS_CMD_READ_MAIL_body();
        mReq.body.isRead = true;//阅读邮件
        mReq.body.mailId = mMail.mailid;
        string jsonStr = JsonUtility.ToJson(mReq);
        GameSocketManager.Send(jsonStr, false);
    }




    public void Init(ClientProto.MailItem mail, UIMailPage mailPage, bool isInBox) {
        // The separate read button is hidden here, so reading normally happens by clicking the
        // row.
        mReadButton.gameObject.SetActive(false);
        mMail = mail;
        mMailPage = mailPage;
        mIsInBox = isInBox;
        mContentDesText.text = mail.title;
        mDateDesText.text = mail.date;
        // The red marker shows only for unread inbox mail.
        if (mail.isReaded || !isInBox) {
            mRedImage.gameObject.SetActive(false);
        } else {
            mRedImage.gameObject.SetActive(true);
        }
    }



    public void SetRead() {
        // Updating isReaded keeps a later click on this row from sending another read request.
        mMail.isReaded = true;
        mRedImage.gameObject.SetActive(false);

    }

    public string GetId() {
        // UIMailPage compares this id with the mailId in read and delete replies to find the row.
        return mMail.mailid;
    }
}
