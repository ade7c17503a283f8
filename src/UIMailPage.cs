/*
 * Runs a mail screen with an inbox/outbox list and a detail panel for reading one mail. Button
 * handlers and UIMailPageItem rows send JSON requests through GameSocketManager, and the replies
 * come back to the OnCMD_* handlers, which build, update or remove the list rows under
 * mRootObject. Socket and click listeners are attached in OnEnable and detached in OnDisable, so
 * replies are handled only while the page is active. mSelectedInbox records which box is shown and
 * is reused when the list is reloaded after a send. mNowReadMail holds the mail open in the detail
 * panel for its delete action.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0168
#pragma warning disable 0219
public class UIMailPage : MonoBehaviour {


    [SerializeField] private Button mBackButton;
    [SerializeField] private Button mInboxButton;
    [SerializeField] private Button mOutboxButton;
    [SerializeField] private Button mSendButton;

    [SerializeField] private GameObject mRootObject;
    [SerializeField] private GameObject mMailItemPrefab;

    [SerializeField] private Image mInboxImage;
    [SerializeField] private Image mOutboxImage;
    [SerializeField] private Sprite mSelectSprite;
    [SerializeField] private Sprite mUnSelectSprite;

    /// <summary>
    /// True means the inbox is shown and false means the outbox; it sets the tab sprites and the
    /// box that QueryMail requests.
    /// </summary>
    bool mSelectedInbox = true;

    [SerializeField] private GameObject mReadPage;
    [SerializeField] private Text mReadPageTitle;
    [SerializeField] private Text mReadPageDate;
    [SerializeField] private Text mReadPageContent;
    [SerializeField] private Button mReadPageDeleteBtn;
    [SerializeField] private Button mReadPageReplyBtn;
    [SerializeField] private Button mReadPageCloseBtn;

    /// <summary>
    /// Set by the public ReadMail when a mail is opened and read by the detail panel's delete
    /// button; it stays null until the first mail is opened.
    /// </summary>
    ClientProto.MailItem mNowReadMail;

    // Use this for initialization
    void Start() {
        // Start runs only once, so the first inbox query happens here and not on later re-enables;
        // later reloads come from the tab buttons, the send reply or an outside call to
        // RefreshPage.
        RefreshPage();
    }

    /// <summary>
    /// Registering here and removing the same handlers in OnDisable keeps the pairs balanced, so a
    /// disable/enable cycle does not add the handlers twice.
    /// </summary>
    void OnEnable() {
        /* 添加网络消息请求回调 */
        _AddReqCallbackListener();

        /* 添加点击回调监听 */
        _AddBtnClickListener();
    }

    void OnDisable() {
        /* 移除网络消息请求回调 */
        _RemoveReqCallbackListener();

        /* 移除点击回调监听 */
        _RemoveBtnClickListener();
    }

    void OnDestroy() {
        mBackButton = null;
        mInboxButton = null;
        mOutboxButton = null;
        mSendButton = null;

        mRootObject = null;
        mMailItemPrefab = null;


        mInboxImage = null;
        mOutboxImage = null;
        mSelectSprite = null;
        mUnSelectSprite = null;

    }


    /// <summary>
    /// 添加网络消息请求回调
    /// </summary>
    void _AddReqCallbackListener() {
       //每当回调SC最终使用本类中方法
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_QUERY_MAILBOX, new GameSocketManager.JsonTextStringMsg(OnCMD_QUERY_MAILBOX));//邮件，查询信箱
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_READ_MAIL, new GameSocketManager.JsonTextStringMsg(OnCMD_READ_MAIL));//邮件，读取内容
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_SEND_MAIL, new GameSocketManager.JsonTextStringMsg(OnCMD_SEND_MAIL));//邮件，发送


    }

    /// <summary>
    /// 移除网络消息请求回调
    /// </summary>
    void _RemoveReqCallbackListener() {
        GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_QUERY_MAILBOX, new GameSocketManager.JsonTextStringMsg(OnCMD_QUERY_MAILBOX));
        GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_READ_MAIL, new GameSocketManager.JsonTextStringMsg(OnCMD_READ_MAIL));
        GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_SEND_MAIL, new GameSocketManager.JsonTextStringMsg(OnCMD_SEND_MAIL));
    }

    /// <summary>
    /// 添加点击回调监听
    /// </summary>
    void _AddBtnClickListener() {
        mBackButton.onClick.AddListener(_OnClickBackButton);
        mInboxButton.onClick.AddListener(_OnClickInboxButton);
        mOutboxButton.onClick.AddListener(_OnClickOutboxButton);
        mSendButton.onClick.AddListener(_OnClickSendButton);
        mReadPageCloseBtn.onClick.AddListener(_OnClickReadPageCloseBtn);
        mReadPageDeleteBtn.onClick.AddListener(_OnClickReadPageDeleteBtn);
        mReadPageReplyBtn.onClick.AddListener(_OnClickReadPageReplyBtn);
    }

    /// <summary>
    /// 移除点击回调监听
    /// </summary>
    void _RemoveBtnClickListener() {
        mBackButton.onClick.RemoveListener(_OnClickBackButton);
        mInboxButton.onClick.RemoveListener(_OnClickInboxButton);
        mOutboxButton.onClick.RemoveListener(_OnClickOutboxButton);
        mSendButton.onClick.RemoveListener(_OnClickSendButton);
        mReadPageCloseBtn.onClick.RemoveListener(_OnClickReadPageCloseBtn);
        mReadPageDeleteBtn.onClick.RemoveListener(_OnClickReadPageDeleteBtn);
        mReadPageReplyBtn.onClick.RemoveListener(_OnClickReadPageReplyBtn);
    }




    /// <summary>
    /// 接收网络包
    /// </summary>
    private void OnCMD_QUERY_MAILBOX(JsonTextMessage tag) {
        // Each reply closes the wait page that was opened before its request was sent.
        PageManager.ClosePage(PageManager.WaitTipsPagePath);
        if (null != tag) {

            // The reply's isInBox flag, not mSelectedInbox, is passed to each row, so rows are
            // built for whichever box the server says this list belongs to.
            ClientProto.SC_CMD_QUERY_MAILBOX data = tag.Parse<ClientProto.SC_CMD_QUERY_MAILBOX>();
            Debug.LogError("queryMail:" + data.body.mailList.Length);

            GameObject gameObject = null;
            //创建邮件列表
            for (int i = 0; i < data.body.mailList.Length; i++) {
                // One row is created from the prefab for each mail in the reply; an empty mailList
                // leaves the list as QueryMail cleared it.
                gameObject = GameObject.Instantiate<GameObject>(mMailItemPrefab);
                gameObject.SetActive(true);
                gameObject.transform.SetParent(mRootObject.transform);
                // After SetParent, the scale and position are reset so each row sits at unit scale
                // in the container's layout.
                gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.GetComponent<UIMailPageItem>().Init(data.body.mailList[i], this, data.body.isInBox);
            }

        }
    }
    private void OnCMD_READ_MAIL(JsonTextMessage tag) {
        PageManager.ClosePage(PageManager.WaitTipsPagePath);

        if (null != tag) {

            ClientProto.SC_CMD_READ_MAIL data = tag.Parse<ClientProto.SC_CMD_READ_MAIL>();
            // One reply type covers both reading and deleting: body.isRead tells which request it
            // answers, and body.result tells whether it succeeded.
            if (data.body.result) {
                if (data.body.isRead) {//阅读邮件
                    UIMailPageItem temp = null;
                    // Every child of mRootObject is expected to carry UIMailPageItem. The scan
                    // runs from last to first and stops at the first row whose id matches; if no
                    // row matches, nothing changes.
                    for (int i = mRootObject.transform.childCount - 1; i >= 0; i--) {
                        temp = mRootObject.transform.GetChild(i).GetComponent<UIMailPageItem>();
                        if (temp.GetId() == data.body.mailId) {
                            // Only the row's unread marker is cleared; the row stays in the list.
                            temp.SetRead();
                            break;
                        }
                    }
                } else {//删除邮件
                    UIMailPageItem temp = null;
                    for (int i = mRootObject.transform.childCount - 1; i >= 0; i--) {
                        temp = mRootObject.transform.GetChild(i).GetComponent<UIMailPageItem>();
                        if (temp.GetId() == data.body.mailId) {
                            // For a delete, the matching row's GameObject is destroyed and a
                            // localized confirmation tip is shown afterwards.
                            Destroy(mRootObject.transform.GetChild(i).gameObject);
                            break;
                        }
                    }

                    string readDelteOk = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_BANK_READ_DELETE_OK);
                    GameObject tempObj = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
                    if (null != tempObj) {
                        UITipsPage tips = tempObj.GetComponent<UITipsPage>();
                        if (null != tips) {
                            tips.ShowUITips(readDelteOk, 1.0f);
                        }
                    }
                }




            } else {
                // On failure, the server's errmsg is shown in an info box, together with a
                // localized read-failed or delete-failed text chosen by body.isRead.
                if (data.body.isRead) {
                    GameManager.ShowInfoBox(data.body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_BANK_READ_MAIL_FAIL));
                } else {
                    GameManager.ShowInfoBox(data.body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_BANK_READ_DELETE_FAIL));
                }
            }
        }
    }

    private void OnCMD_SEND_MAIL(JsonTextMessage tag) {
        Debug.LogError("sendMail");
        PageManager.ClosePage(PageManager.WaitTipsPagePath);

        if (null != tag) {

            ClientProto.SC_CMD_SEND_MAIL data = tag.Parse<ClientProto.SC_CMD_SEND_MAIL>();
            if (data.body.result) {
                //关闭发送邮件界面
                PageManager.ClosePage(PageManager.GetSendMailPagePath());

                string sendSucText = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_BANK_SEND_MAIL_OK);
                GameObject tempObj = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
                if (null != tempObj) {
                    UITipsPage tips = tempObj.GetComponent<UITipsPage>();
                    if (null != tips) {
                        tips.ShowUITips(sendSucText, 1.0f);
                    }
                }


                // The box is re-queried because the list is rebuilt only from a query reply.
                QueryMail(mSelectedInbox);

            } else {
                GameManager.ShowInfoBox(data.body.errmsg, GameManager.ENMESSAGETYPE.enType_Box, "");
            }
        }
    }

    private void _OnReceiveReq_Mail(object result) {
        PageManager.ClosePage(PageManager.WaitTipsPagePath);
    }





    /// <summary>
    /// 关闭按钮
    /// </summary>
    private void _OnClickBackButton() {
        Debug.Log("关闭邮件");
        // The back button plays the back sound and closes this page through PageManager.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);

        //关闭邮件界面
        PageManager.ClosePage(PageManager.GetMailPagePath());
    }

    private void _OnClickInboxButton() {

        Debug.Log("收信箱");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);

        // Both tab handlers set the flag, swap the two tab sprites and query the chosen box.
        // Clicking a tab that is already selected still sends a fresh query.
        mSelectedInbox = true;
        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;

        QueryMail(mSelectedInbox);

    }

    void _OnClickOutboxButton() {

        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);

        Debug.Log("发信箱");

        mSelectedInbox = false;
        mInboxImage.sprite = mUnSelectSprite;
        mOutboxImage.sprite = mSelectSprite;

        QueryMail(mSelectedInbox);
    }

    void _OnClickReadPageCloseBtn() {
        // Closing only hides the detail panel; mNowReadMail keeps the last mail.
        mReadPage.gameObject.SetActive(false);
    }

    void _OnClickReadPageDeleteBtn() {
        mReadPage.gameObject.SetActive(false);

        // Sends a delete request for the mail open in the detail panel. The row is removed later,
        // in OnCMD_READ_MAIL, when the success reply arrives.
        ReadMail(mNowReadMail.mailid, false);

        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);

    }
    void _OnClickReadPageReplyBtn() {
        mReadPage.gameObject.SetActive(false);
        // Reply reuses the send handler, so it opens the same compose page with an empty target.
        _OnClickSendButton();
    }

    void _OnClickSendButton() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        Debug.Log("发送");
        GameObject tempObj = PageManager.OpenPage(PageManager.GetSendMailPagePath(), false);
        if (tempObj != null) {
            UISendMailPage sendPage = tempObj.GetComponent<UISendMailPage>();
            if (null != sendPage) {
                sendPage.SetTarget(string.Empty);
            }
        }
    }




    /// <summary>
    /// 显示收件箱并刷新邮件列表
    /// </summary>
    public void RefreshPage() {
        // Always switches back to the inbox tab, whichever tab was selected before.
        mSelectedInbox = true;
        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;
        QueryMail(mSelectedInbox);
    }

    /// <summary>
    /// 清除列表
    /// </summary>
    void CleanUpPage() {
        // Children are destroyed from the last index down to the first.
        for (int i = mRootObject.transform.childCount - 1; i >= 0; i--) {
            Destroy(mRootObject.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 查询邮件
    /// </summary>
    /// <param name="isInBox">是否是收件箱</param>
    void QueryMail(bool isInBox) {

        // The wait page opened here is closed by OnCMD_QUERY_MAILBOX.
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);

        ClientProto.CS_CMD_QUERY_MAILBOX mReq = new ClientProto.CS_CMD_QUERY_MAILBOX();
        mReq.cmd = 39;
        mReq.body = new ClientProto.CS_CMD_QUERY_MAILBOX_body();
        mReq.body.isInBox = isInBox;

        string jsonStr = JsonUtility.ToJson(mReq);
        GameSocketManager.Send(jsonStr, false);
        //清空邮箱
        CleanUpPage();
    }

    /// <summary>
    /// 阅读|删除
    /// </summary>
    void ReadMail(string mailID, bool isRead) {
        // Builds a request with body.isRead true for reading or false for deleting; its reply is
        // handled by OnCMD_READ_MAIL.
        ClientProto.CS_CMD_READ_MAIL mReq = new ClientProto.CS_CMD_READ_MAIL();
        mReq.cmd = 40;
        mReq.body = new ClientProto.CS_CMD_READ_MAIL_body();
        mReq.body.isRead = isRead;
        mReq.body.mailId = mailID;
        string jsonStr = JsonUtility.ToJson(mReq);
        GameSocketManager.Send(jsonStr, false);
    }




    /// <summary>
    /// 显示读邮件页面
    /// </summary>
    public void ReadMail(ClientProto.MailItem mail, bool isRead) {
        // Shows the mail's title, date and information in the detail panel and stores the mail for
        // the delete button.
        mNowReadMail = mail;
        mReadPage.gameObject.SetActive(true);
        mReadPageTitle.text = mail.title;
        mReadPageDate.text = mail.date;
        mReadPageContent.text = mail.information;

        // UIMailPageItem passes true only for unread inbox mail, so only that mail sends a read
        // request. The success reply then clears the row's red marker through SetRead.
        if (isRead) {//消除收件红点
            ReadMail(mNowReadMail.mailid, true);
        }
    }

}
