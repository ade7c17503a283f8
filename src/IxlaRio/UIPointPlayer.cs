/*
 * Drives one seat at the card table. It keeps that seat's state (chair, room, member id and name,
 * running turn chip total, bet state, playing and fold flags) and forwards display calls to one of
 * two seat views, picked by the mode that InitMode sets. SetPlayer either fills the seat with a
 * member or shows the invite or sit-down control for an empty chair, and LeaveSeat returns it to
 * the empty state. UpdatePosition places the seat for a five- or seven-seat table. The sit-down
 * button checks the account's coin against the room minimum before opening the take-coin page.
 */
using DG.Tweening;
using ClientProto;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    public class UIPointPlayer : MonoBehaviour
    {
        /// <summary>
        /// Seat view used in Game mode: most forwarding methods call it only when mMode is
        /// enPlayerMode_Game. It may be the same object as the Watch view, so ResetPlayerState,
        /// LeaveSeat, ShowTip and HasWatchView compare the two fields by reference.
        /// </summary>
        [SerializeField] private UIPointPlayerPoker mUIGame4PlayerPokerGame;
        /// <summary>
        /// Seat view used in Watch mode. SetPlayer, LeaveSeat and ShowHistoryMember switch its
        /// GameObject on or off directly, apart from the mode checks in the forwarding methods.
        /// </summary>
        [SerializeField] private UIPointPlayerPoker mUIGame4PlayerPokerWatch;
        /// <summary>
        /// Root shown while a member occupies the seat. It is hidden when SetPlayer gets a null
        /// member, on LeaveSeat, and when a history entry is not set.
        /// </summary>
        [SerializeField] private GameObject mPokerRootObj;
        /// <summary>
        /// Invite root for an empty chair in Game mode. SetPlayer, LeaveSeat, SwitchSeatButtonState
        /// and ShowHistoryMember either show one of the invite and sit-down roots and hide the
        /// other, or hide both.
        /// </summary>
        [SerializeField] private GameObject mInviteRootObj;
        [SerializeField] private GameObject mSitdownRootObj;
        [SerializeField] private Button mInviteButton;
        [SerializeField] private Button mSitdownButton;
        // 聊天框
        [SerializeField] private UIPointTalk mTalk;
        [SerializeField] private UIPointPlayerChip mPlayerStartUpChip;

        /// <summary>
        /// Selects which seat view the forwarding methods address. With a value other than Game or
        /// Watch, those methods do nothing, and the ones that return a value return null or 0.
        /// </summary>
        [SerializeField] private PointPlayerMode mMode;
        /// <summary>
        /// -1 until SetPlayer assigns a chair.
        /// </summary>
        private int mChairID = -1;
        private string mID = string.Empty;
        private string mName = string.Empty;
        private string mRoomID ;
        /// <summary>
        /// Running chip total for the current turn. AddBet adds to it and hands the new total to
        /// the view, so AddBet(…, 100) followed by AddBet(…, 50) makes SetBet receive 150.
        /// ClearTurnChip and ResetInfo set it back to 0, and SetTurnChip overwrites it.
        /// </summary>
        private long mTurnAllChip = 0;
        /// <summary>
        /// Holds TPBetState as an int. AddBet and SetBetStateValue write it, ResetBetState sets it
        /// to 0, and GetBetState returns it.
        /// </summary>
        private int mBetState;
        /// <summary>
        /// Playing flag. IsActivePlaying and CanBet read it, and it is passed to the views'
        /// SetLayout and UpdateChip, so set it before those calls.
        /// </summary>
        [SerializeField] private bool mIsPlaying = false;
        [SerializeField] private bool isPlayerFold = false;
        /// <summary>
        /// Anchors for the five- and seven-seat layouts. UpdatePosition uses them when no seat
        /// index is given, and a missing anchor hides the whole seat.
        /// </summary>
        [SerializeField] private Transform playerFivePosition, playerSevenPosition;
        /// <summary>
        /// Last table size and seat index that UpdatePosition resolved; -1 until the first call.
        /// </summary>
        private int mCurRoomCount = -1, mCurPosition = -1;
        /// <summary>
        /// ResetPlayerState stops this coroutine when it is set.
        /// </summary>
        private Coroutine mPlayerMoveCor = null;
        private float PLAYER_MOVE_TIME = 0.5F;
        public string GetName ( )
            {
            return mName ;
            }
        public bool IsFold
            {
            get
                {
                return isPlayerFold ;
                }
            set
                {
                isPlayerFold = value ;
                }
            }
        /// <summary>
        /// True only in Game mode when this GameObject's name is exactly "PlayerInfo_0 (0)".
        /// Renaming the object in the scene changes the result for StartTimer and
        /// ShowSelfOperation.
        /// </summary>
        public bool IsMyself
            {
            get
                {
                return mMode == PointPlayerMode.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)" ;
                }
            }
        /// <summary>
        /// Forwards the two points to the view for the current mode. If that view is null, nothing
        /// happens. Most display methods below follow this same mode-then-null-check pattern.
        /// </summary>
        public void SetPokerPoint ( int first , int second )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . SetPoints ( first , second ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . SetPoints ( first , second ) ;
                    }
                }
            }

        /// <summary>
        /// Drops the serialized and coroutine references when the object is destroyed. It does not
        /// stop the coroutine itself.
        /// </summary>
        private void OnDestroy ( )
            {
            mUIGame4PlayerPokerGame = null ;
            mUIGame4PlayerPokerWatch = null ;
            mPokerRootObj = null ;
            mInviteRootObj = null ;
            mSitdownRootObj = null ;
            mInviteButton = null ;
            mSitdownButton = null ;
            mPlayerMoveCor = null ;
            }

        /// <summary>
        /// Clears the member identity, the turn total and the playing flag. Chair, room, mode and
        /// bet state keep their values.
        /// </summary>
        private void ResetInfo ( )
            {
            mID = string . Empty ;
            mName = string . Empty ;
            mTurnAllChip = 0 ;
            mIsPlaying = false ;
            }
        public bool IsPlaying ( )
            {
            return mIsPlaying ;
            }

        /// <summary>
        /// Removes the handlers that OnEnable adds. Without this, each disable and re-enable cycle
        /// would attach one more handler, and a single click would run OnSitdownClick several
        /// times.
        /// </summary>
        private void OnDisable ( )
            {
            if ( mInviteButton != null )
                {
                mInviteButton . onClick . RemoveListener ( OnInviteClick ) ;
                }

            if ( mSitdownButton != null )
                {
                mSitdownButton . onClick . RemoveListener ( OnSitdownClick ) ;
                }
            }

        public string GetID ( )
            {
            return mID ;
            }

        /// <summary>
        /// Adds the chip to the running total and records the state before updating the view, so
        /// the view always shows the total for the turn, not the single bet.
        /// </summary>
        public void AddBet ( TPBetState state , long chip , bool isAnim = false )
            {
            mTurnAllChip += chip ;
            mBetState = ( int ) state ;
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . SetBet ( state , mTurnAllChip , isAnim ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . SetBet ( state , mTurnAllChip , isAnim ) ;
                    }
                }
            }

        public void FlyChip ( UIPointPlayerChip . FlyTarget target , bool isTurnChip = false )
            {
            }

        /// <summary>
        /// Gets the send-card animation through GetSendCardAnimation, so it follows the same mode
        /// and null rules. If no animation is found, nothing plays.
        /// </summary>
        public void PlaySendCard ( )
            {
            UIPointSendCardAnimation tCS = GetSendCardAnimation ( ) ;
            if ( tCS != null )
                {
                tCS . PlaySendCard ( ) ;
                }
            }

        /// <summary>
        /// Passes the comparison player and points to the view for the current mode. This file does
        /// not read or change the points array.
        /// </summary>
        public void ShowCompareResult ( DominoProto.CmpPlayer player , int [ ] points )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . ShowCompareResult ( player , points ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . ShowCompareResult ( player , points ) ;
                    }
                }
            }

        public void HideDealer ( )
            {
            }

        /// <summary>
        /// Attaches the click handlers each time the object becomes active. InitMode's
        /// SetActive(true) is one path that triggers this.
        /// </summary>
        private void OnEnable ( )
            {
            if ( mInviteButton != null )
                {
                mInviteButton . onClick . AddListener ( OnInviteClick ) ;
                }

            if ( mSitdownButton != null )
                {
                mSitdownButton . onClick . AddListener ( OnSitdownClick ) ;
                }
            }

        public void ResetBetState ( )
            {
            mBetState = 0 ;
            }
        public int ChairID
            {
            get
                {
                return mChairID ;
                }
            }

        /// <summary>
        /// Swaps only when the root being replaced is currently active. Example: showSitdown true
        /// while the invite root is visible hides it and calls ShowSitdown. If the invite root is
        /// already hidden, nothing changes, even when the sit-down root is hidden too.
        /// </summary>
        public void SwitchSeatButtonState ( bool showSitdown )
            {
            if ( showSitdown )
                {
                if ( mInviteRootObj != null && mInviteRootObj . gameObject . activeSelf )
                    {
                    mInviteRootObj . gameObject . SetActive ( false ) ;
                    if ( mSitdownRootObj != null )
                        {
                        ShowSitdown ( ) ;
                        }
                    }
                }
            else
                {
                if ( mSitdownRootObj != null && mSitdownRootObj . gameObject . activeSelf )
                    {
                    mSitdownRootObj . gameObject . SetActive ( false ) ;
                    if ( mInviteRootObj != null )
                        {
                        mInviteRootObj . gameObject . SetActive ( true ) ;
                        }
                    }
                }
            }

        /// <summary>
        /// Plays the localized click sound and writes a log line. No other action is taken here.
        /// </summary>
        private void OnInviteClick ( )
            {
            LMMonoSingleton<SoundManager>.GetInstance ( ) . PlaySound ( LMMonoSingleton<LocManager>.GetInstance ( ) . getSoundName ( SoundManager.PointSoundRes.DOMINO_CLICK ) ) ;
            Debug . Log ( "邀请好友" ) ;
            }

        /// <summary>
        /// Clears cards on both views whatever the mode, unlike the mode-selected forwarding
        /// methods.
        /// </summary>
        public void ClearPokerView ( )
            {
            if ( mUIGame4PlayerPokerGame != null )
                {
                mUIGame4PlayerPokerGame . ClearCards ( ) ;
                }

            if ( mUIGame4PlayerPokerWatch != null )
                {
                mUIGame4PlayerPokerWatch . ClearCards ( ) ;
                }
            }

        public void SetBetStateValue ( int state )
            {
            mBetState = state ;
            }

        /// <summary>
        /// ResetInfo runs before the mode changes. Activating the object afterwards fires OnEnable,
        /// which wires up the buttons.
        /// </summary>
        public void InitMode ( PointPlayerMode mode , bool active )
            {
            ResetInfo ( ) ;
            mMode = mode ;
            gameObject . SetActive ( active ) ;
            }

        /// <summary>
        /// A roomCount of -1 reads the size from GetTableSize, and a position of -1 uses this
        /// seat's own anchor instead of another seat object. Example: roomCount -1 with a table
        /// size of 7 and position 2 moves the seat to GetSevenSeatPlayer(2) and skips SetLayout. A
        /// size other than 5 or 7 logs an error and leaves the transform unchanged, but with
        /// position -1 it still calls SetLayout with that size.
        /// </summary>
        public void UpdatePosition ( int position = - 1 , int roomCount = - 1 )
            {
            mCurRoomCount = roomCount == - 1 ? RootForIxlaRio . Get ( ) . GetTableSize ( ) : roomCount ;
            mCurPosition = position ;
            switch ( mCurRoomCount )
                {
                case 5 :
                    if ( playerFivePosition == null )
                        {
                        gameObject . SetActive ( false ) ;
                        }
                    else
                        {
                        transform . position = position == - 1 ? playerFivePosition . position : RootForIxlaRio . Get ( ) . GetFiveSeatPlayer ( position ) . transform . position ;
                        }
                    break ;
                case 7 :
                    if ( playerSevenPosition == null )
                        {
                        gameObject . SetActive ( false ) ;
                        }
                    else
                        {
                        transform . position = position == - 1 ? playerSevenPosition . position : RootForIxlaRio . Get ( ) . GetSevenSeatPlayer ( position ) . transform . position ;
                        }
                    break ;
                default :
                    Debug . LogError ( "error player postion count :" + mCurRoomCount ) ;
                    break ;
                }

            // Layout is refreshed only when the seat sits at its own anchor, not when it is moved
            // onto another seat's position.
            if ( position == - 1 )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . SetLayout ( mCurRoomCount , mIsPlaying ) ;
                    }

                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . SetLayout ( mCurRoomCount , mIsPlaying ) ;
                    }
                }
            }

        /// <summary>
        /// With show true, returns the chip-move tween of the current mode's view, or null if there
        /// is none. With show false, sends both views a move with a null target and returns null,
        /// so callers must handle a null result in either case.
        /// </summary>
        public DG.Tweening.Tween PlayChipMoveTween ( bool show , Transform target , bool immediately = false )
            {
            if ( show )
                {
                if ( mMode == PointPlayerMode.enPlayerMode_Game )
                    {
                    if ( mUIGame4PlayerPokerGame != null )
                        {
                        return mUIGame4PlayerPokerGame . MoveChip ( true , target , immediately ) ;
                        }
                    }
                else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                    {
                    if ( mUIGame4PlayerPokerWatch != null )
                        {
                        return mUIGame4PlayerPokerWatch . MoveChip ( true , target , immediately ) ;
                        }
                    }
                }
            else
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . MoveChip ( false , null , false ) ;
                    }

                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . MoveChip ( false , null , false ) ;
                    }
                }

            return null ;
            }

        /// <summary>
        /// Marks the seat as folded after showing the ready state. The flag is set only when the
        /// view for the current mode exists.
        /// </summary>
        public void ShowReady ( )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . ShowReady ( true ) ;
                    IsFold = true ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . ShowReady ( true ) ;
                    IsFold = true ;
                    }
                }
            }

        /// <summary>
        /// Kills every DOTween tween whose id is one of the seven strings "Move0" to "Move6".
        /// Tweens with other ids keep running.
        /// </summary>
        public void KillAllMoveTweens ( )
            {
            DOTween . Kill ( "Move1" ) ;
            DOTween . Kill ( "Move2" ) ;
            DOTween . Kill ( "Move3" ) ;
            DOTween . Kill ( "Move4" ) ;
            DOTween . Kill ( "Move5" ) ;
            DOTween . Kill ( "Move6" ) ;
            DOTween . Kill ( "Move0" ) ;
            }

        /// <summary>
        /// Overwrites the running total, so the next AddBet adds to this value instead of to the
        /// old total.
        /// </summary>
        public void SetTurnChip ( long chip )
            {
            Debug . LogError ( "SetTurnChip：" + chip ) ;
            mTurnAllChip = chip ;
            }
        /// <summary>
        /// Chooses a view by which one is active, not by mMode. The active Game view takes
        /// precedence and gets IsMyself, while the Watch view always gets false. If neither is
        /// active, no timer starts.
        /// </summary>
        internal void StartTimer ( int time )
            {
            if ( mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame . gameObject . activeSelf )
                {
                mUIGame4PlayerPokerGame . StartTimer ( IsMyself , time ) ;
                }
            else
                {
                if ( mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch . gameObject . activeSelf )
                    {
                    mUIGame4PlayerPokerWatch . StartTimer ( false , time ) ;
                    }
                }
            }
        public long GetTurnChip ( )
            {
            return mTurnAllChip ;
            }
        /// <summary>
        /// A total of zero skips the call entirely.
        /// </summary>
        public void FlyTurnAllChip ( UIPointPlayerChip . FlyTarget target )
            {
            if ( mTurnAllChip != 0 )
                {
                FlyChip ( target , true ) ;
                }
            }

        public void SetPlaying ( bool playing )
            {
            mIsPlaying = playing ;
            }

        public void ClearTurnChip ( )
            {
            mTurnAllChip = 0 ;
            }

        /// <summary>
        /// Hides the poker root, sets the invite or sit-down control for the current mode, and
        /// clears turn state before ResetInfo wipes the identity. Each distinct view is then reset
        /// once, and the Watch view is hidden last. turnJetton is only written to the log.
        /// </summary>
        public void LeaveSeat ( long turnJetton )
            {
            mIsPlaying = false ;
            if ( mPokerRootObj != null )
                {
                mPokerRootObj . gameObject . SetActive ( false ) ;
                }

            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mInviteRootObj != null )
                    {
                    mInviteRootObj . gameObject . SetActive ( true ) ;
                    }

                if ( mSitdownRootObj != null )
                    {
                    mSitdownRootObj . gameObject . SetActive ( false ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mInviteRootObj != null )
                    {
                    mInviteRootObj . gameObject . SetActive ( false ) ;
                    }

                if ( mSitdownRootObj != null )
                    {
                    ShowSitdown ( ) ;
                    }
                }

            ClearPokerState ( ) ;
            ResetInfo ( ) ;
            Debug . LogError ( "iTurnJetton:" + turnJetton ) ;

            if ( mUIGame4PlayerPokerWatch != null )
                {
                mUIGame4PlayerPokerWatch . ResetSeat ( ) ;
                }

            // The Game and Watch fields may point to the same view. The reference check keeps ResetSeat
            // from running twice on that one object.
            if ( mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mUIGame4PlayerPokerGame != null )
                {
                mUIGame4PlayerPokerGame . ResetSeat ( ) ;
                }

            if ( mUIGame4PlayerPokerWatch != null )
                {
                mUIGame4PlayerPokerWatch . gameObject . SetActive ( false ) ;
                }
            }

        /// <summary>
        /// Reads the room limits from the JSON in the room-enter data. If the account's coin is
        /// below minGold, it shows the not-enough-money notice and returns before the click sound
        /// or page. Otherwise it opens the take-coin page and fills it with the coin, min and max
        /// gold, game id, this seat's room and chair.
        /// </summary>
        private void OnSitdownClick ( )
            {
            // 坐下
            SC_CMD_ROOM_ENTER_body tRoomEnter = LMMonoSingleton<LobbyManager>.GetInstance ( ) . GetRoomEnter ( ) ;
            DominoProto.FixRoomTexasInfo fixRoom = JsonUtility . FromJson<DominoProto.FixRoomTexasInfo> ( tRoomEnter . roomInfo . fixRoomPrivate ) ;
            if ( LMMonoSingleton<LoginManager>.GetInstance ( ) . GetAccountBaseInfo ( ) . coin < fixRoom . minGold )
                {
                RootForIxlaRio . Get ( ) . ShowNotice ( LMMonoSingleton<LocManager>.GetInstance ( ) . GetText ( KEY.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH ) ) ;
                return ;
                }

            Debug . Log ( "坐下:" + mChairID ) ;

            LMMonoSingleton<SoundManager>.GetInstance ( ) . PlaySound ( LMMonoSingleton<LocManager>.GetInstance ( ) . getSoundName ( SoundManager.PointSoundRes.DOMINO_CLICK ) ) ;

            long iUserMoney = LMMonoSingleton<LoginManager>.GetInstance ( ) . GetAccountBaseInfo ( ) . coin ;
            GameObject pageObj = PageManager . OpenPage ( PageManager . GetTakeCoinPagePath ( ) , false ) ;
            if ( pageObj != null )
                {
                UITakeCoinPage tBuy = pageObj . GetComponent<UITakeCoinPage> ( ) ;
                if ( tBuy != null )
                    {
                    tBuy . InitMessage ( iUserMoney , fixRoom . minGold , fixRoom . maxGold , tRoomEnter . gameid , mRoomID , 1 , mChairID , true ) ;
                    }
                }

            // Takes the second space-separated part of the object name and strips the parentheses.
            // For "PlayerInfo_0 (0)" that gives "(0)" and then "0", which is parsed straight into
            // the root's mCurSitNum.
            if ( int . TryParse ( gameObject . name . Split ( ' ' ) [ 1 ] . Replace ( "(" , string . Empty ) . Replace ( ")" , string . Empty ) , out RootForIxlaRio . Get ( ) . mCurSitNum ) )
                {
                print ( "cur Click is " + RootForIxlaRio . Get ( ) . mCurSitNum ) ;
                }
            }

        /// <summary>
        /// The chair and room are stored before ResetPlayerState, so they survive the reset. A null
        /// member means an empty chair: in Game mode it shows the invite button, in Watch mode the
        /// sit-down button.
        /// </summary>
        public void SetPlayer ( ClientProto.RoomMember member , int chair , string roomID )
            {
            mChairID = chair ;
            mRoomID = roomID ;
            ResetPlayerState ( ) ;
            if ( member != null )
                {
                mID = member . id ;
                mName = member . name ;
                if ( mPokerRootObj != null )
                    {
                    mPokerRootObj . gameObject . SetActive ( true ) ;
                    }

                if ( mInviteRootObj != null )
                    {
                    mInviteRootObj . gameObject . SetActive ( false ) ;
                    }

                if ( mSitdownRootObj != null )
                    {
                    mSitdownRootObj . gameObject . SetActive ( false ) ;
                    }

                // In Game mode the Watch view is hidden before the Game view is shown. If both
                // fields are the same object, it ends up active. This branch also clears the fold
                // flag, which the Watch branch leaves unchanged.
                if ( mMode == PointPlayerMode.enPlayerMode_Game )
                    {
                    if ( mUIGame4PlayerPokerWatch != null )
                        {
                        mUIGame4PlayerPokerWatch . gameObject . SetActive ( false ) ;
                        }

                    if ( mUIGame4PlayerPokerGame != null )
                        {
                        mUIGame4PlayerPokerGame . gameObject . SetActive ( true ) ;
                        mUIGame4PlayerPokerGame . SetPlayer ( member ) ;
                        IsFold = false ;
                        }
                    }
                else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                    {
                    if ( mUIGame4PlayerPokerGame != null )
                        {
                        mUIGame4PlayerPokerGame . gameObject . SetActive ( false ) ;
                        }

                    if ( mUIGame4PlayerPokerWatch != null )
                        {
                        mUIGame4PlayerPokerWatch . gameObject . SetActive ( true ) ;
                        mUIGame4PlayerPokerWatch . SetPlayer ( member ) ;
                        }
                    }
                }
            else
                {
                // An empty chair hides the poker root and both views before the mode decides
                // between the invite and sit-down controls.
                if ( mPokerRootObj != null )
                    {
                    mPokerRootObj . gameObject . SetActive ( false ) ;
                    }

                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . gameObject . SetActive ( false ) ;
                    }

                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . gameObject . SetActive ( false ) ;
                    }

                if ( mMode == PointPlayerMode.enPlayerMode_Game )
                    {
                    if ( mInviteRootObj != null )
                        {
                        mInviteRootObj . gameObject . SetActive ( true ) ;
                        }

                    if ( mSitdownRootObj != null )
                        {
                        mSitdownRootObj . gameObject . SetActive ( false ) ;
                        }
                    }
                else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                    {
                    if ( mInviteRootObj != null )
                        {
                        mInviteRootObj . gameObject . SetActive ( false ) ;
                        }

                    if ( mSitdownRootObj != null )
                        {
                        ShowSitdown ( ) ;
                        }
                    }
                }
            }

        public bool IsCardDealing ( )
            {
            return false ;
            }

        /// <summary>
        /// Resets the Game view, then the Watch view only if it is a different object, so a shared
        /// view is reset once. It then stops the move coroutine and clears turn state. Identity
        /// fields are not touched, which ResetInfo handles.
        /// </summary>
        public void ResetPlayerState ( )
            {
            HideDealer ( ) ;
            if ( mUIGame4PlayerPokerGame != null )
                {
                mUIGame4PlayerPokerGame . ResetSeat ( ) ;
                }

            if ( mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null )
                {
                mUIGame4PlayerPokerWatch . ResetSeat ( ) ;
                }

            if ( mPlayerMoveCor != null )
                {
                StopCoroutine ( mPlayerMoveCor ) ;
                }

            ClearPokerState ( ) ;
            }

        /// <summary>
        /// Returns the animation of the current mode's view. A missing view or any other mode gives
        /// null, and PlaySendCard and StopSendCard then do nothing.
        /// </summary>
        public UIPointSendCardAnimation GetSendCardAnimation ( )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    return mUIGame4PlayerPokerGame . GetSendCardAnimation ( ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    return mUIGame4PlayerPokerWatch . GetSendCardAnimation ( ) ;
                    }
                }

            return null ;
            }

        /// <summary>
        /// Uses activeSelf, so a seat whose parent is hidden still counts as active if its own
        /// object is on and it is playing. CanBet applies the same test.
        /// </summary>
        public bool IsActivePlaying ( )
            {
            bool ret = false ;
            //如果是打开的且是在玩的狀態
            if ( gameObject . activeSelf && mIsPlaying )
                {
                ret = true ;
                }

            return ret ;
            }

        public void ShowCards ( bool show )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . ShowCards ( show ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . ShowCards ( show ) ;
                    }
                }
            }
        /// <summary>
        /// Forwards to the chat box whatever the mode.
        /// </summary>
        public void ShowTalk ( bool show , string text , UnityEngine.Sprite [ ] faces )
            {
            mTalk . ShowTalk ( show , text , faces ) ;
            }

        /// <summary>
        /// Returns the add-chip amount from the current mode's view, or 0 when that view is missing
        /// or the mode is neither Game nor Watch.
        /// </summary>
        public long GetAddChip ( )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    return mUIGame4PlayerPokerGame . GetAddChip ( ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    return mUIGame4PlayerPokerWatch . GetAddChip ( ) ;
                    }
                }
            return 0;
            }

        /// <summary>
        /// Shows the tip only in Game mode and only when the Game and Watch fields refer to
        /// different objects. With a shared view, no tip is shown.
        /// </summary>
        public void ShowTip ( string text , float time = - 1f )
            {
            if ( mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == PointPlayerMode.enPlayerMode_Game )
                {
                mUIGame4PlayerPokerGame . ShowTip ( text , time ) ;
                }
            }

        public void ShowPotResult ( DominoProto.PotCmpRes result )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . ShowPotResult ( result ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . ShowPotResult ( result ) ;
                    }
                }
            }
        /// <summary>
        /// The self-operation panel appears only for the local player's seat (IsMyself) and only
        /// when the Game view is active.
        /// </summary>
        public void ShowSelfOperation ( )
            {
            if ( mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame . gameObject . activeSelf )
                {
                if ( IsMyself )
                    {
                    mUIGame4PlayerPokerGame . ShowSelfOperation ( ) ;
                    }
                }
            }

        public int GetBetState ( )
            {
            return mBetState ;
            }

        public void RefreshCards ( )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . RefreshCards ( ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . RefreshCards ( ) ;
                    }
                }
            }

        public bool CanBet ( )
            {
            bool ret = false ;
            if ( base . gameObject . activeSelf && mIsPlaying )
                {
                ret = true ;
                }

            return ret ;
            }
        /// <summary>
        /// True when the two fields refer to different objects, which includes one field being null
        /// and the other not.
        /// </summary>
        public bool HasWatchView ( )
            {
            if ( mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame )
                {
                return true ;
                }

            return false ;
            }

        /// <summary>
        /// Clears turn state on both views whatever the mode. If they are the same object, it is
        /// cleared twice.
        /// </summary>
        public void ClearPokerState ( )
            {
            if ( mUIGame4PlayerPokerGame != null )
                {
                mUIGame4PlayerPokerGame . ClearTurnState ( ) ;
                }

            if ( mUIGame4PlayerPokerWatch != null )
                {
                mUIGame4PlayerPokerWatch . ClearTurnState ( ) ;
                }
            }

        /// <summary>
        /// Always switches to the Game view, whatever mMode is. bIsSet then chooses between showing
        /// the history member with the poker root, or an empty seat with the invite root.
        /// </summary>
        public void ShowHistoryMember ( DominoProto.hisMemberInfo info , bool isShow , bool isAnim = true )
            {
            if ( mUIGame4PlayerPokerWatch != null )
                {
                mUIGame4PlayerPokerWatch . gameObject . SetActive ( false ) ;
                }

            if ( mUIGame4PlayerPokerGame != null )
                {
                mUIGame4PlayerPokerGame . gameObject . SetActive ( true ) ;
                }

            if ( info . bIsSet )
                {
                if ( mPokerRootObj != null )
                    {
                    mPokerRootObj . gameObject . SetActive ( true ) ;
                    }

                if ( mInviteRootObj != null )
                    {
                    mInviteRootObj . gameObject . SetActive ( false ) ;
                    }

                if ( mSitdownRootObj != null )
                    {
                    mSitdownRootObj . gameObject . SetActive ( false ) ;
                    }

                mUIGame4PlayerPokerGame . ShowHisMember ( info , isShow , isAnim ) ;
                }
            else
                {
                if ( mPokerRootObj != null )
                    {
                    mPokerRootObj . gameObject . SetActive ( false ) ;
                    }

                if ( mInviteRootObj != null )
                    {
                    mInviteRootObj . gameObject . SetActive ( true ) ;
                    }

                if ( mSitdownRootObj != null )
                    {
                    mSitdownRootObj . gameObject . SetActive ( false ) ;
                    }

                mUIGame4PlayerPokerGame . ShowEmptySeat ( ) ;
                }
            }

        /// <summary>
        /// Returns the chip anchor of the current mode's view, or null, so chip animations aimed at
        /// it need a null check.
        /// </summary>
        public Transform GetChipTransform ( )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    return mUIGame4PlayerPokerGame . GetChipTransform ( ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    return mUIGame4PlayerPokerWatch . GetChipTransform ( ) ;
                    }
                }

            return null ;
            }

        /// <summary>
        /// Clears the bet display on the current mode's view. The stored turn total and bet state
        /// stay as they are.
        /// </summary>
        public void ClearChipView ( )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . ClearBet ( ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . ClearBet ( ) ;
                    }
                }
            }

        /// <summary>
        /// Sets the fold flag only when the current mode's view exists. Nothing is sent to the view
        /// here.
        /// </summary>
        public void SetFold ( )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    IsFold = true ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    IsFold = true ;
                    }
                }
            }

        public void StopSendCard ( )
            {
            UIPointSendCardAnimation tCS = GetSendCardAnimation ( ) ;
            if ( tCS != null )
                {
                tCS . StopSendCard ( ) ;
                }
            }
        public void ShowSitdown ( )
            {
            if ( mSitdownRootObj != null )
                {
                // Showing the sit-down root also re-enables its button, whatever the coin compared
                // against twice GetBaseBet() turns out to be.
                mSitdownRootObj . gameObject . SetActive ( true ) ;
                if ( LMMonoSingleton<LoginManager>.GetInstance ( ) . GetAccountBaseInfo ( ) . coin < RootForIxlaRio . Get ( ) . GetBaseBet ( ) * 2 )
                    {
                    mSitdownButton . enabled = true ;
                    }
                else
                    {
                    mSitdownButton . enabled = true ;
                    }
                }
            }

        /// <summary>
        /// Sets the chip on the current mode's view, always with true as the second argument.
        /// </summary>
        public void ShowChip ( long chip )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . SetChip ( chip , true ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . SetChip ( chip , true ) ;
                    }
                }
            }

        /// <summary>
        /// Passes the playing flag along with the chip, so SetPlaying should run before this for
        /// the view to get the current state.
        /// </summary>
        public void UpdateChip ( long chip , bool isAnim = false )
            {
            if ( mMode == PointPlayerMode.enPlayerMode_Game )
                {
                if ( mUIGame4PlayerPokerGame != null )
                    {
                    mUIGame4PlayerPokerGame . UpdateChip ( chip , mIsPlaying , isAnim ) ;
                    }
                }
            else if ( mMode == PointPlayerMode.enPlayerMode_Watch )
                {
                if ( mUIGame4PlayerPokerWatch != null )
                    {
                    mUIGame4PlayerPokerWatch . UpdateChip ( chip , mIsPlaying , isAnim ) ;
                    }
                }
            }
    }
}
