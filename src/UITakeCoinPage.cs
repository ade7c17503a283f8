using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The take-coin page: how many coins the player takes to a table's chair, from the room's
/// minimum up to its maximum or all he has, whichever is less; OK sits him down with them.
/// </summary>
public class UITakeCoinPage : MonoBehaviour
{
    [SerializeField] private Text mMinText;
    [SerializeField] private Text mMaxText;
    [SerializeField] private InputField mCoinInput;
    [SerializeField] private Button mOkButton;
    [SerializeField] private Button mCloseButton;

    private long mMinCoin;
    private long mMaxCoin;
    private string mGameId;
    private string mRoomId;
    private int mChair;

    private void OnEnable()
    {
        mOkButton.onClick.AddListener(OnOkClick);
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    private void OnDisable()
    {
        mOkButton.onClick.RemoveListener(OnOkClick);
        mCloseButton.onClick.RemoveListener(OnCloseClick);
    }

    /// <summary>The player's coins, the room's limits and the chair to sit at; the amount starts at the minimum.</summary>
    public void cef(long userCoin, long minGold, long maxGold, string gameId, string roomId, int takeType, int chair, bool isSitDown)
    {
        mMinCoin = minGold;
        mMaxCoin = maxGold < userCoin ? maxGold : userCoin;
        mGameId = gameId;
        mRoomId = roomId;
        mChair = chair;
        mMinText.text = UtilityMethodCollection.ToMoneyString((double)mMinCoin);
        mMaxText.text = UtilityMethodCollection.ToMoneyString((double)mMaxCoin);
        mCoinInput.text = mMinCoin.ToString();
    }

    /// <summary>Sits down with the amount typed, brought within the limits.</summary>
    private void OnOkClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        long coin;
        long.TryParse(mCoinInput.text, out coin);
        CS_CMD_SITDOWN request = new CS_CMD_SITDOWN();
        request.cmd = (int)matchid.CMD_SITDOWN;
        request.body = new CS_CMD_SITDOWN_body();
        request.body.gameid = mGameId;
        request.body.roomid = mRoomId;
        request.body.chair = mChair;
        request.body.takeCoin = coin < mMinCoin ? mMinCoin : coin > mMaxCoin ? mMaxCoin : coin;
        GameSocketManager.Send(JsonUtility.ToJson(request), false);
        mn.bas(mn.bac());
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
        mn.bas(mn.bac());
    }
}
