/*
 * Shows an announcement page that fetches rules text from the server and lets the player move on.
 * ShowAnnouncement hides both buttons, registers the rules-news socket handler, starts a
 * five-second timer and sends the request while a wait-tips page is shown. The reply closes the
 * wait page and either fills the text and shows the Yes button or, on failure, shows the Close
 * button. Update reveals Close once the timer passes if Yes never appeared. Button listeners
 * follow OnEnable and OnDisable, while the socket handler is removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;

public class UIAnnouncementPage : MonoBehaviour
{
    [SerializeField]
    Button mCloseButton;
    [SerializeField]
    Button mYesButton;
    [SerializeField]
    Text mContentText;

    /// <summary>
    /// Absolute Time.time deadline for revealing Close, where -1 means none is pending; for example
    /// ShowAnnouncement at Time.time 12 sets it to 17.
    /// </summary>
    float showCloseButtonTime = -1f;

    private void Start()
    {

    }
    private void OnDestroy()
    {
        // Unregisters the handler ShowAnnouncement adds, so later replies no longer reach this
        // page.
        GameSocketManager.RemoveListenerJsonTextMessageHandle(CommandId.CMD_QUERY_RULES_NEWS, OnRulesNewsReceived);
        mYesButton = null;
        mCloseButton = null;
        mContentText = null;
    }
    private void OnClickClose()
    {
        Debug.Log("关闭公告");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.GameAudioType.HALL_OK);

        PageManager.ClosePage(PageManager.AnnouncementPagePath);
    }

    private void OnEnable()
    {
        mYesButton.onClick.AddListener(OnClickOK);
        mCloseButton.onClick.AddListener(OnClickClose);
    }

    public void RequestRulesNews()
    {
        // The wait-tips page stays open until OnRulesNewsReceived closes it.
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
        CS_CMD_RULES_NEWS msg = new CS_CMD_RULES_NEWS();
        msg.cmd = 66;
        msg.body = new CS_CMD_RULES_NEWS_body();
        msg.body.isRules = true;
        string str = JsonUtility.ToJson(msg);

        GameSocketManager.Send(str, false);
    }

    private void OnDisable()
    {
        mYesButton.onClick.RemoveListener(OnClickOK);
        mCloseButton.onClick.RemoveListener(OnClickClose);
    }

    private void HandleCloseButton()
    {
        // Skipped once Yes is visible after a successful reply, so Close never appears alongside
        // it.
        if (showCloseButtonTime > 0f && !mYesButton.gameObject.activeSelf)
        {
            if (Time.time > showCloseButtonTime)
            {
                mCloseButton.gameObject.SetActive(true);
                // Resetting to -1 makes the reveal happen once per ShowAnnouncement call.
                showCloseButtonTime = -1f;
            }
        }
    }

    private void OnClickOK()
    {
        Debug.Log("关闭公告");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.GameAudioType.HALL_OK);

        PageManager.ClosePage(PageManager.AnnouncementPagePath);
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);

        // A room entry sends the client into the game state; otherwise it returns home, with the
        // wait-tips page covering either transition.
        if (LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter() != null)
        {
            ClientStateMachine.ChangeState("CStateGame",false);            
        }
        else
        {
            LMMonoSingleton<LoginManager>.GetInstance().EnterHome();
        }
    }
    public void ShowAnnouncement(string text)
    {
        GameSocketManager.AddListenerJsonTextMessageHandle(CommandId.CMD_QUERY_RULES_NEWS, OnRulesNewsReceived);
        mCloseButton.gameObject.SetActive(false);
        mYesButton.gameObject.SetActive(false);
        showCloseButtonTime = Time.time + 5f;
        RequestRulesNews();
    }

    public void OnRulesNewsReceived(JsonTextMessage rmsg)
    {
        PageManager.ClosePage(PageManager.WaitTipsPagePath);
        // A null message shows no button, so Close then appears only through the timer in Update.
        if (rmsg != null)
        {
            SC_CMD_RULES_NEWS news = rmsg.Parse<SC_CMD_RULES_NEWS>();
            if (news.body.result)
            {
                // A successful reply that is not rules shows nothing and leaves the timer to
                // reveal Close.
                if (news.body.isRules)
                {
                    mContentText.text = news.body.content;
                    mYesButton.gameObject.SetActive(true);
                }
            }
            else
            {
                mCloseButton.gameObject.SetActive(true);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        HandleCloseButton();
    }
}
