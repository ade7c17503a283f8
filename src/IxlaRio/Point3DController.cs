/*
 * Runs the 3D table view of a card game: it maps server chair numbers to local seat items and
 * passes card, chip, player-info and dealer-marker updates to the per-seat components. initTable
 * or rebuildTable must run first, because they size the per-seat arrays, the chair map and
 * _tableMaxCapacity; until then every chair lookup is rejected. Most chair-based methods translate
 * the chair through getItemIndexByChair and return silently when it is out of range. Card
 * placement shares _midCardIndexLst, which gives each seat a middle-card slot. Chip amounts are
 * broken into heaps and denomination meshes by splitChipHeapValue for the chip components that
 * call back into this controller.
 */
using DominoProto;
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace IxlaRio
{
    sealed class Point3DController : MonoBehaviour
    {
        /// <summary>
        /// Stagger step in seconds used by AllPlayerXBet: player i starts after i * 0.25, and three
        /// players give a total span of 0.75.
        /// </summary>
        private float _CARD_INTERVALS_ = .25f;
        [HeaderAttribute("Card")]
        [SerializeField] private Mesh[] m_CardMesh = new Mesh[1];

        /// <summary>
        /// Inspector-ordered seat slots. The table setup copies the enabled ones, in order, into
        /// _playerCardByChairId. The slot at index 0 gets special handling in AllPlayerXBet.
        /// </summary>
        [SerializeField] private Point3DCard[] m_CardItems;
        [SerializeField] private Transform m_MidCardTF;
        [HeaderAttribute("Chips")]
        [SerializeField] private Mesh[] m_ChipsMesh = new Mesh[1];
        /// <summary>
        /// m_PlayerChipsItems, m_SendChipsItems and m_PlayerInfoItems are parallel to m_CardItems:
        /// the same inspector index i describes one physical seat.
        /// </summary>
        [SerializeField] private Point3DChips[] m_PlayerChipsItems;
        [SerializeField] private Point3DChips[] m_SendChipsItems;
        /// <summary>
        /// Pool stacks in the middle of the table; pool indexes are checked against the fixed range
        /// 0 to 2.
        /// </summary>
        [SerializeField] private Point3DChips[] m_PoolChipsItems;

        [HeaderAttribute("Chair")]
        [SerializeField] private Point3DPlayerInfo[] m_PlayerInfoItems;

        [HeaderAttribute("Text In Table")]
        [SerializeField] private TextMesh m_TableChipPoolCountText;// mid pool

        [HeaderAttribute("D in table")]
        [SerializeField]
        private GameObject m_DGo;

        /// <summary>
        /// Middle-of-table card objects; only the first _tableMaxCapacity * 4 of them are used, and
        /// initTable hides the rest.
        /// </summary>
        [SerializeField] private GameObject[] m_FakeCardInMid;

        [HeaderAttribute("Card point in table")]
        [SerializeField]
        private Material m_RedMaterial;

        [SerializeField]
        private Material m_GreenMaterial;

        /// <summary>
        /// Indexed by item index (the result of the chair map), not by raw chair; length equals the
        /// table capacity.
        /// </summary>
        private Point3DCard[] _playerCardByChairId;
        /// <summary>
        /// Role ids in the order they first asked for a middle-card slot; a role's slot is its
        /// position in this list, so removing an entry moves every later role down by one.
        /// </summary>
        private List<int> _midCardIndexLst = new List<int>();
        /// <summary>
        /// PlayerChips is a struct, so its fields are written through the array element itself.
        /// Copying an element into a local and assigning to it would not update the array. A
        /// non-null array also marks initTable as already done.
        /// </summary>
        private PlayerChips[] _playerChips;
        /// <summary>
        /// Chip denominations in ascending order. splitChipHeapValue uses the same index into
        /// m_ChipsMesh, so mesh i must show denomination i.
        /// </summary>
        internal long[] _CHIPS_FIXED_VALUE_ = { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000, 5000000, 10000000, 20000000, 50000000, 100000000, 200000000, 500000000, 1000000000, 2000000000, 5000000000, 10000000000, 20000000000, 50000000000 };

        /// <summary>
        /// 100k, 100M, 100 billion为单位的筹码堆
        /// </summary>
        internal long[] _CHIPS_HEAP_CLIP_ = { 100000, 100000000, 100000000000 };

        /// <summary>
        /// Copy of m_PoolChipsItems made by initTable; rebuildTable leaves it as it is.
        /// </summary>
        private Point3DChips[] _tableChips;
        private Point3DPlayerInfo[] _playerInfo;

        /// <summary>
        /// Number of middle cards counted as shown, kept in the range 0 to
        /// _curFakeCardInMidMaxCount by addFakeCardInMid and clearFakeCardInMid.
        /// </summary>
        private int _curFakeCardInMidShowCount;
        private int _curFakeCardInMidMaxCount;
        private int _curDIndex;

        private int _tableMaxCapacity;
        /// <summary>
        /// Raw chair to item index. Table setup makes it the identity, and rebuildTableIndex
        /// rotates it so the local player's chair becomes item 0.
        /// </summary>
        private int[] _chair2ItemMap;
        /// <summary>
        /// Dealer-marker move in progress; flyDPos kills it before starting another so two moves
        /// never run at once.
        /// </summary>
        private Tweener _dFlyTw;


        // 其他玩家下注的筹码
        internal void PlayerXBet(TPBetState xBetState, int chairId, long xJettonValue, long totalBetValue,
            bool isFirstBet)
        {
            // The chair is rewritten in place from raw chair to item index; out-of-range chairs
            // end the call.
            if (!getItemIndexByChair(ref chairId))
            {
                return;
            }

            resetChairChips(chairId);
            // With a positive running total the player's stack animates toward the bet heaps, and
            // the info panel and bet value update only in the callback. Otherwise the bet stack
            // gets the value at once with no animation.
            if (totalBetValue > 0)
            {
                _playerChips[chairId].playerChips.showChips(xJettonValue, isFirstBet,
                    _playerChips[chairId].sendChips.getChipsHeap(_CHIPS_HEAP_CLIP_.Length),
                    isShow =>
                    {
                        _playerInfo[chairId].updatePlayerUI(xJettonValue);
                        _playerChips[chairId].sendChips.refreshValue(totalBetValue);
                    });
            }
            else
            {
                _playerChips[chairId].sendChips.addValue(betStateToChipsType(xBetState), totalBetValue);
                _playerInfo[chairId].updatePlayerUI(xJettonValue);
            }
        }

        void Update()
        {
        }

        internal void hideAllPlayerInfoImmediately()
        {
            // Walks every inspector item, not only the active seats, so it also works before
            // initTable has sized _playerInfo.
            for (int i = 0; i < m_PlayerInfoItems.Length; i++)
            {
                m_PlayerInfoItems[i].hidePlayerUIImmediately();
            }
        }

        // 某玩家投掷筹码
        internal void ShowPlayerXSendChips(TPBetState xBetState, int chairId, long xJettonValue)
        {
            if (!getItemIndexByChair(ref chairId))
            {
                return;
            }

            resetChairChips(chairId);
            _playerChips[chairId].sendChips.addValue(betStateToChipsType(xBetState), xJettonValue);
        }

        internal void MemberShowUp(int chairId, ChairStatus status)
        {
            if (!getItemIndexByChair(ref chairId))
            {
                return;
            }

            _playerInfo[chairId].onShowUp(status);
        }

        internal void ClearXChairData(int chair)
        {
            // The raw chair is kept because the lookup below overwrites chair with the item index,
            // and the player info is initialised with the raw number.
            int chairTemp = chair;
            if (!getItemIndexByChair(ref chair))
            {
                return;
            }

            _playerInfo[chair].Init(chairTemp);
            _playerChips[chair].playerChips.chipsValueToZero();
            _playerChips[chair].sendChips.chipsValueToZero();
            //card
            var cardId = getCardIndexByRoleId(chair);
            _playerCardByChairId[chair].resetPosAndQuaternion(cardId, m_MidCardTF.position, false);
        }

        /// <summary>
        /// The seat map is rotated so that item 0 is myChair and the rest follow in order with
        /// wraparound. For example, with 4 seats and myChair 1 the map (chair to item) becomes 3,0,1,2.
        /// </summary>
        internal void rebuildTableIndex(int myChair)
        {
            // Expects _chair2ItemMap sized by table setup. The first loop numbers chairs myChair
            // to the end from 0, and the second continues the count over chairs before myChair.
            int _index = 0;

            for (int i = myChair; i < _tableMaxCapacity; i++)
            {
                _chair2ItemMap[i] = _index;
                _index++;
            }

            for (int i = 0; i < myChair; i++)
            {
                _chair2ItemMap[i] = _index;
                _index++;
            }

            // Builds a log line such as "3 - 0 - 1 - 2 - " for the example map.
            string str = string.Empty;
            for (int i = 0; i < _chair2ItemMap.Length; i++)
            {
                str = str + _chair2ItemMap[i].ToString() + " - ";
            }

            Debug.Log(str);
        }

        /// <summary>
        /// Takes the chair by reference and replaces it with the mapped item index. Callers that
        /// still need the raw chair copy it first. With the map 3,0,1,2, chair 0 becomes 3; chair 4
        /// or -1 returns false and leaves the value unchanged.
        /// </summary>
        bool getItemIndexByChair(ref int chairNum)
        {
            if (chairNum < 0 || chairNum >= _tableMaxCapacity)
            {
                return false;
            }

            chairNum = _chair2ItemMap[chairNum];
            return true;
        }

        internal void showAllFakeCardInMid()
        {
            // Needs m_FakeCardInMid to hold at least _curFakeCardInMidMaxCount objects, since this
            // loop does no bounds check.
            for (int i = 0; i < _curFakeCardInMidMaxCount; i++)
            {
                m_FakeCardInMid[i].SetActive(true);
            }

            _curFakeCardInMidShowCount = _curFakeCardInMidMaxCount;
            // After the middle pile is full, every seat's cards are placed again in their
            // middle-slot layout without animation.
            showRealCard(false);
        }

        void removeXCardIndex(int roleId)
        {
            if (_midCardIndexLst.Contains(roleId))
            {
                // Later role ids move down one slot, so the next getCardIndexByRoleId calls return
                // smaller indexes for them.
                _midCardIndexLst.Remove(roleId);
            }
        }

        internal void updateCardsPos()
        {
            for (int i = 0; i < _playerCardByChairId.Length; i++)
            {
                var cardId = getCardIndexByRoleId(i);
                // When a card reports true from updateCardPos, its middle slot is released so the
                // remaining cards close the gap.
                if (_playerCardByChairId[i].updateCardPos(cardId, m_MidCardTF.position))
                {
                    removeXCardIndex(i);
                }
            }
        }

        internal void sendCardToChair(int chair, int[] cardList, bool isSendMySelf = false)
        {
            if (!getItemIndexByChair(ref chair))
            {
                return;
            }

            // The card's visibility is set for the dealt count before the deal itself is started.
            _playerCardByChairId[chair].showCard(0, cardList.Length, false);
            _playerCardByChairId[chair].sendCard(cardList, isSendMySelf);
        }

        internal void resetXPosAndRotate(int index, bool isAnimation = false)
        {
            if (!getItemIndexByChair(ref index))
            {
                return;
            }

            var cardId = getCardIndexByRoleId(index);
            _playerCardByChairId[index].resetPosAndQuaternion(cardId, m_MidCardTF.position, isAnimation);
            // The black mask is closed with true here, while showTableLeftChips passes false for
            // every seat.
            _playerInfo[index].CloseBlackMask(true);
        }

        internal Material getPointMaterial(int point)
        {
            if (point == 9)
            {
                return m_RedMaterial;
            }
            else
            {
                return m_GreenMaterial;
            }
        }
        
        internal void dealCardInMid()
        {
            // Passing the maximum count clears every shown middle card, because clearFakeCardInMid
            // clamps the result at zero.
            clearFakeCardInMid(_curFakeCardInMidMaxCount);

            for (int i = 0; i < _playerCardByChairId.Length; i++)
            {
                _playerCardByChairId[i].clearForReDeal();
            }
        }
        
        internal void showLastCard()
        {
            // The payload is serialized with Unity's JsonUtility and sent under the game id of the
            // running RootForIxlaRio instance.
            var json =
                JsonUtility.ToJson(new CS_SUBS_SHOW_LAST_CARD());
            // The show-last-card request carries an empty payload object as JSON.
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, RootForIxlaRio.Get().mGameID, (int)DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_SHOW_LAST_CARD, json);
        }

        internal void addFakeCardInMid(int count)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }

            // Example with max 16: from 0 shown, count 4 gives target 4 and start clamp(-1) = 0,
            // so objects 0 to 2 turn on. The next call with count 4 gives target 8 and start 3, so
            // objects 3 to 6 turn on. Each call leaves the object at target - 1 for a later call.
            var targetValue = _curFakeCardInMidShowCount + count;
            if (targetValue > _curFakeCardInMidMaxCount)
            {
                targetValue = _curFakeCardInMidMaxCount;
            }

            int minCardCount =
                Mathf.Clamp(_curFakeCardInMidShowCount - 1, 0,
                    _curFakeCardInMidMaxCount); // -1 - (count - 1) 因为是算出数量，第一张是不需要算的

            for (int i = minCardCount; i < targetValue - 1; i++)
            {
                // Stops at the first index outside the table maximum or the object array, so a
                // short inspector array ends the loop early.
                if (i >= _curFakeCardInMidMaxCount
                    || i < 0
                    || i >= m_FakeCardInMid.Length
                )
                {
                    break;
                }

                m_FakeCardInMid[i].SetActive(true);
            }

            // The counter moves to the target even when the loop stopped early.
            _curFakeCardInMidShowCount = targetValue;
        }

        internal void resetSeatPosition(int chair, long value)
        {
            // Raw chair kept for Init after the lookup rewrites chair.
            int chairTemp = chair;

            // The jetton is added before the chair is mapped, because addPlayerSendChips maps the
            // raw chair itself.
            addPlayerSendChips(PlayerChipsType.NONE, chair, value);
            if (!getItemIndexByChair(ref chair))
            {
                return;
            }

            _playerCardByChairId[chair].resetPosAndQuaternion(getCardIndexByRoleId(chair), m_MidCardTF.position, false);
            _playerChips[chair].playerChips.chipsValueToZero();
            _playerInfo[chair].Init(chairTemp);
            // After the card goes back to its middle slot and the player stack is zeroed, the seat
            // is re-initialised with its raw chair and shows the green hand background.
            _playerInfo[chair].showGreenHandBg();
        }
        
        internal void AllPlayerXBet(int[] playerNumList, int[] cardPoint, int chipValue, int chipVlaueDivider,
            int specialBetValue, bool isRobot)
        {
            if (playerNumList == null)
            {
                return;
            }

            bool isNormalPlayer = false;
            // isNormalPlayer is set as soon as any raw chair equals the local player's chair. It
            // is checked before the lookup because the lookup overwrites the entry.
            for (int i = 0; i < playerNumList.Length; i++)
            {

                if (!isNormalPlayer)
                {
                    isNormalPlayer = (playerNumList[i] == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChair());
                }

                // The caller's array is changed in place: each entry becomes an item index, and
                // out-of-range chairs become 0, which sends them to item 0.
                if (!getItemIndexByChair(ref playerNumList[i]))
                {
                    playerNumList[i] = 0;
                }
            }

            int indexLen = playerNumList.Length;
            float spcaingTime = 0;
            if (specialBetValue > 0)
            {
                // The special amount is split evenly and rounded up, so 10 over 3 players gives 4
                // each. That share is then moved from the divider into chipValue before the
                // staggered pass.
                int tempValue = Mathf.CeilToInt((float) specialBetValue / playerNumList.Length);
                for (int i = 0; i < indexLen; i++)
                {
                    _playerCardByChairId[playerNumList[i]].setCardSpeed(isRobot, chipValue, tempValue, false);
                }

                chipValue += tempValue;
                chipVlaueDivider -= tempValue;
            }

            if (chipVlaueDivider > 0)
            {
                // For 3 players the total span is 0.75 and each player starts at 0, 0.25 and 0.5.
                // The second flag is true only for the card that is m_CardItems[0] when card
                // points are given.
                var targetChipVlaue = _CARD_INTERVALS_ * (playerNumList.Length);
                for (int i = 0; i < playerNumList.Length; i++)
                {
                    spcaingTime = _CARD_INTERVALS_ * i;

                    _playerCardByChairId[playerNumList[i]].setCardSpeed(isRobot, chipValue, chipVlaueDivider, true,
                        spcaingTime, targetChipVlaue,
                        _playerCardByChairId[playerNumList[i]] == m_CardItems[0] && cardPoint != null &&
                        cardPoint.Length > 0,
                        isNormalPlayer);
                }
            }

            // Every listed seat gives up its middle slot once its bet animation is set up.
            for (int i = 0; i < playerNumList.Length; i++)
            {
                removeXCardIndex(playerNumList[i]);
            }

            // A non-null point array resets points on inspector slot 0 even when it is empty, and
            // whether or not that slot is an active seat.
            if (cardPoint != null)
            {
                m_CardItems[0].resetCardPoint(cardPoint);
            }
        }

        internal void showRealCard(bool isAinimation)
        {
            // The null check lets this run before table setup. On the first pass each item i asks
            // for a slot in order, so items get slots 0 to n-1 unless slots were taken earlier.
            if (_playerCardByChairId != null)
            {
                for (int i = 0; i < _playerCardByChairId.Length; i++)
                {
                    int cardId = getCardIndexByRoleId(i);
                    _playerCardByChairId[i].resetPosAndQuaternion(cardId, m_MidCardTF.position, isAinimation);
                }
            }
        }

        internal void showCard(int chairId, int[] card, int cardCount)
        {
            if (!getItemIndexByChair(ref chairId))
            {
                return;
            }

            // Restores an already dealt hand instead of animating a deal as sendCardToChair does.
            _playerCardByChairId[chairId].recoveryCard(card, cardCount);
        }

        internal void initTable(int wTableMaxCapacity)
        {
            // Accepts capacities 0 to 7 only.
            if (wTableMaxCapacity < 0 || wTableMaxCapacity > 7)
            {
                return;
            }

            if (m_CardItems == null)
            {
                return;
            }

            // A non-null _playerChips means setup already ran, so later calls do nothing;
            // rebuildTable has no such guard.
            if (_playerChips != null)
            {
                return;
            }

            Debug.Log("-----------------init now-------------" + wTableMaxCapacity + " " + Time.time);
            _tableMaxCapacity = wTableMaxCapacity;
            // Four middle cards per seat, so 6 seats allow 24; objects past that count are hidden
            // just below.
            _curFakeCardInMidMaxCount = _tableMaxCapacity * 4;

            for (int i = _curFakeCardInMidMaxCount; i < m_FakeCardInMid.Length; i++)
            {
                m_FakeCardInMid[i].SetActive(false);
            }

            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new PlayerChips[_tableMaxCapacity];
            int itemIndex = 0;
            int setNum = 0;
            for (int i = 0; i < m_CardItems.Length; i++)
            {
                // Row = capacity, column = inspector slot; a 1 enables the slot. Enabled slots are
                // packed into item indexes in order, so 1s at slots 0, 2 and 5 become items 0, 1
                // and 2.
                setNum = RootForIxlaRio.mSetOpenSet[wTableMaxCapacity, i];
                if (setNum == 1)
                {
                    _playerCardByChairId[itemIndex] = m_CardItems[i];
                    _playerCardByChairId[itemIndex].Init(itemIndex, this);
                    _playerCardByChairId[itemIndex].hide();

                    // The map starts as the identity; rebuildTableIndex rotates it later.
                    _chair2ItemMap[itemIndex] = itemIndex;
                    _playerInfo[itemIndex] = m_PlayerInfoItems[i];
                    _playerChips[itemIndex].playerChips = m_PlayerChipsItems[i];
                    _playerChips[itemIndex].sendChips = m_SendChipsItems[i];
                    _playerChips[itemIndex].Init(this);
                    itemIndex++;
                }
                else
                {
                    m_CardItems[i].setInactive();
                    m_PlayerInfoItems[i].setInactive();
                    m_PlayerChipsItems[i].setInactive();
                    m_SendChipsItems[i].setInactive();
                }
            }

            // Pool stacks are set up only here, so rebuildTable relies on this having run once.
            _tableChips = new Point3DChips[m_PoolChipsItems.Length];
            for (int i = 0; i < m_PoolChipsItems.Length; i++)
            {
                _tableChips[i] = m_PoolChipsItems[i];
                _tableChips[i].Init(this);
            }

            showRealCard(false);
        }
        
        /// <summary>
        /// Takes an already-mapped item index. It resets the look of both stacks, while the
        /// chipsValueToZero calls elsewhere clear their values.
        /// </summary>
        void resetChairChips(int chair)
        {
            _playerChips[chair].playerChips.resetChips();
            _playerChips[chair].sendChips.resetChips();
        }

        void resetAllChips()
        {
            // Pool stacks are reset together with every seat's two stacks.
            for (int i = 0; i < _tableChips.Length; i++)
            {
                _tableChips[i].resetChips();
            }

            for (int i = 0; i < _playerChips.Length; i++)
            {
                resetChairChips(i);
            }
        }

        internal void SetTablePoolChip(long WTotalChip)
        {
            if (m_TableChipPoolCountText != null)
            {
                // The total is padded to nine digits, then a separator goes before every three
                // digits from the right, so 12345 becomes 000,012,345 and 1234567890 becomes
                // 1,234,567,890.
                System.Text.StringBuilder _sb =
                    new System.Text.StringBuilder(WTotalChip.ToString().PadLeft(9, '0')); //補足9位數(千萬)
                // The loop stops before index 0, so no leading separator is added: for "000012345"
                // it inserts at 6, then at 3, and stops at 0.
                for (int i = _sb.Length - 3; i > 0; i -= 3)
                {
                    _sb.Insert(i, ',');
                }
                m_TableChipPoolCountText.text = _sb.ToString();
            }
        }

        internal void clearFakeCardInMid(int clearCardMidCount)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }

            // Example: 8 shown and 3 to clear gives target 5, so objects 7, 6 and 5 turn off. A
            // larger count clamps the target at 0.
            var targetValue = _curFakeCardInMidShowCount - clearCardMidCount;
            if (targetValue < 0)
            {
                targetValue = 0;
            }

            for (int i = _curFakeCardInMidShowCount - 1; i >= targetValue; i--)
            {
                if (i >= _curFakeCardInMidMaxCount
                    || i < 0
                    || i >= m_FakeCardInMid.Length
                )
                {
                    break;
                }

                m_FakeCardInMid[i].SetActive(false);
            }

            _curFakeCardInMidShowCount = targetValue;
        }

        internal void setMyCardPoint(int chair, int cardPoint, bool isSpecial = false, bool isShowPoint2 = false,
            bool isXuPoint = false)
        {
            if (!getItemIndexByChair(ref chair))
            {
                return;
            }

            // Passes all point flags through unchanged to the seat's card.
            _playerCardByChairId[chair].setCardPoint(cardPoint, isSpecial, isShowPoint2, isXuPoint);
        }

        internal void ShowPoolToOneSeatChips(int xChairId, long xWinValue, long xJettonValue,
            long xCurPollValue, bool isShowAni)
        {
            if (!getItemIndexByChair(ref xChairId))
            {
                return;
            }

            // Every bet stack is cleared before the pool pays out.
            ClearAllSendChips();
            for (int i = 0; i < _tableChips.Length; i++)
            {
                // Each pool stack flies to the winner's heap with the same callback, so the
                // winner's value, the info panel and the zeroed pool label are updated from each
                // stack's completion.
                _tableChips[i].flyToWith(isShowAni,
                    _playerChips[xChairId].playerChips.getChipsHeap(_CHIPS_HEAP_CLIP_.Length), isShow =>
                    {
                        _playerChips[xChairId].playerChips.refreshValue(xJettonValue);
                        _playerInfo[xChairId].updatePlayerGetPoolUI(xJettonValue, xWinValue, xCurPollValue);
                        SetTablePoolChip(0);
                    });
            }
        }

        internal void newPlayerJoin(ClientProto.RoomMember @member)
        {
            if (member == null)
            {
                return;
            }

            // member.chair is copied so the lookup does not rewrite the member object.
            int chairId = member.chair;
            if (!getItemIndexByChair(ref chairId))
            {
                return;
            }

            resetChairChips(chairId);
            // Zeroing before adding makes the stack show exactly the member's jetton rather than
            // adding to an older value.
            _playerChips[chairId].playerChips.chipsValueToZero();
            _playerChips[chairId].playerChips.addValue(PlayerChipsType.NONE, member.jetton);
            _playerInfo[chairId].updatePlayerInfoView(member);
        }

        internal void setRoomInfo(roomInfoRspBody body)
        {
            // Needs table setup first, because _playerInfo is created there.
            for (int i = 0; i < _playerInfo.Length; i++)
            {
                _playerInfo[i].UpdateRoomConfig(body);
            }
        }

        internal void ShowHisMemberSeat(hisMemberInfo member)
        {
            if (member == null)
            {
                return;
            }

            int chairTemp = member.iChairId;
            if (!getItemIndexByChair(ref chairTemp))
            {
                return;
            }

            // Player info is restored first. With no hand cards, or a betState of 1, the seat's
            // card goes back to its middle slot; otherwise the hand is restored.
            _playerInfo[chairTemp].updateHisMemberInfoView(member);

            if (member.handCards == null || member.handCards.Length == 0 || member.betState == 1)
            {
                _playerCardByChairId[chairTemp].resetPosAndQuaternion(getCardIndexByRoleId(chairTemp),
                    m_MidCardTF.position, false);
                return;
            }

            _playerCardByChairId[chairTemp].recoveryCard(member.handCards, member.handCards.Length);
        }

        internal void setHisMemberJeton(int chairId, int jeton, int totalBetValue)
        {
            if (!getItemIndexByChair(ref chairId))
            {
                return;
            }

            // Integer version of updatePlayerUI that also passes the total bet; it leaves the chip
            // stacks untouched.
            _playerInfo[chairId].updatePlayerUI(jeton, totalBetValue);
        }

        internal void setSelfPlayerJeton(int chairId, long xJettonValue)
        {
            if (!getItemIndexByChair(ref chairId))
            {
                return;
            }

            // Same sequence as newPlayerJoin: reset the look, zero, then add, so the stack shows
            // exactly xJettonValue.
            resetChairChips(chairId);
            _playerChips[chairId].playerChips.chipsValueToZero();
            _playerChips[chairId].playerChips.addValue(PlayerChipsType.NONE, xJettonValue);
            _playerInfo[chairId].updatePlayerUI(xJettonValue);
        }

        internal void ClearAllSendChips()
        {
            // resetAllChips also resets the look of the pool stacks, but only the seats' bet
            // values are set to zero here; pool values stay.
            resetAllChips();
            for (int i = 0; i < _playerChips.Length; i++)
            {
                _playerChips[i].sendChips.chipsValueToZero();
            }
        }
        
        void setDPosition(Vector3 pos)
        {
            if (m_DGo != null)
            {
                m_DGo.transform.position = pos;
            }
        }

        internal Mesh getCardMesh(int cardSn)
        {
            int index = 0;
            // Tens digit gives pointCount and units give the offset. A card outside the mesh range
            // is clamped, and card 66 gives 7+6+5+4+3+2 = 27.
            int pointCount = cardSn / 10;
            for (int i = 0; i < pointCount; i++)
            {
                index += (7 - i);
            }

            index += (cardSn % 10 - pointCount);
            // A card number is read as two digits, tens and units. Each tens step skips (7 - i)
            // meshes, so 23 gives 7 + 6 + (3 - 2) = 14 and card 11 gives 7 + (1 - 1) = 7.
            index = Mathf.Clamp(index, 0, m_CardMesh.Length - 1);

            return m_CardMesh[index];
        }
        
        internal void rebuildTable(int tableMaxCapacity)
        {
            if (tableMaxCapacity < 0 || tableMaxCapacity > 7)
            {
                return;
            }

            if (m_CardItems == null)
            {
                return;
            }

            // Unlike initTable, this runs on every call: it re-activates enabled seats and calls
            // setCardIndex. It leaves the pool stacks and _curFakeCardInMidMaxCount as they were.
            // It also makes the chair map the identity again, so rebuildTableIndex has to run
            // again for a rotated view.
            _tableMaxCapacity = tableMaxCapacity;
            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new PlayerChips[_tableMaxCapacity];
            int itemIndex = 0;
            int setNum = 0;
            for (int i = 0; i < m_CardItems.Length; i++)
            {
                setNum = RootForIxlaRio.mSetOpenSet[tableMaxCapacity, i];
                if (setNum == 1)
                {
                    _playerCardByChairId[itemIndex] = m_CardItems[i];
                    _playerCardByChairId[itemIndex].Init(itemIndex, this);
                    _playerCardByChairId[itemIndex].setCardIndex(itemIndex);
                    _playerCardByChairId[itemIndex].hide();

                    _chair2ItemMap[itemIndex] = itemIndex;
                    _playerInfo[itemIndex] = m_PlayerInfoItems[i];
                    _playerInfo[itemIndex].setActive();
                    _playerChips[itemIndex].playerChips = m_PlayerChipsItems[i];
                    _playerChips[itemIndex].playerChips.setActive();
                    _playerChips[itemIndex].sendChips = m_SendChipsItems[i];
                    _playerChips[itemIndex].sendChips.setActive();
                    _playerChips[itemIndex].Init(this);
                    itemIndex++;
                }
                else
                {
                    m_CardItems[i].setInactive();
                    m_PlayerInfoItems[i].setInactive();
                    m_PlayerChipsItems[i].setInactive();
                    m_SendChipsItems[i].setInactive();
                }
            }

            showRealCard(false);
        }

        internal void clearAllPlayerChipsValue()
        {
            // Clears the values of both stacks at every seat without resetting how they look.
            for (int i = 0; i < _tableMaxCapacity; i++)
            {
                _playerChips[i].playerChips.chipsValueToZero();
                _playerChips[i].sendChips.chipsValueToZero();
            }
        }

        internal void flyDPos(int chair, bool isTween)
        {
            if (!getItemIndexByChair(ref chair))
            {
                return;
            }

            if (m_DGo == null)
            {
                return;
            }

            // Kill(false) stops the running move without completing it, so its OnComplete callback
            // does not fire.
            if (_dFlyTw != null)
            {
                _dFlyTw.Kill(false);
            }

            var targetPos = _playerInfo[chair].getDPos();
            if (isTween)
            {
                // A 0.5 second move; on completion the marker is snapped to the exact target and
                // the tween reference is cleared.
                _dFlyTw = m_DGo.transform.DOMove(targetPos, 0.5f).OnComplete(() =>
                {
                    setDPosition(targetPos);
                    _dFlyTw = null;
                });
            }
            else
            {
                setDPosition(targetPos);
            }

            // Stores the item index, not the raw chair.
            _curDIndex = chair;
        }

        int getCardIndexByRoleId(int roleId)
        {
            // With the list [2, 0], role 0 returns 1, and role 3 is appended and returns 2. A role
            // keeps its slot until removeXCardIndex drops it.
            int index = _midCardIndexLst.IndexOf(roleId);
            if (index == -1)
            {
                index = _midCardIndexLst.Count;
                _midCardIndexLst.Add(roleId);
            }

            return index;
        }

        internal void playerPK(int chair)
        {
            if (!getItemIndexByChair(ref chair))
            {
                return;
            }

            _playerInfo[chair].onPK();
        }

        #region 所有玩家顶注

        internal void addPlayerSendChips(PlayerChipsType cardType, int chairId, long xJettonValue)
        {
            if (!getItemIndexByChair(ref chairId))
            {
                return;
            }

            // The stack's look is reset before the new value is added with the given chip type.
            resetChairChips(chairId);
            _playerChips[chairId].sendChips.addValue(cardType, xJettonValue);
        }

        #endregion

        #region 投到桌子公共池的筹码

        /// <summary>
        /// poolIndex selects one of the three pool stacks.
        /// </summary>
        internal void setTablePoolChips(int poolIndex, long xJettonValue)
        {
            // Invalid indexes are ignored; otherwise the stack's look is reset and it is set to
            // the new value.
            if (!isValidPoolIndex(poolIndex))
            {
                return;
            }

            _tableChips[poolIndex].resetChips();
            _tableChips[poolIndex].refreshValue(xJettonValue);
        }

        internal void sendAllChipsToPool(int poolIndex, long poolValue, bool isShowAni, Action onFinish)
        {
            if (!isValidPoolIndex(poolIndex))
            {
                return;
            }

            // Every stack's look is reset before the bet stacks fly to the chosen pool stack.
            resetAllChips();
            // Captured by every seat's callback, so the pool value and onFinish run at most once,
            // on the first callback that reports true. If none reports true, or the index is
            // invalid, onFinish is never called.
            bool isFinished = false;
            for (int i = 0; i < _playerChips.Length; i++)
            {
                _playerChips[i].sendChips.flyToWith(isShowAni,
                    _tableChips[poolIndex].getChipsHeap(_CHIPS_HEAP_CLIP_.Length), isShow =>
                    {
                        if (isShow && !isFinished)
                        {
                            _tableChips[poolIndex].refreshValue(poolValue);
                            isFinished = true;
                            if (onFinish != null)
                            {
                                onFinish();
                            }
                        }
                    });
            }
        }

        #endregion

        /// <summary>
        /// 切割筹码数量
        /// </summary>
        /// <param name="chipValue"></param>
        /// <param name="chipHeapArray"></param>
        /// <param name="_chipTypeMesh"></param>
        /// <returns></returns>
        internal int splitChipHeapValue(long chipValue, out long[] chipHeapArray, out Mesh[][] _chipTypeMesh)
        {
            if (chipValue <= 0)
            {
                chipHeapArray = new long[0];
                _chipTypeMesh = new Mesh[0][];
                return 0;
            }

            // Heap i holds the remainder modulo clip i, and an exact multiple takes the whole
            // clip. Example: 250000 gives 50000 then 200000, with heap 2 left at 0. 300000 gives
            // 100000 then 200000.
            chipHeapArray = new long[_CHIPS_HEAP_CLIP_.Length];
            _chipTypeMesh = null;

            int maxHeapCount = -1;
            long leftValueTemp = chipValue;
            for (int i = 0; i < _CHIPS_HEAP_CLIP_.Length; i++)
            {
                if (leftValueTemp > 0)
                {
                    chipHeapArray[i] = leftValueTemp % _CHIPS_HEAP_CLIP_[i];

                    // An exact multiple of the clip fills this heap with the full clip value.
                    if (chipHeapArray[i] <= 0)
                    {
                        chipHeapArray[i] = _CHIPS_HEAP_CLIP_[i];
                    }

                    maxHeapCount = i + 1;
                }
                else
                {
                    break;
                }

                leftValueTemp -= chipHeapArray[i];
            }

            // maxHeapCount stays -1 only when no heap was computed, so this path logs the value and
            // returns no heaps.
            if (maxHeapCount == -1)
            {
                Debug.LogError("error at calc heap array: " + chipValue);
                chipHeapArray = new long[0];
                _chipTypeMesh = new Mesh[0][];
                return 0;
            }

            // One mesh row per heap, as chipHeapArray has; a heap with no chips keeps a null row.
            _chipTypeMesh = new Mesh[chipHeapArray.Length][];
            int xChipIndex = 0;
            long chipsTempValue = 0;
            int returnChipCount = 0; // 切割后的筹码数量
            List<Mesh> tempChipMesh = new List<Mesh>();
            for (int i = 0; i < chipHeapArray.Length; i++)
            {
                xChipIndex = 0;
                chipsTempValue = chipHeapArray[i];
                // Counts the leading denominations below both the clip and the heap value, then
                // steps back one. For 50000 this counts up to 20000 (14), keeps 13 and starts the
                // greedy fill at 10000, so the heap becomes five 10000 chips.
                for (int j = 0; j < _CHIPS_FIXED_VALUE_.Length; j++)
                {
                    if (_CHIPS_HEAP_CLIP_[i] > _CHIPS_FIXED_VALUE_[j] && chipsTempValue > _CHIPS_FIXED_VALUE_[j])
                    {
                        xChipIndex++;
                    }
                    else
                    {
                        break;
                    }
                }

                // A heap worth 1 matches no denomination and keeps a null row. A heap of 200000
                // under the 100M clip starts at 50000 and becomes four chips, so 250000 returns 9
                // chips in total.
                if (xChipIndex == 0)
                {
                    continue;
                }

                if (xChipIndex > 0)
                {
                    xChipIndex--;
                }

                tempChipMesh.Clear();
                int meshIndex = xChipIndex - 1;
                // Greedy fill from the largest allowed denomination down: each denomination is
                // taken while it still fits, and the index moves down when it no longer does.
                while (meshIndex >= 0)
                {
                    if (chipsTempValue >= _CHIPS_FIXED_VALUE_[meshIndex])
                    {
                        chipsTempValue -= _CHIPS_FIXED_VALUE_[meshIndex];
                        tempChipMesh.Add(m_ChipsMesh[meshIndex]);
                        returnChipCount++;
                    }
                    else
                    {
                        meshIndex--;
                    }
                }

                _chipTypeMesh[i] = tempChipMesh.ToArray();
            }

            return returnChipCount;
        }

        internal void showTableLeftChips(bool needResetCardPos = true)
        {
            // Cards are put back in their middle slots only when asked. After that, bet stacks are
            // cleared and every seat's black mask is closed with false.
            if (needResetCardPos)
            {
                showRealCard(false);
            }

            ClearAllSendChips();
            for (int i = 0; i < _playerInfo.Length; i++)
            {
                _playerInfo[i].CloseBlackMask(false);
            }
        }

        #region private

        private PlayerChipsType betStateToChipsType(TPBetState xBetState)
        {
            // States not listed here keep the BIG_BLIND default.
            var type = PlayerChipsType.BIG_BLIND;

            switch (xBetState)
            {
                case TPBetState.enTPBetState_ALLIN:
                case TPBetState.enTPBetState_BET:
                case TPBetState.enTPBetState_RAISE:
                    // All-in, bet and raise all share the raise chip type.
                    type = PlayerChipsType.RIASE;
                    break;
                case TPBetState.enTPBetState_BIGBLIND:
                    type = PlayerChipsType.BIG_BLIND;
                    break;
                case TPBetState.enTPBetState_SMALLBLIND:
                    type = PlayerChipsType.MIN_BLIND;
                    break;
                case TPBetState.enTPBetState_CHECK: //请求看牌
                    type = PlayerChipsType.CHECK;
                    break;
                case TPBetState.enTPBetState_CALL:
                    type = PlayerChipsType.CALL;
                    break;
                case TPBetState.enTPBetState_FOLD:
                    type = PlayerChipsType.FOLD;
                    break;
                default:
                    break;
            }

            return type;
        }

        bool isValidPoolIndex(int poolIndex)
        {
            // Accepts only 0, 1 and 2.
            if (poolIndex < 0 || poolIndex >= 3)
            {
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Holds one seat's own chip stack and its bet stack; Init sets up both with this
        /// controller.
        /// </summary>
        private struct PlayerChips
        {
            internal Point3DChips playerChips;
            internal Point3DChips sendChips;

            internal void Init(Point3DController controller)
            {
                playerChips.Init(controller);
                sendChips.Init(controller);
            }
        }
    }
}
