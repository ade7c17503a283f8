using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby scene's root: opens the room page of the game the carousel picks, or enters the
/// lottery directly.
/// </summary>
public class UILobby : MonoBehaviour
{
    [SerializeField] private Button mMailButton;

    private static UILobby instance;

    public static UILobby Instance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
        mMailButton.onClick.AddListener(OnMailClick);
    }

    private void OnMailClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        PageManager.OpenPage(PageManager.GetMailPagePath(), false);
    }

    /// <summary>Why a game sent the player back, once, as the login page shows why he came back to it.</summary>
    private void Start()
    {
        if (!string.IsNullOrEmpty(LobbyManager.GetInstance().GetBackReason()))
        {
            GameManager.ShowInfoBox(LobbyManager.GetInstance().GetBackReason(), GameManager.ENMESSAGETYPE.enType_Box);
            LobbyManager.GetInstance().SetBackReason(string.Empty);
        }
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>Opens what the carousel's game id stands for: "4", "5", "6", "7", "14", "21" a room page, "17" the slot page, "100" the lottery.</summary>
    public void DirectGame(string gameId)
    {
        switch (gameId)
        {
            case "4": OpenTexasRooms(-10); break;
            case "5": OpenDominoRooms(-10); break;
            case "6": OpenGame6Rooms(-10); break;
            case "7": OpenRouletteRooms(-10); break;
            case "17": PageManager.OpenPage(PageManager.SlotMachineRoomInLobbyPath, false); break;
            case "21": OpenRoomPage(PageManager.GetRoomPagePath(), "21", -10); break;
            case "14": OpenRoomPage(PageManager.GetRoomPagePath(), "14", -10); break;
            case "100": EnterLottery(); break;
            default: Debug.LogError("no lobby entry for game " + gameId); break;
        }
    }

    /// <summary>The room page of Texas hold'em; roomType -10 lists every type.</summary>
    public void OpenTexasRooms(int roomType)
    {
        OpenRoomPage(PageManager.GetRoomPagePath(), "4", roomType);
    }

    /// <summary>The room page of domino.</summary>
    public void OpenDominoRooms(int roomType)
    {
        OpenRoomPage(PageManager.GetDominoRoomPagePath(), "5", roomType);
    }

    /// <summary>The room page of game 6.</summary>
    public void OpenGame6Rooms(int roomType)
    {
        OpenRoomPage(PageManager.GetSevenPokerRoomPageName(), "6", roomType);
    }

    /// <summary>The room page of roulette.</summary>
    public void OpenRouletteRooms(int roomType)
    {
        OpenRoomPage(PageManager.GetRoomPagePath(), "7", roomType);
    }

    /// <summary>The lottery has one room: it is entered at once.</summary>
    public void EnterLottery()
    {
        LMMonoSingleton<LobbyManager>.GetInstance().EnterRoomRequest("40", "1", -1L);
    }

    private void OpenRoomPage(string path, string gameId, int roomType)
    {
        GameObject page = PageManager.OpenPage(path, false);
        if (page != null && page.GetComponent<UIIxlaRioHallPage>() != null)
        {
            page.GetComponent<UIIxlaRioHallPage>().Open(gameId, roomType);
        }
        else if (page != null && page.GetComponent<UIRoomFivePage>() != null)
        {
            page.GetComponent<UIRoomFivePage>().Open(gameId, roomType);
        }
    }
}
