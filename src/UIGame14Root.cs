using System.Collections.Generic;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The root of the Big Two table's scene (game "14"): it keeps the move log the chat page shows
/// (played cards, passes, chat lines, at most UIGame14ChatPage.MAX_LENGTH, oldest first), opens the
/// chat page on the tab last chosen, and sends the chat line typed on the table.
/// </summary>
public class UIGame14Root : MonoBehaviour
{
    [SerializeField] private Button mChatButton;
    [SerializeField] private InputField mChatInput;
    [SerializeField] private Button mBackButton;

    private int logicSeq;
    private readonly Queue<string> mMoveList = new Queue<string>();
    private bool mChatPageIsChat = true;

    public static UIGame14Root Get()
    {
        return FindObjectOfType<UIGame14Root>();
    }

    public int getLogicSeq()
    {
        return logicSeq;
    }

    private void Awake()
    {
        GameSocketManager.AddMessageHandle("14", 3, OnOutCard);
        GlobalEventNotify.GetInstance().AddListener((int)GlobalEvent.ChatMessage, OnChatMessage);
        mChatButton.onClick.AddListener(OpenChatPage);
        mChatInput.onEndEdit.AddListener(OnChatInput);
        mBackButton.onClick.AddListener(OnBack);
    }

    private void OnDestroy()
    {
        GameSocketManager.RemoveMessageHandle("14", 3, OnOutCard);
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveListener((int)GlobalEvent.ChatMessage, OnChatMessage);
        }
    }

    /// <summary>Leaves the table for the lobby; game 14 has no leave message to send.</summary>
    private void OnBack()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
        LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnter(null);
        ClientStateMachine.ChangeState("CStateHome");
    }

    /// <summary>The chat page remembers its tab (chat or move log) for the next time it opens.</summary>
    public void ClearPageState(bool isChat)
    {
        mChatPageIsChat = isChat;
    }

    private void OpenChatPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        GameObject page = PageManager.OpenPage(PageManager.Game14ChatPageName, false);
        if (page != null)
        {
            page.GetComponent<UIGame14ChatPage>().SetOpenData(mMoveList, mChatPageIsChat);
        }
    }

    /// <summary>A line of the move log: "icon?card,card" plays cards, "icon/text" a pass, "*1/icon/text" a chat line.</summary>
    private void AddMove(string line)
    {
        mMoveList.Enqueue(line);
        while (mMoveList.Count > UIGame14ChatPage.MAX_LENGTH)
        {
            mMoveList.Dequeue();
        }
    }

    private void OnOutCard(JsonTextMessage message)
    {
        Big2Proto.SC_SUBS_OUT_CARD data = JsonUtility.FromJson<Big2Proto.SC_SUBS_OUT_CARD>(message.Parse<SC_CMD_GAME_MESSAGE>().body.privatedata);
        if (data.logicSeq <= logicSeq)
        {
            return;
        }
        logicSeq = data.logicSeq;
        if (data.cards.Length == 0)
        {
            AddMove(data.icon + "/" + LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME14_PASS));
        }
        else
        {
            AddMove(data.icon + "?" + string.Join(",", data.cards));
        }
    }

    private void OnChatMessage(int id, object param)
    {
        SC_CMD_CHAT_body chat = (SC_CMD_CHAT_body)param;
        int icon;
        int.TryParse(chat.icon, out icon);
        AddMove("*1/" + icon + "/" + chat.name + ": " + (chat.isEmoj ? "[" + chat.content + "]" : chat.content));
    }

    private void OnChatInput(string text)
    {
        if (text.Trim().Length > 0)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendChatMsg(false, text.Trim());
        }
        mChatInput.text = string.Empty;
    }
}
