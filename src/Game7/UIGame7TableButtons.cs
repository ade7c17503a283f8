/*
 * Runs the betting toolbar of the Game7 table. It wires chip, action and info buttons to
 * UIGame7Root requests with a click sound, tracks which chip slot is raised as the chosen bet
 * amount, and slides the toolbar panels in and out with DOTween. InitButtons has to run before the
 * buttons react: it hooks the UIGame7TableInputChips page and adds every listener. Init or
 * UpdateChips then label the chip slots from an amount array, grey out amounts below the root's
 * minimum blind and select a chip. CurJumpedChipsBtnIndex and PreJumpedChipsBtnIndex hold the
 * selection, and each tween started here is kept in BtnTweenerLst so StopTween can kill it before
 * the next show, hide or chip reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace Game7
{
    public class UIGame7TableButtons : MonoBehaviour
    {
        [SerializeField]
        UnityEngine.UI.Button[] mBetChipsButtonsK;
        [SerializeField]
        UnityEngine.UI.Button mUndoButtonH;
        [SerializeField]
        UnityEngine.UI.Button mUndoButtonV;
        [SerializeField]
        UnityEngine.UI.Button mClearButtonH;
        [SerializeField]
        UnityEngine.UI.Button mClearButtonV;
        [SerializeField]
        UnityEngine.UI.Button mSameButtonH;
        [SerializeField]
        UnityEngine.UI.Button mSameButtonV;
        [SerializeField]
        UnityEngine.UI.Button mBet2xButtonH;
        [SerializeField]
        UnityEngine.UI.Button mBet2xButtonV;
        [SerializeField]
        UnityEngine.UI.Button mConfirmButtonH;
        [SerializeField]
        UnityEngine.UI.Button mConfirmButtonV;
        [SerializeField]
        UnityEngine.UI.Button mHistoryButton;
        [SerializeField]
        UnityEngine.UI.Button mStatisticButton;
        [SerializeField]
        UnityEngine.UI.Button mPayoutButton;
        [SerializeField]
        UnityEngine.UI.Button mLimitButton;
        [SerializeField]
        UnityEngine.UI.Button mLeaveButton;
        [SerializeField]
        UIGame7TableInputChips mInputChips;

        [SerializeField]
        UnityEngine.Sprite mOnClickSprite;
        [SerializeField]
        UnityEngine.Sprite mNoClickSprite;
        [SerializeField]
        UnityEngine.RectTransform mMoveTfBgH;
        [SerializeField]
        UnityEngine.RectTransform mMoveTfBgV;
        [SerializeField]
        UnityEngine.RectTransform mMoveTfBtnBetH;
        [SerializeField]
        UnityEngine.RectTransform mMoveTfBtnBetV;
        [SerializeField]
        UnityEngine.RectTransform mMoveTfBtnChip;
        /// <summary>
        /// Chip amounts by slot index. Init and UpdateChips replace the whole array when given
        /// non-null input, and they label only the entries before the last one. With this default
        /// of seven entries, slots 0 to 5 show amounts and any slot from 6 on shows "?".
        /// </summary>
        long[] OneChips = new long[] {1000,5000,10000,50000,100000,500000,-1};
        /// <summary>
        /// Local Y of a raised (selected) chip slot. Unselected slots sit at Y 0.
        /// </summary>
        float BetJumpY = 15.0f;
        /// <summary>
        /// Length of a chip raise or lower tween, in seconds. It is short enough that the delayed
        /// index update in OnBetChipsButtonClick lands almost at once.
        /// </summary>
        float BetJumpTime = 0.01f;
        /// <summary>
        /// Slot currently raised. -1 means none, which is the state Init and UpdateChips set before
        /// selecting. PreJumpedChipsBtnIndex keeps the slot raised before it, so InputChipsClose
        /// can go back to it.
        /// </summary>
        int CurJumpedChipsBtnIndex = -1;
        int PreJumpedChipsBtnIndex = -1;
        /// <summary>
        /// Every tween from LetTfMove and LetBetChipMoveY is added here and removed by its
        /// completion callback, so StopTween can reach the ones still running.
        /// </summary>
        List<Tweener> BtnTweenerLst = new List<Tweener>();
        private bool IsHideButton = false;
        /// <summary>
        /// Each action and info handler in this class follows one pattern: forward the request to
        /// UIGame7Root, then play the shared click sound. The H and V button of each pair share one
        /// handler.
        /// </summary>
        private void HandlePayoutButtonClick()
        {
            UIGame7Root.Instance.HandlePayoutClick();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }

        private void OnDestroy()
        {
            // Listeners are removed first because RemoveClickListener reads the button fields that
            // the lines below set to null.
            RemoveClickListener();
            mBetChipsButtonsK = null;
            mUndoButtonH = null;
            mUndoButtonV = null;
            mClearButtonH = null;
            mClearButtonV = null;
            mSameButtonH = null;
            mSameButtonV = null;
            mBet2xButtonH = null;
            mBet2xButtonV = null;
            mConfirmButtonH = null;
            mConfirmButtonV = null;
            mHistoryButton = null;
            mStatisticButton = null;
            mPayoutButton = null;
            mLimitButton = null;
            mInputChips = null;
            mOnClickSprite = null;
            mNoClickSprite = null;
            mMoveTfBgH = null;
            mMoveTfBgV = null;
            mMoveTfBtnBetH = null;
            mMoveTfBtnBetV = null;
            mMoveTfBtnChip = null;
            BtnTweenerLst = null;
        }

        /// <summary>
        /// Brings the five toolbar transforms to local position zero and makes them active. With
        /// tweens it slides them there over UIGame7Config.TweenTime; without tweens it places them
        /// at once.
        /// </summary>
        public void ShowButtons(bool tweens = true)
        {

            IsHideButton = false;
            // Kills any hide slide still running, so it cannot keep moving the panels against this
            // show.
            StopTween();
            if (tweens)
            {
                // Starts from the hidden offsets and activates the objects, so the slide is
                // visible from its first frame.
                SetMoveRectransformPst(false);
                SetButtonHide(false);
                // DOTween keeps one OnComplete per tween, so this callback replaces the list
                // removal set in LetTfMove. This tween therefore stays in BtnTweenerLst until the
                // next StopTween. All five tweens share one duration, so the end of this one
                // stands for all of them and snaps every panel exactly to zero.
                LetTfMove(mMoveTfBgH, Vector2.zero).OnComplete(()=> 
                {
                    SetMoveRectransformPst(true);
                    SetButtonHide(false);
                });
                LetTfMove(mMoveTfBgV, Vector2.zero);
                LetTfMove(mMoveTfBtnBetH, Vector2.zero);
                LetTfMove(mMoveTfBtnBetV, Vector2.zero);
                LetTfMove(mMoveTfBtnChip, Vector2.zero);
            }
            else
            {
                SetMoveRectransformPst(true);
                SetButtonHide(false);
            }
        }

        private void Update()
        {

        }

        private void HanldleSameButtonClick()
        {
            UIGame7Root.Instance.SendSameBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }

        /// <summary>
        /// Selects the chip slot at index. isOn is true for player clicks, which animate the
        /// change; isOn is false for the call from Init or UpdateChips, which snaps positions
        /// directly.
        /// </summary>
        private void OnBetChipsButtonClick(bool isOn, UnityEngine.UI.Button button, long gold, int index)
        {
            if (isOn)
            {
                // Clicking the slot that is already raised changes nothing, except for the last
                // slot: there it reopens the input page so the custom amount can be entered again.
                if (CurJumpedChipsBtnIndex == index)
                {
                    // 点击的时候是与原来一样，如果点击的是大额度筹码
                    if (index == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                        
                    }
                }
                else
                {
                    // The clicked slot starts rising at once, and the old slot is lowered
                    // alongside it.
                    LetBetChipMoveY(button, BetJumpY);
                    // No slot was raised, so nothing needs lowering. Pre takes the -1 here.
                    if (CurJumpedChipsBtnIndex == -1)
                    {
                        PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                        CurJumpedChipsBtnIndex = index;
                    }
                    else
                    {
                        // Here the index only changes when the lowering tween completes. StopTween
                        // uses Kill(false), which does not fire OnComplete, so a tween stopped
                        // early leaves CurJumpedChipsBtnIndex on the old chip.
                        // This completion replaces LetBetChipMoveY's own, so it also lands the chip
                        // and takes the tween off the list.
                        UnityEngine.UI.Button lowered = mBetChipsButtonsK[CurJumpedChipsBtnIndex];
                        Tweener lowerTw = null;
                        lowerTw = LetBetChipMoveY(lowered, 0.0f).OnComplete(() =>
                        {
                            lowered.transform.localPosition = new Vector3(lowered.transform.localPosition.x, 0.0f);
                            BtnTweenerLst.Remove(lowerTw);
                            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
                            {
                                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";
                            }
                            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
                            PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                            CurJumpedChipsBtnIndex = index;
                        });
                    }
                    // The last slot sends no amount by itself. The root keeps the previous chip's
                    // amount until InputChipsCount receives a confirmed value.
                    if (index == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                    else if (index < OneChips.Length - 1)
                    {
                        // A "?" slot past the chips given to Init keeps the current amount.
                        UIGame7Root.Instance.SetOneChips(OneChips[index]);
                    }
                }
            }
            else
            {
                // Snap path from Init and UpdateChips. Both set CurJumpedChipsBtnIndex to -1
                // first, so this branch always runs for them.
                if (CurJumpedChipsBtnIndex != index)
                {
                    
                    // Clamping turns the reset -1 into 0, so slot 0 is snapped down. Slot 0 is the
                    // one slot the reset loops in Init and UpdateChips skip. Example with min 2:
                    // slot 0 goes to Y 0, slot 2 to Y 15, Pre becomes 0 and Cur becomes 2. With
                    // min 0, slot 0 is lowered and then raised again.
                    CurJumpedChipsBtnIndex = Mathf.Clamp(CurJumpedChipsBtnIndex,0,mBetChipsButtonsK.Length-1);
                    mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition = new Vector3(mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition.x, 0.0f);
                    button.GetComponent<RectTransform>().localPosition = new Vector3(button.GetComponent<RectTransform>().localPosition.x, BetJumpY);
                    PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                    CurJumpedChipsBtnIndex = index;
                    // Selecting the last slot here sends no amount, as on the click path.
                    if (index != mBetChipsButtonsK.Length - 1)
                    {
                        UIGame7Root.Instance.SetOneChips(OneChips[index]);
                    }
                }
            }
            // Plays on both paths, so Init and UpdateChips also play the chip sound.
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CHIPS));
        }

        /// <summary>
        /// Moves tf to posVec2 over UIGame7Config.TweenTime. The tween is kept in BtnTweenerLst
        /// while it runs and is returned so the caller can chain onto it.
        /// </summary>
        private Tweener LetTfMove(RectTransform tf, Vector2 posVec2)
        {
            Tweener tw = null;
            tw = tf.DOLocalMove(posVec2, UIGame7Config.TweenTime).OnComplete(() =>
            {
                BtnTweenerLst.Remove(tw);
            });
            BtnTweenerLst.Add(tw);
            return tw;
        }

        private void HandleStatisticButtonClick()
        {
            UIGame7Root.Instance.SendDataRequest("统计", true);
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }

        /// <summary>
        /// Start-of-betting state: confirm, clear, undo and 2x are disabled, and only the same-bet
        /// pair is usable.
        /// </summary>
        public void SetStartBetButtonShow()
        {
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(true);
        }

        /// <summary>
        /// Marks one of the four info buttons as the open tab by swapping sprites.
        /// </summary>
        public void ShowDataClickImg(string data)
        {
            // GetComponentsInChildren includes the button's own object, so [1] is the second Image
            // found in the button's hierarchy. All four are reset first, so at most one ends up
            // showing mOnClickSprite.
            mHistoryButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mPayoutButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mLimitButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mStatisticButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            // The keys match the strings the history and statistic handlers pass to
            // SendDataRequest. A key that matches no case leaves all four unselected.
            switch (data)
            {
                case "历史":
                    mHistoryButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "统计":
                    mStatisticButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "赔率":
                    mPayoutButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "限制":
                    mLimitButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
            }
        }

        private void RemoveClickListener()
        {
            mHistoryButton.onClick.RemoveListener(HanldeHistoryButtonClick);
            mStatisticButton.onClick.RemoveListener(HandleStatisticButtonClick);
            mPayoutButton.onClick.RemoveListener(HandlePayoutButtonClick);
            mLimitButton.onClick.RemoveListener(HandleLimitButtonClick);

            // The chip slots were given lambdas, which cannot be removed by reference, so every
            // listener is cleared instead. The same is done for the action pairs and the leave
            // button.
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                mBetChipsButtonsK[i].onClick.RemoveAllListeners();
            }
            mConfirmButtonH.onClick.RemoveAllListeners();
            mConfirmButtonV.onClick.RemoveAllListeners();
            mClearButtonH.onClick.RemoveAllListeners();
            mClearButtonV.onClick.RemoveAllListeners();
            mBet2xButtonH.onClick.RemoveAllListeners();
            mBet2xButtonV.onClick.RemoveAllListeners();
            mSameButtonH.onClick.RemoveAllListeners();
            mSameButtonV.onClick.RemoveAllListeners();
            mUndoButtonH.onClick.RemoveAllListeners();
            mUndoButtonV.onClick.RemoveAllListeners();
            mLeaveButton.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Tweens the local Y of a chip slot over BetJumpTime and keeps the tween in BtnTweenerLst
        /// while it runs.
        /// </summary>
        private Tweener LetBetChipMoveY(UnityEngine.UI.Button target, float moveY)
        {
            Tweener tw = null;
            tw = target.transform.DOLocalMoveY(moveY, BetJumpTime).OnComplete(() =>
            {
                // A caller that attaches its own OnComplete replaces this one. That caller must
                // then do this snap and the list removal itself, as the lowering tween in
                // OnBetChipsButtonClick does.
                target.transform.localPosition = new Vector3(target.transform.localPosition.x, moveY);
                BtnTweenerLst.Remove(tw);
            });
            BtnTweenerLst.Add(tw);
            return tw;
        }

        /// <summary>
        /// Sets up the input page, keeps it hidden, and adds the click listeners.
        /// Calling it twice adds every listener again.
        /// </summary>
        public void InitButtons()
        {
            // The page is set up and its callbacks are hooked before it is hidden. It stays
            // inactive until a chip slot opens it.
            mInputChips.Init();
            mInputChips.onInputOk = InputChipsCount;
            mInputChips.onInputClose = InputChipsClose;
            mInputChips.gameObject.SetActive(false);
            AddClickListener();
        }

        /// <summary>
        /// Runs when the input page is closed. If the custom slot is raised but never got an
        /// amount, the raise is undone and the slot raised before it is raised again.
        /// </summary>
        private void InputChipsClose(long chipsVaule)
        {
            //当前选的是最后一个筹码
            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
            {
                Text label = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponentInChildren<Text>();
                // "?" is the label Init, UpdateChips and the lowering tween put on the custom
                // slot. A slot showing a confirmed amount stays selected.
                if (label.text.CompareTo("?") == 0)
                {
                    //将最后一个筹码退回
                    LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex], 0.0f);
                    // The root's amount needs no reset here, because selecting the last slot never
                    // called SetOneChips, so the amount still belongs to this earlier slot.
                    LetBetChipMoveY(mBetChipsButtonsK[PreJumpedChipsBtnIndex], BetJumpY);
                    // PreJumpedChipsBtnIndex is left as it was.
                    CurJumpedChipsBtnIndex = PreJumpedChipsBtnIndex;

                }
                else
                {
                    //不管他
                }
            }
        }

        /// <summary>
        /// Runs when the page confirms an amount. The amount goes to the root as the current chip
        /// value, and the custom slot shows it.
        /// </summary>
        private void InputChipsCount(long chipsVaule)
        {
            
            UIGame7Root.Instance.SetOneChips(chipsVaule);
            // Same label rule as Init: 1000 and above are formatted by UIGame7Config.GetKg,
            // smaller values are printed as the plain number. For example 500 becomes "500".
            // AutoFixTextSize is given size 18 in both branches.
            if (chipsVaule >= 1000)
            {
                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(chipsVaule);
                UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
            }
            else
            {
                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = chipsVaule + "";
                UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
            }
        }

        private void AddClickListener()
        {
            mHistoryButton.onClick.AddListener(HanldeHistoryButtonClick);
            mStatisticButton.onClick.AddListener(HandleStatisticButtonClick);
            mPayoutButton.onClick.AddListener(HandlePayoutButtonClick);
            mLimitButton.onClick.AddListener(HandleLimitButtonClick);

            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // C# for loops share one loop variable across iterations, so each lambda needs its
                // own copy. Without it, every slot would report the final value of i.
                int index = i;
                // The amount argument is read when the click happens, so it sees the array Init
                // last set. A slot beyond the array gets -1 instead of an out-of-range read.
                mBetChipsButtonsK[index].onClick.AddListener(() => OnBetChipsButtonClick(true, mBetChipsButtonsK[index], index < OneChips.Length ? OneChips[index] : -1, index));
            }
            mConfirmButtonH.onClick.AddListener(HandleConfirmButtonClick);
            mConfirmButtonV.onClick.AddListener(HandleConfirmButtonClick);
            mClearButtonH.onClick.AddListener(HandleClearButtonClick);
            mClearButtonV.onClick.AddListener(HandleClearButtonClick);
            mSameButtonH.onClick.AddListener(HanldleSameButtonClick);
            mSameButtonV.onClick.AddListener(HanldleSameButtonClick);
            mUndoButtonH.onClick.AddListener(HandleUndoButtonClick);
            mUndoButtonV.onClick.AddListener(HandleUndoButtonClick);
            mBet2xButtonH.onClick.AddListener(Handle2XButtonClick);
            mBet2xButtonV.onClick.AddListener(Handle2XButtonClick);
            mLeaveButton.onClick.AddListener(HandleLeaveButtonClick);
        }

        private void HandleConfirmButtonClick()
        {
            UIGame7Root.Instance.SendConfirmBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }

        private void HandleLeaveButtonClick()
        {
            UIGame7Root.Instance.SendLeaveRequest();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }

        private void HandleClearButtonClick()
        {
            UIGame7Root.Instance.SendClearBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }

        private void Handle2XButtonClick()
        {
            UIGame7Root.Instance.Send2XBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }

        private void HanldeHistoryButtonClick()
        {
            UIGame7Root.Instance.SendDataRequest("历史", true);
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
            
        }

        /// <summary>
        /// true deactivates the five toolbar containers and false activates them; the chip slots
        /// and action buttons inside go with them.
        /// </summary>
        private void SetButtonHide(bool state)
        {
            mMoveTfBgH.gameObject.SetActive(!state);
            mMoveTfBgV.gameObject.SetActive(!state);
            mMoveTfBtnBetH.gameObject.SetActive(!state);
            mMoveTfBtnBetV.gameObject.SetActive(!state);
            mMoveTfBtnChip.gameObject.SetActive(!state);
        }

        /// <summary>
        /// Resets the chip slots for a new amount array. It has the same steps as Init, and here
        /// the amounts under 1000 also get the white colour and enabled flag back.
        /// </summary>
        public void UpdateChips(long[] chips)
        {
            if (chips != null)
            {
                OneChips = chips;
            }
            // Running tweens are killed before positions are set, so none of them can move a slot
            // afterwards. Cur is set to -1 so the closing selection takes its snap path.
            StopTween();
            CurJumpedChipsBtnIndex = -1;
            // Starts at 1 because slot 0 is snapped by the clamped index in the final
            // OnBetChipsButtonClick call.
            for (int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition = new Vector3(mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition.x, 0.0f);
            }

            mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";
            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
            // All action buttons and the same-bet pair are disabled until a
            // SetStart/Mid/EndBetButtonShow call.
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);

            // min counts the slots greyed below the blind and is then used as the slot to select.
            // With ascending amounts like the default, this is the first chip at or above the
            // blind. For example, a blind of 8000 greys 1000 and 5000, so min is 2 and 10000 is
            // selected.
            int min = 0;
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // Slots from OneChips.Length - 1 on show "?" and stay enabled, so the custom slot
                // is never greyed.
                if (i < OneChips.Length - 1)
                {
                    if (OneChips[i] >= 1000)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(OneChips[i]);
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                    }
                    else
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = OneChips[i] + "";
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                    }
                    // Greyed to 116/255 and with the Button component disabled, so the slot
                    // ignores clicks until a later reset with a lower blind.
                    if (OneChips[i] < UIGame7Root.Instance.CurMinBlindForChips) {
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(116.0f/255.0f,116.0f/255.0f,116.0f/255.0f);
                        mBetChipsButtonsK[i].enabled = false;
                        min++;
                    }
                }
                else
                {
                    mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = "?";
                    mBetChipsButtonsK[i].enabled = true;
                    UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                }
            }
            OnBetChipsButtonClick(false, mBetChipsButtonsK[min], OneChips[min], min);
        }

        /// <summary>
        /// Mid-betting state: confirm, clear, undo and 2x are usable and the same-bet pair is
        /// disabled.
        /// </summary>
        public void SetMidBetButtonShow()
        {
            SetButtonShowWithoutSameButton(true);
            SetSameGameButtonShow(false);
        }

        /// <summary>
        /// Reverse of ShowButtons. The input page is closed, and the five transforms slide from
        /// zero to their offsets and are then deactivated.
        /// </summary>
        public void HideButtons(bool tween = true)
        {
            mInputChips.gameObject.SetActive(false);
            IsHideButton = true;
            StopTween();
            if (tween)
            {
                // Starts from zero with the objects active, so the slide out is visible.
                SetMoveRectransformPst(true);
                SetButtonHide(false);
                // This callback replaces LetTfMove's removal, as in ShowButtons. When this tween
                // ends, every panel is snapped to the offsets set by SetMoveRectransformPst(false)
                // and then deactivated.
                LetTfMove(mMoveTfBgH, new Vector2(0, UIGame7Config.MoveBgYH)).OnComplete(() =>
                {
                    SetMoveRectransformPst(false);
                    SetButtonHide(true);
                });
                LetTfMove(mMoveTfBgV, new Vector2(0, UIGame7Config.MoveBGYV));
                LetTfMove(mMoveTfBtnBetV, new Vector2(UIGame7Config.MoveBtnBetXV, 0));
                LetTfMove(mMoveTfBtnBetH, new Vector2(0, UIGame7Config.MoveBgYH));
                LetTfMove(mMoveTfBtnChip, new Vector2(0, UIGame7Config.MoveBtnChips));
            }
            else
            {
                SetMoveRectransformPst(false);
                SetButtonHide(true);
            }
        }

        /// <summary>
        /// Sets the chip amounts and resets the selection the same way as UpdateChips.
        /// </summary>
        public void Init(long[] chips)
        {
            if (chips != null)
            {
                OneChips = chips;
            }
            StopTween();
            CurJumpedChipsBtnIndex = -1;
            for (int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition = new Vector3(mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition.x, 0.0f);
            }

            mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";
            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);

            int min = 0;
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                if (i < OneChips.Length - 1)
                {
                    if (OneChips[i] >= 1000)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(OneChips[i]);
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[i].enabled = true;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                    }
                    else
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = OneChips[i] + "";
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                    }
                    if (OneChips[i] < UIGame7Root.Instance.CurMinBlindForChips)
                    {
                        mBetChipsButtonsK[i].GetComponentInChildren<Image>().color = new Color(116.0f / 255.0f, 116.0f / 255.0f, 116.0f / 255.0f);
                        mBetChipsButtonsK[i].enabled = false;
                        min++;
                    }
                }
                else
                {
                    mBetChipsButtonsK[i].GetComponentInChildren<Text>().text = "?";
                    mBetChipsButtonsK[i].enabled = true;
                    UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[i].GetComponentInChildren<Text>(), 18);
                }
            }
            OnBetChipsButtonClick(false, mBetChipsButtonsK[min], OneChips[min], min);
        }

        /// <summary>
        /// End-of-betting state: every action button and the same-bet pair are disabled.
        /// </summary>
        public void SetEndBetButtonShow()
        {
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
        }

        /// <summary>
        /// false places the five transforms at their hidden offsets from UIGame7Config; true places
        /// them at zero.
        /// </summary>
        private void SetMoveRectransformPst(bool state)
        {
            if (!state)
            {
                mMoveTfBgH.localPosition = new Vector2(0, UIGame7Config.MoveBgYH);
                mMoveTfBgV.localPosition = new Vector2(0, UIGame7Config.MoveBGYV);
                mMoveTfBtnBetH.localPosition = new Vector2(0, UIGame7Config.MoveBtnBetYH);
                mMoveTfBtnBetV.localPosition = new Vector2(UIGame7Config.MoveBtnBetXV, 0);
                mMoveTfBtnChip.localPosition = new Vector2(0, UIGame7Config.MoveBtnChips);
            }
            else
            {
                mMoveTfBgH.localPosition = Vector2.zero;
                mMoveTfBgV.localPosition = Vector2.zero;
                mMoveTfBtnBetH.localPosition = Vector2.zero;
                mMoveTfBtnBetV.localPosition = Vector2.zero;
                mMoveTfBtnChip.localPosition = Vector2.zero;
            }
        }

        /// <summary>
        /// Turns on or off the Button components of confirm, clear, undo and 2x in both H and V.
        /// Child 1 of each button is shown exactly when the button is disabled.
        /// </summary>
        private void SetButtonShowWithoutSameButton(bool state)
        {
            if (!state)
            {
                mConfirmButtonH.enabled = false;
                mConfirmButtonV.enabled = false;
                mClearButtonH.enabled = false;
                mClearButtonV.enabled = false;
                mUndoButtonH.enabled = false;
                mUndoButtonV.enabled = false;
                mBet2xButtonH.enabled = false;
                mBet2xButtonV.enabled = false;
                SetAllButtonsAlpha(true);
            }
            else
            {
                mConfirmButtonH.enabled = true;
                mConfirmButtonV.enabled = true;
                mClearButtonH.enabled = true;
                mClearButtonV.enabled = true;
                mUndoButtonH.enabled = true;
                mUndoButtonV.enabled = true;
                mBet2xButtonH.enabled = true;
                mBet2xButtonV.enabled = true;
                SetAllButtonsAlpha(false);
            }
        }

        /// <summary>
        /// Kill(false) does not run completion callbacks, so killed transforms stay wherever they
        /// were stopped. Every caller snaps positions afterwards.
        /// </summary>
        private void StopTween()
        {
            foreach (var itm in BtnTweenerLst)
            {
                itm.Kill(false);
            }
            // Clearing after the loop is what empties the list. Killing with completion would run
            // the Remove callbacks during the foreach and change the list while it is being
            // enumerated.
            BtnTweenerLst.Clear();
        }

        /// <summary>
        /// Shows (true) or hides child 1 of each action button in both pairs.
        /// </summary>
        private void SetAllButtonsAlpha(bool state)
        {
            mUndoButtonH.transform.GetChild(1).gameObject.SetActive(state);
            mUndoButtonV.transform.GetChild(1).gameObject.SetActive(state);
            mClearButtonH.transform.GetChild(1).gameObject.SetActive(state);
            mClearButtonV.transform.GetChild(1).gameObject.SetActive(state);
            mBet2xButtonH.transform.GetChild(1).gameObject.SetActive(state);
            mBet2xButtonV.transform.GetChild(1).gameObject.SetActive(state);
            mConfirmButtonH.transform.GetChild(1).gameObject.SetActive(state);
            mConfirmButtonV.transform.GetChild(1).gameObject.SetActive(state);
        }

        private void HandleLimitButtonClick()
        {
            UIGame7Root.Instance.HandleLimitClick();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }

        /// <summary>
        /// Enables or disables the same-bet pair. Child 1 of each is shown while the pair is
        /// disabled, the same rule as SetAllButtonsAlpha.
        /// </summary>
        private void SetSameGameButtonShow(bool state)
        {
            mSameButtonH.enabled = state;
            mSameButtonV.enabled = state;
            mSameButtonH.transform.GetChild(1).gameObject.SetActive(!state);
            mSameButtonV.transform.GetChild(1).gameObject.SetActive(!state);
        }

        private void HandleUndoButtonClick()
        {
            UIGame7Root.Instance.SendUndoBet();
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
        }
    }
}
