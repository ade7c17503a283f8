/*
 * Runs one seat of a poker table: it shows the seat's occupant through one of two poker views, or
 * shows invite or sit-down controls when the seat is empty. mMode, which SetEnterMode sets,
 * decides which view most calls are forwarded to. A mode matching neither Game nor Watch makes
 * those forwards do nothing. Alongside the views the seat keeps its chair id, occupant id and
 * name, a running chip total for the turn, a bet state, a playing flag and the last stack shown.
 * SetEnterMode must come before SetPlayer, since SetPlayer lays out the roots by mode. PlayChipAni
 * chains GetAddChip and MoveChipToPoolPosition so a callback runs after the bet flies to the pot.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using ClientProto;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class UIGame4Player : MonoBehaviour
{
    #region Property

    /// <summary>
    /// View used in Game mode. ClearPlayer, LeaveSeat, ShowTips and IsOpenHandCardShow compare it
    /// with the watch view, so putting the same component in both fields changes what those methods
    /// do.
    /// </summary>
    [SerializeField]
    UIGame4PlayerPoker mUIGame4PlayerPokerGame;
    /// <summary>
    /// View used in Watch mode. LeaveSeat and SetPlayer's empty branch hide it, which leaves the
    /// game view as the visible one.
    /// </summary>
    [SerializeField]
    UIGame4PlayerPoker mUIGame4PlayerPokerWatch;
    /// <summary>
    /// Shown while the seat is occupied (SetPlayer with a member, or CmdPlayHistory with bIsSet)
    /// and hidden when it is empty.
    /// </summary>
    [SerializeField]
    GameObject mPokerRootObj;
    /// <summary>
    /// On an empty seat it is shown in Game mode and hidden in Watch mode; SetInviteButtonVisible
    /// swaps it with the sit-down root.
    /// </summary>
    [SerializeField]
    GameObject mInviteRootObj;
    /// <summary>
    /// Shown for an empty seat in Watch mode, through ShowSitDownRoot, which also sets its arrow
    /// child.
    /// </summary>
    [SerializeField]
    GameObject mSitdownRootObj;
    [SerializeField]
    Button mInviteButton;
    [SerializeField]
    Button mSitdownButton;
    [SerializeField]
    UIGame4Talk mTalk;
    /// <summary>
    /// Chip display outside the two views. LeaveSeat and AddLastPlayerChip set it directly, and
    /// MovePlayerChip hides it. No code here checks it for null before use.
    /// </summary>
    [SerializeField]
    UIGame4PlayerChip mPlayerStartUpChip;

    /// <summary>
    /// Stays -1 until SetPlayer assigns it. OnSitDownButtonClick sends it with the sit-down
    /// request.
    /// </summary>
    int mChairID = -1;
    /// <summary>
    /// Clear resets it. HasPlayer reads the seat as occupied only while this differs from
    /// string.Empty.
    /// </summary>
    string mID = string.Empty;
    string mName = string.Empty;

    /// <summary>
    /// Keeps its default value until SetEnterMode assigns it. Clear does not reset it.
    /// </summary>
    enPlayerMode mMode;
    /// <summary>
    /// Set only by SetPlayer and passed on to the take-coin page when the sit-down button is
    /// clicked.
    /// </summary>
    string mRoomID;

    /// <summary>
    /// 底池筹码
    /// </summary>
    long mTurnAllChip;

    /// <summary>
    /// 下注状态
    /// </summary>
    int mBetState = 0;

    /// <summary>
    /// 是否正在游戏中
    /// </summary>
    bool mIsPlaying;

    /// <summary>
    /// The stack the seat holds on the table, as SetChip last showed it.
    /// </summary>
    long mTotalJetton;
    #endregion Property

    #region Method
    /// <summary>
    /// Stores the chair and room first, then resets the views before laying out the roots. Only the
    /// null branch calls Clear. Replacing one member with another therefore keeps mTurnAllChip,
    /// mIsPlaying, mBetState and mTotalJetton from before.
    /// </summary>
    public void SetPlayer(RoomMember pMember, int pChairID, string pRoomID)
    {
        mChairID = pChairID;
        mRoomID = pRoomID;
        // Runs for both branches, so the previous occupant's cards and chips are reset even when
        // the seat becomes empty.
        ClearPlayer();

        if (pMember != null)
        {
            mID = pMember.id;
            mName = pMember.name;

            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }

            //同步玩家数据
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.SetPlayer(pMember);
                }
            }
            else
            if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.SetPlayer(pMember);
                }
            }

        }
        else
        {
            // Wipes the id and name so HasPlayer turns false, and zeroes the turn total and the
            // playing flag.
            Clear();
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            // An empty seat leaves the game view active and the watch view hidden, the same layout
            // CmdPlayHistory and LeaveSeat end with.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            //显示玩家头像
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else
            if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    ShowSitDownRoot();
                }
            }


        }
    }

    /// <summary>
    /// Each listener is added here and removed in OnDisable. SetEnterMode toggles the object, which
    /// runs both methods, so this pairing keeps handlers from stacking up.
    /// </summary>
    void OnEnable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(OnInviteButtonClick);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(OnSitDownButtonClick);
        }
    }

    void OnDisable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(OnInviteButtonClick);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(OnSitDownButtonClick);
        }
    }
    
    void Start()
    {


    }

    /// <summary>
    /// 清理玩家
    /// </summary>
    void Clear()
    {
        // Leaves mChairID, mMode, mRoomID, mBetState and mTotalJetton untouched.
        mID = string.Empty;
        mName = string.Empty;
        mTurnAllChip = 0;
        mIsPlaying = false;
    }

    /// <summary>
    /// 显示坐下按钮
    /// </summary>
    public void ShowSitDownRoot()
    {
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);
            // Both branches enable the button; the only difference is the "jiantou" child. It is
            // hidden when the coin balance is below twice the room minimum and shown otherwise.
            // For example, with a minimum of 100, a balance of 150 hides it and 250 shows it. The
            // sit-down root must have that child.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < UIGame4Root.Get().GetRoomMinGold() * 2)
            {                
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
            }
            else
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 设置邀请按钮可视
    /// </summary>
    /// <param name="pVisible"></param>
    public void SetInviteButtonVisible(bool pVisible)
    {
        // Swaps the two roots only when the one being hidden is currently active. If pVisible is
        // false and the invite root is already inactive, nothing changes.
        if (!pVisible)
        {
            if ((mInviteRootObj != null) && (mInviteRootObj.gameObject.activeSelf == true))
            {             
                mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null)
                {
                    ShowSitDownRoot();
                }
            }
        }
        else
        {
            if ((mSitdownRootObj != null) && (mSitdownRootObj.gameObject.activeSelf))
            {
                mSitdownRootObj.gameObject.SetActive(false);
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Always drives the game view, whatever mMode is, and hides the watch view first. bIsSet picks
    /// the occupied layout or the invite layout.
    /// </summary>
    public void CmdPlayHistory(TexaspokerProto.hisMemberInfo pMemberInfo, 
        bool pIsNeedAnimationWin)
    {


        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }

        if (pMemberInfo.bIsSet)
        {
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(true);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            // The game view is called here without a null check, unlike the activation calls
            // above.
            mUIGame4PlayerPokerGame.CmdPlayHistory(pMemberInfo, pIsNeedAnimationWin);



        }
        else
        {

            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
            mUIGame4PlayerPokerGame.ClearPlayerPokerGame();

        }
    }

    /// <summary>
    /// 设置玩家的玩家模式
    /// </summary>
    public void SetEnterMode(enPlayerMode pMode,bool pVisible)
    {
        // Clearing comes before the mode change, and the activation happens last, so OnEnable or
        // OnDisable runs with the new mode already stored.
        Clear();
        mMode = pMode;
        this.gameObject.SetActive(pVisible);
    }

    /// <summary>
    /// 玩家离座
    /// </summary>
    public void LeaveSeat(long pTurnJetton)
    {
        // Order matters. The roots are laid out by mode, chips are cleared on both views, and
        // Clear wipes the seat's fields. Only then is pTurnJetton shown on the start-up chip at
        // once, so Clear does not undo that display.
        mIsPlaying = false;
        if (mPokerRootObj != null)
        {
            mPokerRootObj.gameObject.SetActive(false);
        }
        if(mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(true);
            }
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(false);
            }
        }
        else
        if(mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mInviteRootObj != null)
            {
                mInviteRootObj.gameObject.SetActive(false);
            }
            if(mSitdownRootObj != null)
            {
                ShowSitDownRoot();
            }
        }

        HandleClearPlayerChip();
        Clear();

        // mTurnAllChip has not been cleared yet at this point, but the chip shown below comes from
        // the argument, not from the field.
        Debug.LogError("iTurnJetton:" + pTurnJetton);
        if (pTurnJetton > 0)
        {
            mPlayerStartUpChip.SetChip(TexaspokerProto.BetState.enTPBetState_FOLD, pTurnJetton, isImmediately: true);
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetSeat();
        }
        // The game view is reset only when it is a different component from the watch view, so a
        // shared component is not reset twice. When both fields are null they compare equal and
        // the call is skipped.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.ResetSeat();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
          
    }

    public void SetGroundMask(bool pVisible)
    {

        // Only the view matching mMode is masked; the hidden view keeps its previous mask.
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetGround(pVisible);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetGround(pVisible);
            }
        }

    }

    /// <summary>
    /// Returns null when the mode matches neither view or that view is missing, so callers must
    /// handle null.
    /// </summary>
    public Transform GetTransformDeck()
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetTransformDeck();
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetTransformDeck();
            }
        }
        return null;
    }

    public void ClearTurnJetton()
    {
        Debug.LogError("clearTurnChip");
        mTurnAllChip  = 0;
    }

    /// <summary>
    /// 设置底池筹码
    /// </summary>
    public void SetTurnJetton(long pChip)
    {
        // Overwrites the running total, while AddLastPlayerChip adds to it.
        Debug.LogError("SetTurnChip：" + pChip);
        mTurnAllChip = pChip;
    }

    /// <summary>
    /// 清理下注筹码
    /// </summary>
    public void ClearPlayerChip()
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearAllChip();
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearAllChip();
            }
        }
    }

    /// <summary>
    /// Returns 0 when no view answers. PlayChipAni treats 0 as nothing to move.
    /// </summary>
    public long GetAddChip()
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetAddChip();
            }
        }
        else
         if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetAddChip();
            }
        }
        return 0;
    }

    /// <summary>
    /// 移动到底池
    /// </summary>
    public DG.Tweening.Tween MoveChipToPoolPosition(bool isMoveToPoll, Transform pPolePosition, bool isImmediately = false)
    {
        
        // With true, only the mode's view animates and its tween is returned. With false, both
        // views are told with no target, and the method returns null. A null return also comes
        // when the mode's view is missing.
        if (isMoveToPoll)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                   return mUIGame4PlayerPokerGame.MoveChipToPoolPosition(true, pPolePosition, isImmediately);
                }
            }
            else
            if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                   return  mUIGame4PlayerPokerWatch.MoveChipToPoolPosition(true, pPolePosition, isImmediately);
                }
            }
        }
        else
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.MoveChipToPoolPosition(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.MoveChipToPoolPosition(false, null, false);
            }
        }
        return null;
        
    }

    /// <summary>
    /// 赢取已下筹码
    /// </summary>
    public void WinChipToHand()
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.WinChipToHand();
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.WinChipToHand();
            }
        }
            
        
    }

 
    public void AddLastPlayerChip(TexaspokerProto.BetState pCompare,long pChip)
    {

        // The flag ends up true only when neither view is active. Only then does the start-up chip
        // show pChip, and only when pChip is positive.
        bool isImmediately = true;

        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            isImmediately = false;
        }
        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            isImmediately = false;
        }

        if (isImmediately && pChip>0)
        {
            mPlayerStartUpChip.SetChip(TexaspokerProto.BetState.enTPBetState_FOLD, pChip, isImmediately: false);
        }

        Debug.LogError("AddTurnChip：" + pChip);
        // Adds the chip to the running total and sends the total, not pChip, to the view. For
        // example, a total of 20 and pChip of 30 passes 50 to AddBlindLowBetChips.
        mTurnAllChip += pChip;
        // Overwrites any bet state set through SetPlayerBetState.
        mBetState = (int)pCompare;


        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.AddBlindLowBetChips(pCompare, mTurnAllChip);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.AddBlindLowBetChips(pCompare, mTurnAllChip);
            }
        }
    }

    public void PlayerNextTurn()
    {

        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.NextTurn();
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.NextTurn();
            }
        }
    }

    /// <summary>
    /// Returns false for every seat; nothing in this class marks the local player.
    /// </summary>
    public bool IsMe()
    {
        return false;
    }

    /// <summary>
    /// Returns null when no view matches. DeleteHandCard checks for that before hiding cards.
    /// </summary>
    public UIGame4SendCardAnimation GetSendCardAnimation()
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetSendCardAnimation();
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
        }
        return null;
    }

    public void SetPlaying(bool pPlaying)
    {
        // Read by SetTurnChips, which passes it to the view, and by IsActivePlaying. Clear and
        // LeaveSeat reset it to false.
        mIsPlaying = pPlaying;
    }

    public void ResetHandGround()
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetHandGround();
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetHandGround();
            }
        }

    }

    /// <summary>
    /// Passes the amounts straight to the view and leaves mTurnAllChip and mBetState unchanged,
    /// unlike the two-argument call in AddLastPlayerChip.
    /// </summary>
    public void AddBlindLowBetChips(long betNum, long playerCoin, long allBetNum)
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.AddBlindLowBetChips(betNum, playerCoin, allBetNum);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.AddBlindLowBetChips(betNum, playerCoin, allBetNum);
            }
        }
    }

    public void SetPlayerCardState(int pState, int pValue)
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayerCardState(pState, pValue);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayerCardState(pState, pValue);
            }
        }
    }

    void OnDestroy()
    {
        // Drops the serialized references. mTalk and mPlayerStartUpChip are not cleared here.
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }



    /// <summary>
    /// 下注超时
    /// </summary>
    public void BetTimeout(float pResidue = 0f)
    {
        // Neither branch checks the view for null before forwarding.
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.BetTimeout(pResidue);
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.BetTimeout(pResidue);
        }
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    public void ShowTips(string pTips, float pTime)
    {
        // Tips show only in Game mode and only when the two views are distinct components; Watch
        // mode shows nothing.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == enPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowTips(pTips, pTime);
        }
    }

    /// <summary>
    /// 设置下注筹码
    /// </summary>
    public void SetTurnChips(long chips)
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                // The view receives the playing flag too, so SetPlaying should run before this
                // when the flag changes.
                mUIGame4PlayerPokerGame.SetTurnChip(chips, mIsPlaying);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetTurnChip(chips, mIsPlaying);
            }
        }
    }

    /// <summary>
    /// 移动下注显示
    /// </summary>
    public void MovePlayerChip()
    {
        // Hides the start-up chip only when its vertical scale is exactly 1; at any other scale,
        // such as 0.5, it stays. Afterwards the mode's view clears its chips.
        if (mPlayerStartUpChip.transform.localScale.y == 1f)
        {
            mPlayerStartUpChip.HideChip();
        }
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearAllChip();
            }
        }
        else
            if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearAllChip();
            }
        }
    }

    /// <summary>
    /// 清理玩家
    /// </summary>
    public void ClearPlayer()
    {
        // Resets the start-up chip, both seats and both views' chips, regardless of mode. It does
        // not touch the id, name or any counters.
        InitStartUpChip();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ResetSeat();
        }
        // The watch view is reset only when it is a separate, non-null component, so a shared
        // component is not reset twice.
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetSeat();
        }
        HandleClearPlayerChip();
    }

    /// <summary>
    /// 初始化起始筹码
    /// </summary>
    public void InitStartUpChip()
    {
        mPlayerStartUpChip.Init();
    }

    /// <summary>
    /// 获取底池筹码
    /// </summary>
    public long GetTurnJetton()
    {
        // Holds the total built by AddLastPlayerChip since the last SetTurnJetton, ClearTurnJetton
        // or Clear.
        return mTurnAllChip;
    }

    /// <summary>
    /// 座位号
    /// </summary>
    public int GetChairID()
    {
        // Returns -1 until SetPlayer has run.
        return mChairID;
    }

    /// <summary>
    /// 设置玩家筹码
    /// </summary>
    public void SetChip(long chip)
    {
        Debug.LogError("SetChips:" + GetChairID() + ":" + chip);
        // The stack is stored whatever the mode, so GetTotalJetton reflects it even when no view
        // receives the update. Clear does not reset it.
        mTotalJetton = chip;
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetChip(chip);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetChip(chip);
            }
        }
    }

    /// <summary>
    /// ID
    /// </summary>
    public string GetID()
    {
        return mID;
    }

    /// <summary>
    /// 名字
    /// </summary>
    public string GetName()
    {
        return mName;
    }

    /// <summary>
    /// 获取是否正在游戏中
    /// </summary>
    public bool IsPlaying()
    {
        return mIsPlaying;
    }

    /// <summary>
    /// 用户下注状态
    /// </summary>
    public void SetPlayerBetState(int pBetState)
    {
        // AddLastPlayerChip also writes this field. Clear leaves it alone, so only
        // ClearPlayerBetState resets it to 0.
        mBetState = pBetState;
    }

    /// <summary>
    /// 清理用户下注状态
    /// </summary>
    public void ClearPlayerBetState()
    {
        mBetState = 0;
    }

    /// <summary>
    /// 用户下注状态
    /// </summary>
    public int GetPlayerBetState()
    {
        return mBetState;
    }

    /// <summary>
    /// 是否是正在游戏中的可见玩家
    /// </summary>
    /// <returns></returns>
    public bool IsActivePlaying()
    {
        bool state = false;
        // Checks activeSelf rather than activeInHierarchy, so a seat under an inactive parent can
        // still count as active and playing.
        if (this.gameObject.activeSelf && mIsPlaying)
        {
            state = true;
        }

        return state;
    }

    /// <summary>
    /// 点击邀请好友按钮
    /// </summary>
    void OnInviteButtonClick()
    {
        // Only plays a sound and logs; no invite is sent from here.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.Game4Sounds.topDownHuaChang);
        Debug.Log("邀请好友");
    }

    /// <summary>
    /// 点击坐下按钮
    /// </summary>
    void OnSitDownButtonClick()
    {
        SC_CMD_ROOM_ENTER_body roomEnterInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnter();
        // The room's minimum and maximum gold come from the JSON in fixRoomPrivate, not from the
        // room root that ShowSitDownRoot reads.
        FixRoomTexasInfo tempFixRoomInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomEnterInfo.roomInfo.fixRoomPrivate);
        // The threshold here is the plain minimum, while ShowSitDownRoot uses twice the minimum.
        // With a minimum of 100, a balance of 150 may sit down even though the arrow is hidden.
        if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < tempFixRoomInfo.minGold)
        {
            //提示
            UIGame4Root.Get().ShowTextNotify(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }

        Debug.Log("坐下:" + mChairID);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.Game4Sounds.topDownHuaChang);
        //添加金币
        long playerCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
        // The page opener can return null, and the page may lack the component, so each step is
        // checked before InitMessage.
        GameObject tkPage = PageManager.OpenPage(PageManager.GetTakeCoinPagePath(), false);
        if (tkPage != null)
        {
            UITakeCoinPage takePage = tkPage.GetComponent<UITakeCoinPage>();
            if (takePage != null)
            {
                takePage.InitMessage(playerCoin, tempFixRoomInfo.minGold, tempFixRoomInfo.maxGold, roomEnterInfo.gameid, mRoomID, 1, mChairID, true, 0L);
            }
        }
    }

    /// <summary>
    /// 玩家精灵图片
    /// </summary>
    /// <param name="pIsDefault">是否加载默认头像</param>
    /// <param name="pIconName">头像名称</param>
    /// <param name="pSprite">精灵组</param>
    public void ShowSpriteTalk(bool pIsDefault, string pIconName, Sprite[] pSprite)
    {
        // Forwards to the talk bubble without a null check and regardless of mode.
        mTalk.ShowSpriteTalk(pIsDefault, pIconName, pSprite);
    }

    /// <summary>
    /// 选择赢取已下注筹码
    /// </summary>
    public void ChoiceAnotherWinChips()
    {

        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                // Both branches pass true.
                mUIGame4PlayerPokerGame.ChoiceAnotherWinChips(true);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ChoiceAnotherWinChips(true);
            }
        }
    }

    /// <summary>
    /// 手牌
    /// </summary>
    public void PlayerHand(TexaspokerProto.CmpPlayer pGame, int[] pHandCardIndex)
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.PlayerHand(pGame, pHandCardIndex);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayerHand(pGame, pHandCardIndex);
            }
        }
    }

    public void ShowOpenHandCardAnimation(int[] pHandCardIndex, bool isMe = false, float pShowTime = 0)
    {
        // When IsOpenHandCardShow is false, the mismatch is only logged and the animation still
        // runs. Neither branch checks its view for null.
        if (!IsOpenHandCardShow())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }

        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowOpenHandCardAnimation(pHandCardIndex, isMe, pShowTime);
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.ShowOpenHandCardAnimation(pHandCardIndex, isMe, pShowTime);
        }
    }

    public void ShowHandCard(int[] pHandCardIndex, bool pIsShow)
    {
        // This is the reverse check of ShowOpenHandCardAnimation: it logs when the views are
        // distinct, then forwards anyway.
        if (IsOpenHandCardShow())
        {
            Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        }

        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowHandCard(pHandCardIndex, pIsShow);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowHandCard(pHandCardIndex, pIsShow);
            }
        }
    }

    /// <summary>
    /// Clears chips on both views whatever the mode, unlike ClearPlayerChip, which touches only the
    /// mode's view.
    /// </summary>
    public void HandleClearPlayerChip()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ClearAllChip();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ClearAllChip();
        }
    }

    /// <summary>
    /// 强制删除手牌
    /// </summary>
    public void DeleteHandCard()
    {
        UIGame4SendCardAnimation tca = GetSendCardAnimation();
        if (tca != null)
        {
            tca.HideCards();
        }
    }

    public bool IsOpenHandCardShow()
    {
        // True only when the two fields hold different references; both null counts as the same.
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 底池计算
    /// </summary>
    public void ShowPotResult(TexaspokerProto.PotCmpRes pPotCmpRes)
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPotResult(pPotCmpRes);
            }
        }
        else
        if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPotResult(pPotCmpRes);
            }
        }
    }
    public long GetTotalJetton()
    {
        // Returns the last value passed to SetChip.
        return mTotalJetton;
    }

    /// <summary>
    /// Whether the seat holds a player, and the opposite.
    /// </summary>
    public bool HasPlayer()
    {
        // The field starts as string.Empty and Clear resets it to that, so a cleared seat reads as
        // idle.
        return mID != string.Empty;
    }

    public bool IsIdle()
    {
        return !HasPlayer();
    }

    /// <summary>
    /// Folded: the seat is greyed.
    /// </summary>
    public void ShowTurnFold()
    {
        // Masks only the view of the current mode.
        SetGroundMask(true);
    }

    /// <summary>
    /// Shows or hides the dealer button on both views; the tween is the button's appearance.
    /// </summary>
    public Tween SetButtonToggle(bool pIsButton, Transform pFrom, bool pIsAnimation)
    {
        // The watch view is always updated without animation, so the two stay in step. Only the
        // game view's tween is returned, whatever mMode is. Neither view is checked for null.
        mUIGame4PlayerPokerWatch.SetButtonToggle(pIsButton, pFrom, false);
        return mUIGame4PlayerPokerGame.SetButtonToggle(pIsButton, pFrom, pIsAnimation);
    }

    public void SetHandCardDes(string pDes, float pDelay)
    {
        // Any mode other than Game goes to the watch view here, unlike the Game/Watch-only
        // branching elsewhere.
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetHandCardDes(pDes, pDelay);
        }
        else
        {
            mUIGame4PlayerPokerWatch.SetHandCardDes(pDes, pDelay);
        }
    }

    /// <summary>
    /// Starts the turn timer with the seconds left of the whole turn.
    /// </summary>
    public void SetTimeCount(float pRemain, float pAll)
    {
        // As in SetHandCardDes, every mode other than Game falls to the watch view.
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetTimeCount(pRemain, pAll);
        }
        else
        {
            mUIGame4PlayerPokerWatch.SetTimeCount(pRemain, pAll);
        }
    }

    /// <summary>
    /// The bet in front of the seat flies into the pot; the callback runs when it lands, at once
    /// when there is nothing to move.
    /// </summary>
    public void PlayChipAni(TweenCallback pOnComplete)
    {
        // With GetAddChip at 0, the false path of MoveChipToPoolPosition returns null and the
        // callback runs at once. With a positive amount, the chips fly to the root UI transform
        // and the callback is chained on the tween. A missing mode view also returns null, which
        // again runs the callback immediately.
        Tween tween = MoveChipToPoolPosition(GetAddChip() > 0, UIGame4Root.Get().transform);
        if (tween != null)
        {
            tween.OnComplete(pOnComplete);
        }
        else
        {
            pOnComplete();
        }
    }
    #endregion Method
}
