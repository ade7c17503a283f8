/*
 * Drives a Texas hold'em table UI, turning server game events into updates of the seats, pot,
 * public cards, buttons and history lines. HandleGameEvent drops packets that IsDupPackage flags
 * by their logic sequence, then routes each event type to a Process method. ProcessGameStatus
 * rebuilds the whole table from one status snapshot, clearing pot, cards and coroutines before
 * restoring bets, timers and the local hand. Seats are picked through the mSetOpenSet row for
 * mMaxPlayer, which marks the seat objects open at this table size, while mGamePlayerList is
 * indexed by chair. Pot total, dealer chair, dealt hand and running coroutines are fields shared
 * by these handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Game4根节点
/// </summary>
public partial class UIGame4Root : MonoBehaviour
{
    /// <summary>
    /// 跳字时间
    /// </summary>
    public float mAllJumpTime = 1.3f;

    /// <summary>
    /// 每个字跳2次的时间
    /// </summary>
    public float mJumpTime = 0.1f;

    /// <summary>
    /// 中间的延迟
    /// </summary>
    public float mJumpDelay = 0.02f;

    public bool mJumpTemp = true;

    public int mStopChar = 5;

    private List<DG.Tweening.Tweener> mJumpTweenerLst = new List<DG.Tweening.Tweener>();

    /// <summary>
    /// 开牌协程
    /// </summary>
    private Coroutine[] mOpenCardCoroutine = new Coroutine[6];

    private int mCheckCardCD = 5000;

    /// <summary>
    /// 移动的历史记录
    /// </summary>
    private List<string> moveHistory = new List<string>();

    /// <summary>
    /// 预选换牌id
    /// </summary>
    private int mPreSelectIndex = -1;

    /// <summary>
    /// Set through SetChatPageIsChat and handed, together with the moveHistory list, to every chat
    /// page component when ChatClickBtn opens the chat page.
    /// </summary>
    private bool mChatPageIsChat = true;

    //玩家列表
    private List<UIGame4Player> mGamePlayerList = new List<UIGame4Player>();
    //公共牌的列表
    private List<int> mPublicPokerList = new List<int>();

    /// <summary>
    /// Dealer-button chair, copied from gameStatus.button in ProcessGameStatus; -1 means no dealer
    /// is known, and IsZhuangJia rejects negative chairs so it never matches.
    /// </summary>
    private int mZhuangJiaChair = -1;

    private int mMaxFrame = 60;

    /// <summary>
    /// Chooses the seat mode once through IsWatch (watch or game) and applies it only to seats
    /// whose mSetOpenSet entry is 1, so closed seats keep their previous mode; SortPlayer runs
    /// after either branch.
    /// </summary>
    private void ProcessPlayerLayout(ClientProto.SC_CMD_ROOM_ENTER_body data)
    {
        Debug.LogError("===============ProcessPlayerLayout=============");

        if (IsWatch())
        {
            for (var i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].SetEnterMode(enPlayerMode.enPlayerMode_Watch, true);
                }
            }
            SortPlayer();

        }
        else
        {
            for (var i = 0; i < mGame4PlayerArray.Length; i++)
            {
                if (mSetOpenSet[mMaxPlayer, i] == 1)
                {
                    mGame4PlayerArray[i].SetEnterMode(enPlayerMode.enPlayerMode_Game, true);
                }
            }
            SortPlayer();
        }
    }


    /// <summary>
    /// Adds every side pot into one total, e.g. pots {100, 40} give 140, and writes it to the pot
    /// text and to mAllGameChip. Each player's turn bet is cleared because those chips now belong
    /// to the pot.
    /// </summary>
    private void ProcessUpdatePotList(SC_SUBS_UPDATE_POTLIST data)
    {
        long allGameChip = 0;
        for (int i = 0; i < data.potList.Length; i++)
        {
            allGameChip = allGameChip + data.potList[i];
        }
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].ClearTurnJetton();
        }
        mGame4ChipsText.text = UtilityMethodCollection.ToMoneyString((double)allGameChip);
        SetBackPotColor();
        mAllGameChip = allGameChip;
        // When the chip root is hidden, the delayed chip-move animation is started. Any earlier
        // ProcessMovePot coroutine is stopped first, so only one runs at a time.
        if (mGame4ChipsRoot.activeSelf == false)
        {
            if (mPotCoroutine != null)
            {
                StopCoroutine(mPotCoroutine);
            }
            mPotCoroutine = StartCoroutine(ProcessMovePot(0.6f));
        }

    }

    /// <summary>
    /// Spine completion callback that counts dealer animation loops. Each completion before
    /// grilAniDoMost plays the dealing sound. Once the count reaches grilAniDoMost, and only while
    /// the dealing flag is set, the tracks are cleared and the stand animation is set without
    /// looping. With grilAniDoMost = 3, completions 1 and 2 play the sound and the third switches
    /// to stand.
    /// </summary>
    private void OnGrilAniEnd(TrackEntry trackEntry)
    {
        grilAniDoTimes += 1;
        if (grilAniDoTimes >= grilAniDoMost)
        {

            if (mNowIsFaPaiAni)
            {
                mGrilAni.AnimationState.ClearTracks();
                if (mGrilAni.AnimationState != null)
                {
                    mGrilAni.AnimationState.SetAnimation(0, mGrilStandAniName, false);
                }

                mNowIsFaPaiAni = false;
            }
        }
        else
        {
            SoundManager.GetInstance().PlaySound("Texas_card_dealer");
        }
    }


    /// <summary>
    /// Waits the given seconds, then starts every player's chip animation. Each completion callback
    /// reads mAllGameChip at the moment it runs, so a total updated during the wait is the one
    /// displayed.
    /// </summary>
    IEnumerator ProcessMovePot(float duration)
    {
        yield return new WaitForSeconds(duration);
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            UIGame4Player player = mGamePlayerList[i];
            player.PlayChipAni(delegate
            {
                mGame4ChipsText.text = UtilityMethodCollection.ToMoneyString((double)mAllGameChip);
                SetBackPotColor();
            });
        }
    }

    /// <summary>
    /// Opens the jackpot win page without checking for an existing one. It hands that page the won
    /// amount, a 3-second duration, the owner id and the seat view found for the local account id.
    /// </summary>
    public void ShowJackPotWin(TexaspokerProto.JackpotRes jackpotRes, long OwnerId)
    {
        //先弹jackpot的界面
        Debug.LogError("showJackPotWin");
        GameObject jackpotWinPage = PageManager.OpenPage(PageManager.WinJackpotPagePath, false);
        if (jackpotWinPage != null)
        {
            UIGame4WinJackpotPage winJackpotPage = jackpotWinPage.GetComponent<UIGame4WinJackpotPage>();
            if (winJackpotPage != null)
            {
                SoundManager.GetInstance().PlaySound("Texas_gold");
                UIGame4Player player = GetPlayerByDataId(LoginManager.GetInstance().GetAccountBaseInfo().id);
                winJackpotPage.SetJackpotValue(jackpotRes.winJetton, 3f, OwnerId, player);
            }
        }
    }

    /// <summary>
    /// Two passes over the same event type. The first pass reads the logic sequence from the
    /// payload that matches the type, so only types 14, 7, 1, 2, 3, 4, 5 and 12 are
    /// duplicate-checked; any other type keeps isDup false.
    /// </summary>
    private void HandleGameEvent(int eventId, object eventData)
    {
        Game4Event evt = (Game4Event)eventData;
        bool isDup = false;

        switch (evt.eventType)
        {
            case 14:
                isDup = IsDupPackage(evt.playerStandUp.logicSeq);
                break;
            case 7:
                isDup = IsDupPackage(evt.gameStart.logicSeq);
                break;
            case 1:
                isDup = IsDupPackage(evt.sendPublicCard.logicSeq);
                break;
            case 2:
                isDup = IsDupPackage(evt.betResult.logicSeq);
                break;
            case 3:
                isDup = IsDupPackage(evt.noticeBet.logicSeq);
                break;
            case 4:
                isDup = IsDupPackage(evt.turnEnd.logicSeq);
                break;
            case 5:
                isDup = IsDupPackage(evt.gameResult.logicSeq);
                break;
            case 12:
                isDup = IsDupPackage(evt.updatePotList.logicSeq);
                break;
        }
        if (isDup)
        {
            return;
        }
        // Dispatch pass. Types 8, 9 and 10 are accepted and do nothing, and any type not listed is
        // ignored without logging.
        switch (evt.eventType)
        {
            case 14:
                ProcessPlayerStandUp(evt.playerStandUp);
                break;
            case 7:
                ProcessGameStart(evt.gameStart);
                break;
            case 1:
                ProcessSendPublicCard(evt.sendPublicCard);
                break;
            case 2:
                ProcessBetResult(evt.betResult);
                break;
            case 3:
                ProcessBet(evt.noticeBet);
                break;
            case 4:
                ProcessTurnEnd(evt.turnEnd);
                break;
            case 5:
                ProcessGameResult(evt.gameResult);
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 12:
                ProcessUpdatePotList(evt.updatePotList);
                break;
        }
    }

    /// <summary>
    /// Stops the result playback only while it is running; otherwise the call does nothing.
    /// </summary>
    public void ProcessContinueResult()
    {
        if (mIsStartPlayResult == true)
        {
            StopResultCoroutine();
        }

    }

    public void SetChatPageIsChat(bool isChat)
    {
        mChatPageIsChat = isChat;
    }

    // 是否庄家
    public bool IsZhuangJia(int iChairId)
    {
        // A negative chair is rejected before comparing, so an unset dealer (-1) is never reported
        // as matching a caller's -1.
        if (iChairId < 0)
        {
            return false;
        }
        if (iChairId == mZhuangJiaChair)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 人员信息更新了(这时候玩家人数可能发生变化)
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="eventData"></param>
    private void HandleUpdateRoomDataEvent(int eventId, object eventData)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        ChatZhiShiAnim();
    }

    /// <summary>
    /// Closes the profile page only when the local player holds a chair (index 0 or higher). It is
    /// called from the dealer-button tween completion and while rebuilding a non-folded local hand.
    /// </summary>
    private void CheckToPlayerCenter()
    {
        int myChair = LobbyManager.GetInstance().GetMyChair();
        if (myChair >= 0)
        {
            PageManager.ClosePage(PageManager.GetGame4ProfilePagePath());
        }
    }

    /// <summary>
    /// Fills the localized add-chips template by replacing the name placeholder with key and the
    /// money placeholder with the formatted amount, then appends the line to the move list.
    /// </summary>
    private void AddMoveHistory(string key, long newChips)
    {
        string chipsString = LocManager.GetInstance().GetText(KEY.KEY_GAME4_MOVEHISTORY_ADDCHIPS);
        chipsString = chipsString.Replace(MOVEHIS_KEY_NAME, key);
        chipsString = chipsString.Replace(MOVEHIS_KEY_MONEY, UtilityMethodCollection.ToMoneyString((double)newChips));
        AddMoveList(chipsString);
    }


    /// <summary>
    /// Detaches the five button handlers while the root is disabled. RemoveListener matches by
    /// delegate, so these must be the same method groups that were registered.
    /// </summary>
    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(GetBack);

        mChatButton.onClick.RemoveListener(ChatClickBtn);

        mJackpotButton.onClick.RemoveListener(ShowGame4Jackpot);
        mHistoryButton.onClick.RemoveListener(ShowGameResult);
        mAddChipsButton.onClick.RemoveListener(ShowAddChips);
    }


    //找这个人有没有正在开牌
    private void RestartOpenCardCoroutine(int charId, float delay)
    {
        // One coroutine slot per chair. Stopping the previous one first guarantees at most one
        // open-card sequence per chair. charId must be a valid index into the slot array.
        if (mOpenCardCoroutine[charId] != null)
        {
            StopCoroutine(mOpenCardCoroutine[charId]);
        }

        mOpenCardCoroutine[charId] = StartCoroutine(SetPlayerOpenCard(charId, delay));
    }

    /// <summary>
    /// Walks every seat object in mGame4PlayerArray, open or closed, rather than only the
    /// chair-ordered list.
    /// </summary>
    private void ClearAllPlaying()
    {
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            mGame4PlayerArray[i].SetPlaying(false);
        }
    }

    private void ProcessGameStatus(SC_SUBS_GAME_STATUS gameStatus, bool resume)
    {
        // The stored dealt hand is dropped here and rebuilt only if the local player is found
        // playing in a started game below.
        mSendHandCard = null;
        // Stored before anything else so IsZhuangJia answers for the new hand
        // while the rest of the rebuild runs.
        mZhuangJiaChair = gameStatus.button;

        Debug.Log("===========ProcessGameStatus=============:" + gameStatus.gameStatus);
        ChatFaPai();

        PageManager.ClosePage(PageManager.WinJackpotPagePath);

        // An end time of 0 means no check-card countdown; it is set again only for playing status
        // 3 with time left.
        mCheckCardTimeText.text = String.Empty;
        mCheckCardEndTime = 0;

        mGameResultControl.Stop();
        SetBackPot();

        mAddChipsButton.gameObject.SetActive(false);
        PageManager.ClosePage(PageManager.Game4ConfirmPagePath);
        ClearAllPlaying();

        // Seats reported idle are vacated before the snapshot is applied.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsIdle())
            {
                mGamePlayerList[i].LeaveSeat(0);
            }
        }

        mRoomUniqueId.text = LocManager.GetInstance().GetText(KEY.KEY_GAME4_ROOMID_PRE) + gameStatus.gameUniqueId;
        // The room id label is always filled, but it is shown only for a unique id above 0.
        if (gameStatus.gameUniqueId <= 0)
        {
            mRoomUniqueId.gameObject.SetActive(false);
        }
        else
        {
            mRoomUniqueId.gameObject.SetActive(true);
        }
        if (mGame4ChipsRoot != null)
        {
            mGame4ChipsRoot.SetActive(false);
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.Init();
        }

        mLastTurnBuyJackPotValue.gameObject.SetActive(false);
        // Side pots are summed as in ProcessUpdatePotList; a null list counts as 0, and the chip
        // root becomes visible only for a total above 0.
        long allGameChip = 0;
        if (gameStatus.potList != null)
        {
            for (int i = 0; i < gameStatus.potList.Length; i++)
            {
                allGameChip = allGameChip + gameStatus.potList[i];
            }
        }
        if (mGame4ChipsText != null)
        {
            mGame4ChipsText.text = UtilityMethodCollection.ToMoneyString((double)allGameChip);
        }
        SetBackPotColor();
        mAllGameChip = allGameChip;
        Debug.LogError("allGameChip:" + mAllGameChip);
        if (mAllGameChip > 0)
        {
            mGame4ChipsRoot.SetActive(true); ;
        }

        int myChair = LobbyManager.GetInstance().GetMyChair();
        // Every button toggle is switched off before only the dealer chair's is switched on.
        // gameStatus.button indexes mGamePlayerList directly, so it must be a valid chair. The
        // tween completion then closes the profile page through CheckToPlayerCenter.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].SetButtonToggle(false, null, false);
        }
        Debug.LogError("Dutton:" + gameStatus.button + ":" + myChair);

        mGamePlayerList[gameStatus.button].SetButtonToggle(true, null, true).OnComplete(delegate ()
        {
            CheckToPlayerCenter();
        });
        ShowPlayerLackUI();
        // Reset here and set true only when some chair in a started game (status 2) is playing, so
        // later sit-downs know whether to show the newcomer as folded.
        mIsGameStart = false;

        if (gameStatus.gameStatus == 2)//游戏开始了
        {
            for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
            {
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnJetton(gameStatus.chairStatusList[i].iTurnJetton);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetPlayerBetState(gameStatus.chairStatusList[i].betType);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetPlaying(gameStatus.chairStatusList[i].isPlaying);
                mGamePlayerList[gameStatus.chairStatusList[i].charId].SetChip(gameStatus.chairStatusList[i].totalJetton);
                // Moves each chair's turn bet into the last-chip display. A check with no turn bet
                // leaves it as is. A fold shows the fold and timeout and moves any bet as a fold.
                // Any other bet type moves it under that type; e.g. a call with iTurnJetton 200
                // ends at turn jetton 0 with AddLastPlayerChip(call, 200).
                if (gameStatus.chairStatusList[i].betType > 0)
                {
                    if (gameStatus.chairStatusList[i].iTurnJetton == 0 && gameStatus.chairStatusList[i].betType == (int)BetState.enTPBetState_CHECK)
                    {

                    }
                    else if (gameStatus.chairStatusList[i].betType == (int)BetState.enTPBetState_FOLD)
                    {
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].ShowTurnFold();
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].BetTimeout();
                        if (gameStatus.chairStatusList[i].iTurnJetton > 0)
                        {
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnJetton(0);
                            mGamePlayerList[gameStatus.chairStatusList[i].charId].AddLastPlayerChip(BetState.enTPBetState_FOLD, gameStatus.chairStatusList[i].iTurnJetton);
                        }
                    }
                    else
                    {
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnJetton(0);
                        mGamePlayerList[gameStatus.chairStatusList[i].charId].AddLastPlayerChip((BetState)gameStatus.chairStatusList[i].betType, gameStatus.chairStatusList[i].iTurnJetton);
                    }
                }
                else if (gameStatus.chairStatusList[i].iTurnJetton > 0)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].SetTurnJetton(0);
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].AddLastPlayerChip(BetState.enTPBetState_FOLD, gameStatus.chairStatusList[i].iTurnJetton);
                }
                if (gameStatus.chairStatusList[i].isPlaying == false)
                {
                    mGamePlayerList[gameStatus.chairStatusList[i].charId].ShowTurnFold();
                }

                if (gameStatus.chairStatusList[i].isPlaying)
                {
                    mIsGameStart = true;
                }
            }
            // While a hand is running, the local account's seat is forced to playing even if the
            // snapshot marked it otherwise.
            if (mIsGameStart)
            {
                ClientProto.AccountBaseInfo localPlayer = LoginManager.GetInstance().GetAccountBaseInfo();
                for (int i = 0; i < mGamePlayerList.Count; i++)
                {
                    if (mGamePlayerList[i].HasPlayer() && !mGamePlayerList[i].IsPlaying() && mGamePlayerList[i].GetID() == localPlayer.id)
                    {
                        mGamePlayerList[i].SetPlaying(true);
                    }
                }
            }

            Debug.LogError("gameStatus.leftSendCardTime:" + gameStatus.leftSendCardTime + ":" + gameStatus.leftCheckCardTime + ":" + gameStatus.gamePlayingStatus + ":" + gameStatus.leftCheckCardTime);

            // True once the send-card time has run out (0 or less), meaning the deal is complete.
            var isShowCard = gameStatus.leftSendCardTime <= 0;

            bool showHandCard = true;
            // Playing-status thresholds: 2 or higher restores the betting state, 3 with time left
            // arms the check-card end, and 1 shows the countdown root.
            if (gameStatus.gamePlayingStatus >= 2)
            {
                ProcessGameBet(gameStatus);
            }
            if (gameStatus.gamePlayingStatus == 3 && gameStatus.leftCheckCardTime > 0)
            {
                // The remaining time is divided by 1000, so it is treated as milliseconds and
                // added to real time; e.g. 4000 at realtime 100 gives an end of 104.
                mCheckCardEndTime = gameStatus.leftCheckCardTime / 1000 + Time.realtimeSinceStartup;
            }
            if (gameStatus.gamePlayingStatus == 1 && mGame4CutdownRoot != null)
            {
                mGame4CutdownRoot.SetActive(true);
            }
            // Only the first playing entry for the local chair is handled, because of the break
            // below.
            for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
            {
                if (gameStatus.chairStatusList[i].isPlaying &&
                    gameStatus.chairStatusList[i].charId == myChair)
                {
                    Debug.LogError("MyChairStatus:" + gameStatus.chairStatusList[i].betType);
                    // A folded local player gets the add-chips button only when the room's
                    // maxGold, parsed from the fixRoomPrivate JSON, exceeds the chips they hold.
                    if (gameStatus.chairStatusList[i].betType == (int)BetState.enTPBetState_FOLD)
                    {
                        ClientProto.FixRoomTexasInfo fixData = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(LobbyManager.GetInstance().GetRoomEnter().roomInfo.fixRoomPrivate);
                        if (fixData.maxGold > gameStatus.chairStatusList[i].totalJetton)
                        {
                            mAddChipsButton.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        CheckToPlayerCenter();
                    }

                    if (gameStatus.chairStatusList[i].lastTurnBuyJackpot > 0)
                    {
                        mLastTurnBuyJackPotValue.gameObject.SetActive(true);
                        mLastTurnBuyJackPotValue.text = LocManager.GetInstance().GetText(KEY.KEY_GAME4_BOUGHT_JACKPOT) + gameStatus.chairStatusList[i].lastTurnBuyJackpot;
                    }
                    else
                    {
                        mLastTurnBuyJackPotValue.gameObject.SetActive(false);
                    }

                    mSendHandCard = new SC_SUBS_SEND_HAND_CARD();
                    mSendHandCard.cardList = gameStatus.chairStatusList[i].holeCards;
                    Debug.LogError("isShowCard:" + gameStatus.leftSendCardTime);
                    // While dealing is still in progress during betting, the cards are placed
                    // unrevealed, the grab animation plays and the dealer animation runs for the
                    // remaining time. Clearing showHandCard stops the fallback below from starting
                    // it a second time. Outside status 1 the cards are revealed after 0.65 s
                    // instead.
                    if (isShowCard == false && gameStatus.gamePlayingStatus >= 2)
                    {
                        mGamePlayerList[myChair].ShowOpenHandCardAnimation(mSendHandCard.cardList, false, 0f);
                        mGamePlayerList[myChair].GetSendCardAnimation().PlayGrub();
                        ShowFaPaiAniTimeEnd(gameStatus.chairStatusList[i].holeCards, gameStatus.leftSendCardTime);
                        showHandCard = false;
                    }
                    else if (gameStatus.gamePlayingStatus != 1)
                    {
                        mGamePlayerList[myChair].ShowOpenHandCardAnimation(mSendHandCard.cardList, true, 0.65f);
                    }
                    if (gameStatus.gamePlayingStatus >= 2)
                    {
                        // The hand description combines the hole cards with the current public
                        // cards.
                        string cardDesNow = TransTexasData.TransTypeStringSource(mSendHandCard.cardList, gameStatus.publicCardList);
                        mGamePlayerList[myChair].SetHandCardDes(cardDesNow, 0f);
                    }
                    break;
                }
            }
            // When no local hand was dealt (spectator or not playing), the dealer animation still
            // runs for the remaining send time, with null cards.
            if (isShowCard == false && showHandCard == true && gameStatus.gamePlayingStatus >= 2)
            {
                ShowFaPaiAniTimeEnd(null, gameStatus.leftSendCardTime);
            }

            int myLochairId = LobbyManager.GetInstance().GetMyChair();
            // The bet prompt is re-issued only when the acting chair is the local one.
            if (gameStatus.noticeBet != null && myLochairId == gameStatus.curOpChair)
            {
                ProcessBet(gameStatus.noticeBet);
            }
            //处理掉线重连的情况不用推送stopTimer
            if (myLochairId != gameStatus.curOpChair && myChair >= 0)
            {
                // While another chair is acting, the all-in hint is refreshed only for a seated
                // local player who is still playing and has not folded.
                Debug.LogError("mastPlaying:" + mGamePlayerList[myChair].IsPlaying());
                if (mGamePlayerList[myChair].IsPlaying() && mGamePlayerList[myChair].GetPlayerBetState() != (int)BetState.enTPBetState_FOLD)
                {
                    RefreshAllInHint();
                }
            }

            // Restores the acting chair's countdown only when seconds remain and a chair is
            // acting.
            if (gameStatus.curOpRemainSec > 0 && gameStatus.curOpChair >= 0)
            {
                mGamePlayerList[gameStatus.curOpChair].SetTimeCount(gameStatus.curOpRemainSec, gameStatus.curOpAllSce);
            }
        }

        // Takes this turn's jackpot purchase for the local chair, staying 0 when the chair is
        // absent; the last matching entry wins.
        int buyJackpot = 0;
        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            if (gameStatus.chairStatusList[i].charId == myChair)
            {
                buyJackpot = gameStatus.chairStatusList[i].thisTurnBuyJackpot;
            }
        }
        if (mGame4BuyJackpot != null)
        {
            mGame4BuyJackpot.ApplySelection(buyJackpot);
        }
        // The carried-in money comes from the local chair's entry. When the chair is absent,
        // myAllPackageMoney is used instead, unless it is negative.
        bool findLocal = false;
        for (int i = 0; i < gameStatus.chairStatusList.Length; i++)
        {
            if (gameStatus.chairStatusList[i].charId == myChair)
            {
                findLocal = true;
                LoginManager.GetInstance().SetPackageBringInMoney(gameStatus.chairStatusList[i].allPacketJetton);
                break;
            }
        }
        if (!findLocal && gameStatus.myAllPackageMoney >= 0)
        {
            LoginManager.GetInstance().SetPackageBringInMoney(gameStatus.myAllPackageMoney);
        }

        // Public cards are rebuilt from scratch: all table cards are hidden, and every open-card
        // and pot coroutine is stopped and its slot nulled so no stale animation resumes.
        mPublicPokerList.Clear();

        for (int i = 0; i < mTablePokerObjArray.Length; i++)
        {
            mTablePokerObjArray[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < mOpenCardCoroutine.Length; i++)
        {
            if (mOpenCardCoroutine[i] != null)
            {
                StopCoroutine(mOpenCardCoroutine[i]);
                mOpenCardCoroutine[i] = null;
            }
        }

        if (mPotCoroutine != null)
        {
            StopCoroutine(mPotCoroutine);
            mPotCoroutine = null;
        }


        int[] publicCards = gameStatus.publicCardList;
        int publicCardCount = publicCards == null ? 0 : publicCards.Length;
        // More than five public cards are logged as a pipe-joined list for diagnosis.
        if (publicCardCount > 5)
        {
            string log = string.Empty;
            for (int i = 0; i < publicCards.Length; i++)
            {
                log = log + publicCards[i] + "|";
            }
            Debug.LogError(log);
        }
        for (int i = 0; i < publicCardCount; i++)
        {
            mTablePokerArray[i].sprite = TransTexasSprite.TransTypeSprite(publicCards[i]);
            mPublicPokerList.Add(publicCards[i]);
        }
        // Each shown card's "fanpai" state is started at normalized time 1.11, past its end, so
        // the card appears already flipped without playing the flip.
        for (int i = 0; i < publicCardCount; i++)
        {
            mTablePokerObjArray[i].SetActive(true);
            Animator ani = mTablePokerObjArray[i].GetComponent<Animator>();
            if (ani != null)
            {
                ani.Play("fanpai", 0, 1.11f);
            }
        }



    }

    /// <summary>
    /// Fills the localized game-start template with the game number and appends it to the move
    /// list.
    /// </summary>
    private void AddMoveHistory(int gameNum)
    {
        string chipsString = LocManager.GetInstance().GetText(KEY.KEY_GAME4_MOVEHISTORY_GAME_START);
        chipsString = chipsString.Replace(MOVEHIS_KEY_GAMENUM, gameNum.ToString());
        AddMoveList(chipsString);
    }

    /// <summary>
    /// Compares the local stack with the largest total held by any other playing seat.
    /// </summary>
    private void RefreshAllInHint()
    {
        int myChair = LobbyManager.GetInstance().GetMyChair();
        if (myChair < 0)
        {
            return;
        }
        long maxChip = 0;
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsPlaying() && i != myChair && mGamePlayerList[i].GetTotalJetton() > maxChip)
            {
                maxChip = mGamePlayerList[i].GetTotalJetton();
            }
        }
        // With a turn bet: if turn plus total is at most the rival maximum the hint is 2, else if
        // the total alone is below it the hint is 1, otherwise 0. With rival max 1000 and total
        // 700: turn 200 gives 900 ≤ 1000, so 2; turn 400 gives 1100, and 700 < 1000, so 1; a total
        // of 1200 gives 0. Without a turn bet the hint is closed.
        if (mGamePlayerList[myChair].GetTurnJetton() > 0)
        {
            if (mUserBar != null)
            {
                if (mGamePlayerList[myChair].GetTurnJetton() + mGamePlayerList[myChair].GetTotalJetton() <= maxChip)
                {
                    mUserBar.SetPlayerAllIn(2);
                }
                else
                {
                    if (mGamePlayerList[myChair].GetTotalJetton() < maxChip)
                    {
                        mUserBar.SetPlayerAllIn(1);
                    }
                    else
                    {
                        mUserBar.SetPlayerAllIn(0);
                    }
                }
            }
        }
        else
        {
            if (mUserBar != null)
            {
                mUserBar.ClosePlayerAllIn();
            }
        }
    }

    /// <summary>
    /// Passes the pre-selection data to the user bar when one exists.
    /// </summary>
    private void ProcessPreSelection(TexaspokerProto.SC_SUBS_PRE_SELECTION data)
    {
        Debug.Log("==== ProcessPreSelection ====");
        if (mUserBar != null)
        {
            mUserBar.SetPreSelect(data);
        }
    }

    /// <summary>
    /// Chair ids count only open seats: curIndex advances on each open entry, so chair n maps to
    /// the nth open seat object. For an open row [1,0,1,1], chair 1 returns array index 2. A chair
    /// past the open count is logged and returns null.
    /// </summary>
    public UIGame4Player GetPlayerByChair(int iChairId)
    {
        int curIndex = 0;
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            if (mSetOpenSet[mMaxPlayer, i] == 1)
            {
                if (iChairId == curIndex)
                {
                    return mGame4PlayerArray[i];
                }
                curIndex++;
            }
        }
        Debug.LogError("收到比实际大的iChairId:" + iChairId + " MaxPlayer:" + this.mMaxPlayer);
        return null;
    }

    /// <summary>
    /// Chair 0 stays 0, and any other chair becomes mMaxPlayer minus chair; with mMaxPlayer 6,
    /// chair 1 maps to 5 and chair 5 to 1.
    /// </summary>
    private int GetReverseChair(int chair)
    {
        return chair == 0 ? 0 : mMaxPlayer - chair;
    }


    private void ProcessSitDown(int eventId, object eventData)
    {
        Game4SitDownEvent data = (Game4SitDownEvent)eventData;

        int myChair = LobbyManager.GetInstance().GetMyChair();
        // A sit-down of the local player's own chair only adds a history line and returns, before
        // the duplicate check.
        if (myChair >= 0 && myChair == data.model)
        {
            AddMoveHistory(data.member.member.name);
            return;
        }
        // Repeated sit-down packets are dropped by logic sequence before any history line or seat
        // change.
        if (IsDupPackage(data.member.logicSeq))
        {
            return;
        }

        Debug.Log(" ========================== HandleUpdateSitdownEvent ==========================" + data.member.member.jetton);
        AddMoveHistory(data.member.member.name);
        int iChairId = data.model;

        // A negative chair means the sit-down failed; an OK box is shown, which closes itself on
        // any button.
        if (iChairId < 0)
        {
            GameObject boxObj = PageManager.OpenPage(PageManager.GetMessageBoxPagePath(), false);
            if (boxObj != null)
            {
                UIMessageBoxPage box = boxObj.GetComponent<UIMessageBoxPage>();
                if (box != null)
                {
                    box.SetMsgBoxParam(MESSAGE_BOX_TYPE.enMessageBoxType_OK, LocManager.GetInstance().GetText(KEY.KEY_GAME4_SITDOWN_FAIL_TITLE),
                        LocManager.GetInstance().GetText(KEY.KEY_GAME4_SITDOWN_FAIL_CONTENT),
                        new GameCallback(delegate (GAME_MSGBOX_BTN_TYPE type)
                        {
                            PageManager.ClosePage(PageManager.GetMessageBoxPagePath());
                        }));
                }
            }
            return;
        }

        SoundManager.GetInstance().PlaySound("Texas_player_sit");
        //更新数据
        ClientProto.RoomMember joined = data.member.member;
        ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = LobbyManager.GetInstance().GetRoomEnter();
        ClientProto.RoomMember[] members = roomEnter.memberlist;
        bool found = false;
        // Updates the cached room member with the same id in place. Every matching entry is
        // updated, and when none matches the array is copied into one that is a single slot longer
        // with the newcomer last.
        for (int i = 0; i < members.Length; i++)
        {
            if (members[i].id == joined.id)
            {
                found = true;
                members[i].ip = joined.ip;
                members[i].chair = joined.chair;
                members[i].bReady = joined.bReady;
                members[i].jetton = joined.jetton;
            }
        }
        if (found == false)
        {
            roomEnter.memberlist = new ClientProto.RoomMember[members.Length + 1];
            for (int i = 0; i < members.Length; i++)
            {
                roomEnter.memberlist[i] = members[i];
            }
            roomEnter.memberlist[members.Length] = joined;
        }

        // The full layout is rebuilt when no seats exist yet or when the joiner is the local
        // account; otherwise only that chair's seat is filled. In all cases a newcomer during a
        // running hand is shown folded.
        if (mGamePlayerList.Count < 1)
        {
            ProcessPlayerLayout(LobbyManager.GetInstance().GetRoomEnter());
            if (mIsGameStart)
            {
                mGamePlayerList[iChairId].ShowTurnFold();
            }

        }
        else
        {
            ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
            if (account.id == joined.id)
            {
                ProcessPlayerLayout(LobbyManager.GetInstance().GetRoomEnter());
                if (mIsGameStart)
                {
                    mGamePlayerList[iChairId].ShowTurnFold();
                }
            }
            else
            {
                mGamePlayerList[iChairId].SetPlayer(joined, iChairId, mRoomID);
                if (mIsGameStart)
                {
                    mGamePlayerList[iChairId].ShowTurnFold();
                }
            }
        }
        if (iChairId == myChair)
        {
            Debug.Log("Waiting for a new game!!");
        }

        // Seats are refreshed after every successful sit-down, whichever branch ran.
        RefreshPlayerSeats();
    }

    /// <summary>
    /// Stores the chosen pre-selection and marks it on the user bar; mUserBar is used without a
    /// null check here.
    /// </summary>
    public void SetPreSelectIndex(int index)
    {
        mPreSelectIndex = index;
        mUserBar.MarkPreSelect(index);
    }

    /// <summary>
    /// Other players' chip counts are always set from the result. The local player's count is set
    /// only when isShowInGameUI is true, leaving the displayed value unchanged otherwise.
    /// </summary>
    public void SetResultFinalJetton(TexaspokerProto.CmpPlayer[] players, bool isShowInGameUI)
    {
        Debug.LogError("SetResultFinalJetton");
        int myChair = LobbyManager.GetInstance().GetMyChair();
        if (players != null)
        {
            UIGame4Player gameFourPlayer = null;
            for (int i = 0; i < players.Length; i++)
            {
                gameFourPlayer = GetPlayerByDataId(players[i].playerid);
                if (gameFourPlayer != null)
                {
                    Debug.LogError("SetFinaleJetton:" + players[i].playerid + ":" + players[i].totalJetton);
                    if (myChair == gameFourPlayer.GetChairID())
                    {
                        if (isShowInGameUI)
                        {
                            gameFourPlayer.SetChip(players[i].totalJetton);
                        }
                    }
                    else
                    {
                        gameFourPlayer.SetChip(players[i].totalJetton);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the countdown, keeps the dealt hand for later rebuilds and starts the dealer animation
    /// with a fixed time value.
    /// </summary>
    private void ProcessSendHandCard(SC_SUBS_SEND_HAND_CARD data)
    {
        if (mGame4CutdownRoot != null)
        {
            mGame4CutdownRoot.gameObject.SetActive(false);
        }
        mSendHandCard = data;
        ShowFaPaiAniTimeEnd(data.cardList, 5000000);
        Debug.Log("==================ProcessSendHandCard====================");
        int myChair = LobbyManager.GetInstance().GetMyChair();
        // The local hand is placed unrevealed only when the player is seated and at least two
        // cards arrived.
        if (myChair >= 0 && data.cardList != null && data.cardList.Length > 1)
        {
            mGamePlayerList[myChair].ShowOpenHandCardAnimation(mSendHandCard.cardList, false, 0f);
        }
    }

    /// <summary>
    /// Shows the pushed jackpot coin value and stores it in mCurJumpValue as the current jump
    /// value.
    /// </summary>
    private void HandleJackpot(int eventId, object eventData)
    {
        Game4JackpotEvent evt = (Game4JackpotEvent)eventData;
        ClientProto.SC_CMD_JACKPOT_PUSH body = evt.jackpotPush;
        SetJackPotValue(body.body.coin);
        mCurJumpValue = body.body.coin;
    }

    /// <summary>
    /// Plays the button sound and restarts the "ui_quan" animation from the start. It then hands
    /// the shared moveHistory list and the chat mode to every chat page component under the opened
    /// page.
    /// </summary>
    private void ChatClickBtn()
    {
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        if (mChatAnimator != null)
        {
            mChatAnimator.Play("ui_quan", 0, 0.0f);
        }

        GameObject obj = PageManager.OpenPage(PageManager.GetGame4ChatPagePath(), false);
        if (obj != null)
        {
            UIGame4ChatPage[] pages = obj.GetComponentsInChildren<UIGame4ChatPage>();
            if (pages != null)
            {
                foreach (UIGame4ChatPage page in pages)
                {
                    page.SetData(moveHistory, mChatPageIsChat);
                }
            }
        }
    }

}
