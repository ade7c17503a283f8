using UnityEngine;
using UnityEngine.UI;

public enum MESSAGE_BOX_TYPE
{
    enMessageBoxType_OK,
    enMessageBoxType_OK_CACNEL,
    enMessageBoxType_OK_NO_CLOSE,
}

public enum GAME_MSGBOX_BTN_TYPE
{
    OK,
    CANCEL,
}

/// <summary>What a message box's caller does with the button that was pressed.</summary>
public delegate void GameCallback(GAME_MSGBOX_BTN_TYPE btnType);

/// <summary>
/// A title, a message and OK (and Cancel for OK_CACNEL); a button hands its type to the callback,
/// or closes the box when there is none.
/// </summary>
public class UIMessageBoxPage : MonoBehaviour
{
    [SerializeField] Text mTitleText;
    [SerializeField] Text mMessageText;
    [SerializeField] Button mOkButton;
    [SerializeField] Button mCancelButton;

    private GameCallback mCallback;

    void Awake()
    {
        mOkButton.onClick.AddListener(OnOkClick);
        mCancelButton.onClick.AddListener(OnCancelClick);
    }

    public void SetMsgBoxParam(MESSAGE_BOX_TYPE type, string title, string message, GameCallback callback)
    {
        mTitleText.text = title;
        mMessageText.text = message;
        mCallback = callback;
        mCancelButton.gameObject.SetActive(type == MESSAGE_BOX_TYPE.enMessageBoxType_OK_CACNEL);
    }

    void OnOkClick()
    {
        Answer(GAME_MSGBOX_BTN_TYPE.OK);
    }

    void OnCancelClick()
    {
        Answer(GAME_MSGBOX_BTN_TYPE.CANCEL);
    }

    void Answer(GAME_MSGBOX_BTN_TYPE type)
    {
        if (mCallback != null)
        {
            mCallback(type);
        }
        else
        {
            PageManager.ClosePage(gameObject.name);
        }
    }
}
