/*
 * Builds a send-mail request from the target, title and content fields and sends it as JSON over
 * the game socket, with the wait-tips page shown in the meantime. Sending neither closes this page
 * nor clears the fields, so a second click sends the same mail again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Writes a mail to a player; the mail page takes the server's answer and closes this page.</summary>
public class UISendMailPage : MonoBehaviour
{
    [SerializeField] private InputField mTargetInputField;
    [SerializeField] private InputField mTitleInputField;
    [SerializeField] private InputField mContentInputField;
    [SerializeField] private Button mSendButton;
    [SerializeField] private Button mBackButton;

    private void Awake()
    {
        mSendButton.onClick.AddListener(OnSendClick);
        mBackButton.onClick.AddListener(OnBackClick);
    }

    /// <summary>The player the mail goes to; empty leaves it to be typed.</summary>
    public void SetTarget(string target)
    {
        mTargetInputField.text = target;
    }

    private void OnSendClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        // The wait page opens before the request goes out, and nothing in this class closes it, so
        // the handler of the server's answer has to.
        PageManager.OpenPage(PageManager.WaitTipsPagePath, false);
        ClientProto.CS_CMD_SEND_MAIL request = new ClientProto.CS_CMD_SEND_MAIL();
        request.cmd = (int)CommandId.CMD_SEND_MAIL;
        request.body = new ClientProto.CS_CMD_SEND_MAIL_body();
        // The fields go out exactly as typed, with no trimming or empty check, so an empty target
        // reaches the server as an empty string.
        request.body.target = mTargetInputField.text;
        request.body.title = mTitleInputField.text;
        request.body.information = mContentInputField.text;
        GameSocketManager.Send(JsonUtility.ToJson(request), false);
    }

    private void OnBackClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
        // Closes by the send-mail page's path rather than by gameObject.name, which is what the
        // other pages' close handlers use.
        PageManager.ClosePage(PageManager.GetSendMailPagePath());
    }
}
