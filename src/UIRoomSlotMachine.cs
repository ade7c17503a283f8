using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot games' page of the lobby: the dragon carousel, whose centred page opens the room list
/// of its room type, and the machine tiles with the players and jackpots the server sends.
/// </summary>
internal sealed class UIRoomSlotMachine : MonoBehaviour
{
    /// <summary>The game id of the Five Dragon slot.</summary>
    internal const string GameDragonId = "17";

    [SerializeField] private Game17.ViewForDragons m_DragonView;
    [SerializeField] private Button m_CloseButton;

    private static UIRoomSlotMachine instance;

    internal static UIRoomSlotMachine Instance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
        m_CloseButton.onClick.AddListener(OnCloseClick);
        GameSocketManager.AddMessageHandle(GameDragonId, (int)Game17.Game17Global.SubCmd.SLOT_INFO, OnSlotInfo);
    }

    /// <summary>Sets up the carousel and asks for the machines' players and jackpots.</summary>
    private void Start()
    {
        m_DragonView.MyStart();
        PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, GameDragonId, (int)Game17.Game17Global.SubCmd.SLOT_INFO, string.Empty);
    }

    private void OnDestroy()
    {
        GameSocketManager.RemoveMessageHandle(GameDragonId, (int)Game17.Game17Global.SubCmd.SLOT_INFO, OnSlotInfo);
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>Opens the new dragon game's room list of a room type.</summary>
    internal void OpenSpecTypeRoom(int roomType)
    {
        GameObject page = PageManager.OpenGamePage(GameConst.GameType.FiveDragonNew, PageManager.GamePage.RoomPage);
        if (page != null)
        {
            page.GetComponent<Game17New.UIRoomDragonNewPage>().Open(roomType);
        }
    }

    /// <summary>Each tile shows the machine of its game, or that its game has none.</summary>
    private void OnSlotInfo(JsonTextMessage message)
    {
        SoltUnitInfo[] units = message.Parse<SC_GAME17_MESSAGE>().body.units;
        foreach (Game17.UIRoomSlotMachineItem tile in GetComponentsInChildren<Game17.UIRoomSlotMachineItem>(true))
        {
            tile.ShowSlotMachineInfo(System.Array.Find(units, u => u.gameId == tile.CurGameId));
        }
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
        PageManager.ClosePage(gameObject.name);
    }
}
