using DG.Tweening;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a seat shows of its player: head, name, stack, hole cards, the bet in front of it, the
/// dealer button, the turn timer and the action tips. A seat has one for playing and one for
/// watching; UIGame4Player talks to the one its mode picks.
/// </summary>
public class UIGame4PlayerPoker : MonoBehaviour
{
    [SerializeField] private Image mHeadImage;
    [SerializeField] private Text mNameText;
    [SerializeField] private Text mChipText;
    [SerializeField] private Text mTipsText;
    [SerializeField] private Text mHandCardDesText;
    [SerializeField] private GameObject mGround;
    [SerializeField] private GameObject mButtonObj;
    [SerializeField] private GameObject mBetRoot;
    [SerializeField] private Text mBetText;
    [SerializeField] private GameObject mWinObj;
    [SerializeField] private Text mWinText;
    [SerializeField] private GameObject mTimeRoot;
    [SerializeField] private Text mTimeText;
    [SerializeField] private Transform mDeck;
    [SerializeField] private UIGame4SendCardAnimation mSendCardAnimation;

    private long mAddChip;
    private long mWinJetton;
    private float mTimeEnd;

    public void SetPlayer(ClientProto.RoomMember pMember)
    {
        int icon;
        int.TryParse(pMember.icon, out icon);
        mHeadImage.sprite = PageManager.GetHeadSprite(icon);
        mNameText.text = pMember.name;
        SetChip(pMember.jetton);
    }

    /// <summary>A seat of a played hand: its player, cards face up, what it won and the dealer button.</summary>
    public void CmdPlayHistory(hisMemberInfo pMember, bool pIsButton)
    {
        ResetSeat();
        int icon;
        int.TryParse(pMember.icon, out icon);
        mHeadImage.sprite = PageManager.GetHeadSprite(icon);
        mNameText.text = pMember.name;
        mChipText.text = string.Empty;
        mSendCardAnimation.ShowCards(pMember.handCards, true, 0f);
        mWinObj.SetActive(pMember.winJetton > 0);
        mWinText.text = pMember.winJetton > 0 ? "+" + UtilityMethodCollection.ToMoneyString((double)pMember.winJetton) : string.Empty;
        mButtonObj.SetActive(pIsButton);
    }

    public void ClearPlayerPokerGame()
    {
        ResetSeat();
        mNameText.text = string.Empty;
        mChipText.text = string.Empty;
        mButtonObj.SetActive(false);
    }

    /// <summary>Back to a seat without cards, bet, tips or timer.</summary>
    public void ResetSeat()
    {
        mSendCardAnimation.HideCards();
        mHandCardDesText.text = string.Empty;
        mTipsText.text = string.Empty;
        ResetHandGround();
        BetTimeout();
        ClearAllChip();
    }

    public void SetGround(bool pVisible)
    {
        mGround.SetActive(pVisible);
    }

    public Transform GetTransformDeck()
    {
        return mDeck;
    }

    public void ClearAllChip()
    {
        mAddChip = 0;
        mBetText.text = string.Empty;
        mBetRoot.transform.localPosition = Vector3.zero;
        mBetRoot.SetActive(false);
    }

    public long GetAddChip()
    {
        return mAddChip;
    }

    /// <summary>The bet flies to the pot and is cleared when it lands; without a move it only goes back in place.</summary>
    public Tween MoveChipToPoolPosition(bool isMoveToPoll, Transform pPolePosition, bool isImmediately)
    {
        if (!isMoveToPoll)
        {
            mBetRoot.transform.localPosition = Vector3.zero;
            return null;
        }
        return mBetRoot.transform.DOMove(pPolePosition.position, isImmediately ? 0f : 0.4f).OnKill(ClearAllChip);
    }

    public void WinChipToHand()
    {
        mWinObj.SetActive(true);
    }

    public void ChoiceAnotherWinChips(bool pShow)
    {
        mWinObj.SetActive(pShow);
    }

    /// <summary>The seat's bet this round (its total) with the action that made it.</summary>
    public void AddBlindLowBetChips(BetState pState, long pTurnAllChip)
    {
        mAddChip = pTurnAllChip;
        mBetRoot.SetActive(pTurnAllChip > 0);
        mBetText.text = UtilityMethodCollection.ToMoneyString((double)pTurnAllChip);
        mTipsText.text = UIGame4Root.GetBetStateText(pState);
    }

    public void AddBlindLowBetChips(long betNum, long playerCoin, long allBetNum)
    {
        AddBlindLowBetChips(BetState.enTPBetState_BET, allBetNum);
        SetChip(playerCoin);
    }

    public void SetTurnChip(long chips, bool isPlaying)
    {
        AddBlindLowBetChips(BetState.enTPBetState_NONE, isPlaying ? chips : 0);
    }

    public void NextTurn()
    {
        mTipsText.text = string.Empty;
    }

    public UIGame4SendCardAnimation GetSendCardAnimation()
    {
        return mSendCardAnimation;
    }

    public void ResetHandGround()
    {
        SetGround(false);
        mWinJetton = 0;
        mWinText.text = string.Empty;
        mWinObj.SetActive(false);
    }

    /// <summary>State 0 hides the hand description, another shows the card type pValue (KEY_GAME4_CARDTYPE_n).</summary>
    public void SetPlayerCardState(int pState, int pValue)
    {
        mHandCardDesText.text = pState == 0 ? string.Empty : LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_CARDTYPE_0 + pValue);
    }

    /// <summary>The turn timer with pResidue seconds left; none left (the default) stops it.</summary>
    public void BetTimeout(float pResidue = 0f)
    {
        SetTimeCount(pResidue, pResidue);
    }

    public void SetTimeCount(float pRemain, float pAll)
    {
        mTimeEnd = Time.time + pRemain;
        mTimeRoot.SetActive(true);
        Update();
    }

    private void Update()
    {
        if (mTimeRoot.activeSelf)
        {
            float left = mTimeEnd - Time.time;
            mTimeText.text = left > 0 ? Mathf.CeilToInt(left).ToString() : string.Empty;
            mTimeRoot.SetActive(left > 0);
        }
    }

    public void ShowTips(string pTips, float pTime)
    {
        mTipsText.text = pTips;
    }

    public void SetChip(long chip)
    {
        mChipText.text = UtilityMethodCollection.ToMoneyString((double)chip);
    }

    public void PlayerHand(CmpPlayer pGame, int[] pHandCardIndex)
    {
        mSendCardAnimation.ShowCards(pHandCardIndex, true, 0.65f);
    }

    public void ShowOpenHandCardAnimation(int[] pHandCardIndex, bool isMe, float pShowTime)
    {
        mSendCardAnimation.ShowCards(pHandCardIndex, isMe, pShowTime);
    }

    public void ShowHandCard(int[] pHandCardIndex, bool pIsShow)
    {
        mSendCardAnimation.ShowCards(pHandCardIndex, pIsShow, 0f);
    }

    /// <summary>A pot this seat takes (a share when several win it), shown added to the other pots it took this hand.</summary>
    public void ShowPotResult(PotCmpRes pPotCmpRes)
    {
        mWinJetton += pPotCmpRes.potJetton / Mathf.Max(1, pPotCmpRes.winners.Length);
        mWinObj.SetActive(true);
        mWinText.text = "+" + UtilityMethodCollection.ToMoneyString((double)mWinJetton);
    }

    public Tween SetButtonToggle(bool pIsButton, Transform pFrom, bool pIsAnimation)
    {
        mButtonObj.SetActive(pIsButton);
        return mButtonObj.transform.DOScale(Vector3.one, pIsAnimation ? 0.3f : 0f);
    }

    public void SetHandCardDes(string pDes, float pDelay)
    {
        mHandCardDesText.text = pDes;
    }
}
