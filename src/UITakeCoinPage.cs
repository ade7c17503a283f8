/*
 * Shows a player's coins and a room's buy-in range, and holds a take amount that always passes
 * through SetTakeCoin's clamp. The keypad page changes that amount through its onInputOk callback.
 * InitMessage must run before OK is pressed, because it stores the game, room, chair and sit-down
 * flag that OnOkClick sends, and it also sets the starting amount. OK sends one request and closes
 * the page without waiting for a reply, while Cancel closes it without sending anything.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coins a player takes to a seat: the account's coins and the room's range, the amount typed
/// on the keypad (the minimum to start with); OK sends the sit-down for the chair, or, when it is
/// not a sit-down, the table's add-chips message.
/// </summary>
public class UITakeCoinPage : MonoBehaviour
{
    [SerializeField] private Text mCoinText;
    [SerializeField] private Text mRangeText;
    [SerializeField] private Text mTakeText;
    [SerializeField] private Button mInputButton;
    [SerializeField] private Button mOkButton;
    [SerializeField] private Button mCancelButton;
    [SerializeField] private UITakeCoinInputNumPage mInputNumPage;

    private long mCoin;
    private long mMinGold;
    private long mMaxGold;
    private long mTakeCoin;
    private string mGameId;
    private string mRoomId;
    private bool mIsSitDown;
    private int mChair;

    private void Awake()
    {
        // The keypad reports its number through this delegate, so a confirmed entry goes through
        // the same clamp as the starting value.
        mInputNumPage.onInputOk = OnInputOk;
        mInputButton.onClick.AddListener(OnInputClick);
        mOkButton.onClick.AddListener(OnOkClick);
        mCancelButton.onClick.AddListener(Close);
    }

    public void InitMessage(long pCoin, long pMinGold, long pMaxGold, string pGameId, string pRoomId, int pTakeType, int pChair, bool pIsSitDown, long pTakeCoin = 0L)
    {
        mCoin = pCoin;
        mMinGold = pMinGold;
        mMaxGold = pMaxGold;
        mGameId = pGameId;
        mRoomId = pRoomId;
        mIsSitDown = pIsSitDown;
        mChair = pChair;
        mCoinText.text = UtilityMethodCollection.ToMoneyString((double)pCoin);
        mRangeText.text = UtilityMethodCollection.ToMoneyString((double)pMinGold) + " - " + UtilityMethodCollection.ToMoneyString((double)pMaxGold);
        // A pTakeCoin of 0 or below starts the amount at the room's minimum. A positive one, such
        // as an earlier take, is clamped the same way as a typed value.
        SetTakeCoin(pTakeCoin > 0 ? pTakeCoin : pMinGold);
    }

    /// <summary>The amount stays within the room's range and the account's coins.</summary>
    private void SetTakeCoin(long pCoin)
    {
        // The minimum is applied last. With min 100, max 1000, coin 500 and 800 typed, the inner
        // Min gives 500 and the Max keeps 500. With coin 50, the inner Min gives 50 and the Max
        // raises it to 100, so the room's minimum wins over the account's coins.
        mTakeCoin = System.Math.Max(mMinGold, System.Math.Min(pCoin, System.Math.Min(mMaxGold, mCoin)));
        mTakeText.text = UtilityMethodCollection.ToMoneyString((double)mTakeCoin);
    }

    private void OnInputClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        mInputNumPage.gameObject.SetActive(true);
        mInputNumPage.ResetNumber();
    }

    private void OnInputOk(long pNum)
    {
        SetTakeCoin(pNum);
    }

    private void OnOkClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        if (!mIsSitDown)
        {
            TexaspokerProto.CS_SUBS_ADD_CHIPS add = new TexaspokerProto.CS_SUBS_ADD_CHIPS();
            add.jetton = mTakeCoin;
            // This path sends only the amount, under the game id with sub-command 16. Neither the
            // room nor the chair goes with it.
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, mGameId, 16, JsonUtility.ToJson(add));
        }
        else
        {
            CS_CMD_SITDOWN request = new CS_CMD_SITDOWN();
            request.cmd = (int)CommandId.CMD_SITDOWN;
            request.body = new CS_CMD_SITDOWN_body();
            request.body.gameid = mGameId;
            request.body.roomid = mRoomId;
            request.body.chair = mChair;
            request.body.takeCoin = mTakeCoin;
            GameSocketManager.Send(JsonUtility.ToJson(request), false);
        }
        // The page closes right after sending, whichever path ran, before the server has answered.
        Close();
    }

    private void Close()
    {
        PageManager.ClosePage(gameObject.name);
    }
}
