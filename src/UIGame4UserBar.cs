using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The local player's bet bar: on its turn fold, check or call, raise and all-in, each sent as the
/// table's bet message (game "4", sub-command 2); while others act, the pre-selection.
/// </summary>
public class UIGame4UserBar : MonoBehaviour
{
    [SerializeField] private GameObject mBetRoot;
    [SerializeField] private Button mFoldButton;
    [SerializeField] private Button mCheckButton;
    [SerializeField] private Button mCallButton;
    [SerializeField] private Text mCallText;
    [SerializeField] private Button mRaiseButton;
    [SerializeField] private Text mRaiseText;
    [SerializeField] private Button mAllInButton;
    [SerializeField] private GameObject mPreSelectRoot;
    [SerializeField] private Text mPreCallText;
    /// <summary>While others act: 0 checks or folds, 1 checks or calls, when the turn comes.</summary>
    [SerializeField] private Button[] mPreSelectButtons;
    [SerializeField] private Sprite mSelectedSprite;
    [SerializeField] private Sprite mUnSelectedSprite;

    private long mCallJetton;
    private long mPreCallJetton;
    private long mRaiseJetton;
    private long mStack;

    private void Awake()
    {
        mFoldButton.onClick.AddListener(delegate { SendBet(BetState.enTPBetState_FOLD, 0); });
        mCheckButton.onClick.AddListener(delegate { SendBet(BetState.enTPBetState_CHECK, 0); });
        mCallButton.onClick.AddListener(delegate { SendBet(BetState.enTPBetState_CALL, mCallJetton); });
        mRaiseButton.onClick.AddListener(delegate { SendBet(mCallJetton > 0 ? BetState.enTPBetState_RAISE : BetState.enTPBetState_BET, mRaiseJetton); });
        mAllInButton.onClick.AddListener(delegate { SendBet(BetState.enTPBetState_ALLIN, mStack); });
        for (int i = 0; i < mPreSelectButtons.Length; i++)
        {
            int index = i;
            mPreSelectButtons[i].onClick.AddListener(delegate { UIGame4Root.Get().SetPreSelectIndex(index); });
        }
    }

    /// <summary>
    /// The local player's turn: check when there is nothing to call, else call; a raise adds the minimum raise; all-in is the whole stack.
    /// A pre-selection (pPreSelect, -1 none) made for this amount to call acts at once as its button.
    /// </summary>
    public void ShowBet(SC_SUBS_NOTICE_BET pNotice, long pStack, int pPreSelect)
    {
        mCallJetton = System.Math.Min(pNotice.callJetton, pStack);
        mRaiseJetton = pNotice.callJetton + pNotice.minRaise;
        mStack = pStack;
        mPreSelectRoot.SetActive(false);
        mBetRoot.SetActive(true);
        mCheckButton.gameObject.SetActive(pNotice.callJetton == 0);
        mCallButton.gameObject.SetActive(pNotice.callJetton > 0);
        mCallText.text = UtilityMethodCollection.ToMoneyString((double)mCallJetton);
        mRaiseButton.gameObject.SetActive(mRaiseJetton < pStack);
        mRaiseText.text = UtilityMethodCollection.ToMoneyString((double)mRaiseJetton);
        mAllInButton.gameObject.SetActive(true);
        if (pPreSelect >= 0 && pNotice.callJetton == mPreCallJetton)
        {
            (pNotice.callJetton == 0 ? mCheckButton : pPreSelect == 0 ? mFoldButton : mCallButton).onClick.Invoke();
        }
    }

    public void Hide()
    {
        mBetRoot.SetActive(false);
        mPreSelectRoot.SetActive(false);
    }

    /// <summary>What the stack allows against the others: 2 only all-in (no raise), 1 all-in as well, 0 no all-in.</summary>
    public void SetPlayerAllIn(int pLevel)
    {
        mAllInButton.gameObject.SetActive(pLevel > 0);
        mRaiseButton.gameObject.SetActive(pLevel < 2);
    }

    public void ClosePlayerAllIn()
    {
        mAllInButton.gameObject.SetActive(false);
    }

    /// <summary>A new amount to call drops the pre-selection made for the old one.</summary>
    public void SetPreSelect(SC_SUBS_PRE_SELECTION pData)
    {
        if (pData.callJetton != mPreCallJetton)
        {
            UIGame4Root.Get().SetPreSelectIndex(-1);
        }
        mPreCallJetton = pData.callJetton;
        mPreSelectRoot.SetActive(true);
        mPreCallText.text = UtilityMethodCollection.ToMoneyString((double)pData.callJetton);
    }

    /// <summary>The chosen pre-selection is marked; -1 marks none.</summary>
    public void MarkPreSelect(int pIndex)
    {
        for (int i = 0; i < mPreSelectButtons.Length; i++)
        {
            mPreSelectButtons[i].GetComponent<Image>().sprite = i == pIndex ? mSelectedSprite : mUnSelectedSprite;
        }
    }

    private void SendBet(BetState pState, long pJetton)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        CS_SUBS_BET bet = new CS_SUBS_BET();
        bet.betType = (int)pState;
        bet.jetton = pJetton;
        PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, "4", 2, JsonUtility.ToJson(bet));
        Hide();
    }
}
