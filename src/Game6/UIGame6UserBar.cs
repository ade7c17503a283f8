/*
 * Drives a player's control bar in a card game: bet, fold, save and full-house buttons plus coin
 * and chip exchange buttons. Start binds the buttons whose action never changes, while the bet,
 * fold and card buttons are rebound each time ShowBetFoldButton or ChangeBetButtonEvent runs.
 * ShowCoinButton slides the coin buttons along local X with DOTween tweens, cached by GameObject
 * name in mButtonFlyDic so a newer move on a button kills the older one.
 * ShowBetFoldButtonAfterSendCard stamps a time that Update polls to turn bet and fold back on a
 * second later. Click handlers play a sound and forward to the UIGame6Root singleton.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6UserBar : MonoBehaviour
    {
        /// <summary>
        /// Each of these buttons is given the same listener as the bet button through
        /// ChangeCardAsBetBtnClick, so clicking one bets or saves depending on the current mode.
        /// </summary>
        [SerializeField]
        private Button[] mCardAsBetButton;
        [SerializeField]
        private Button mCrditAsCoinButton;
        /// <summary>
        /// Bound once in Start to HandleBetEvent, so it keeps betting even while the bar is in save
        /// mode.
        /// </summary>
        [SerializeField]
        private Button mLogoAsBetButton;

        [SerializeField]
        private Button mFullHouseBtn;

        [SerializeField]
        private Button mBetButton;

        [SerializeField]
        private Button mFoldButton;

        [SerializeField]
        private Button mConvertButton;

        [SerializeField]
        private Button mCoinInButton;

        [SerializeField]
        private Button mCoinOutButton;

        [SerializeField]
        private Button mCashRefreshButton;

        [SerializeField]
        private Animator mBetAni;
        [SerializeField]
        private Animator mFoldAni;

        [SerializeField]
        private GameObject mCoinBtnRoot;
        [SerializeField]
        private GameObject mBetFoldRoot;
        [SerializeField]
        private GameObject mFullCahRoot;

        /// <summary>
        /// Swapped onto the full-house button's Image by ShowFulButton together with
        /// mGrayBtnSprite.
        /// </summary>
        [SerializeField]
        private Sprite mFULBtnSprite;
        [SerializeField]
        private Sprite mGrayBtnSprite;

        [SerializeField]
        private Text mCashText;
        /// <summary>
        /// 缓存DoGoMove的Tween
        /// </summary>
        private Dictionary<string, Tween> mButtonFlyDic;

        /// <summary>
        /// ShowCoinButton moves the buttons on the hidden side to the negative of this, so -600 on
        /// local X.
        /// </summary>
        private int mOffsetCount = 600;

        Color fulTextColor = new Color(0, 0, 0, 1);

        /// <summary>
        /// These two flags hold the last bet and fold states passed to ShowBetFoldButton and are
        /// read again by ShowBFButton, ENAfterClick and the Update check.
        /// </summary>
        private bool IsShowBet = true;
        private bool IsShowFold = true;

        /// <summary>
        /// -1 means no pending reveal; any other value is the realtimeSinceStartup stamp to count
        /// from.
        /// </summary>
        private float WillShowBetTime = -1;

        private bool IsShowSave = false;
        /// <summary>
        /// Kept so AfterClick and StopAllTween can stop a running ENAfterClick before it restores
        /// the buttons.
        /// </summary>
        Coroutine ShowBetBtnCor = null;

        private delegate void OnCompleteDo();

        private event OnCompleteDo onCompletDo;

        // Use this for initialization
        void Start()
        {
            // Start runs once per component, so these fixed listeners are attached only once.
            AddButtonListener();
        }

        /// <summary>
        /// 初始化过度数据
        /// </summary>
        public void Init(UIGame6Root.UserRole role, bool setCashVisibility = true)
        {
            //停止过渡
            StopAllTween();

            // The label is reset because ShowSaveButton may have left the save text on this
            // button.
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_BUTTON_BET);

            //在旁观的界面 不显示  这些按钮
            mBetButton.gameObject.SetActive(role != UIGame6Root.UserRole.Watcher);
            mFoldButton.gameObject.SetActive(role != UIGame6Root.UserRole.Watcher);
            mCoinBtnRoot.SetActive(role!= UIGame6Root.UserRole.Watcher);
            mFullCahRoot.SetActive(role != UIGame6Root.UserRole.Watcher);
            // When setCashVisibility is false the cash text keeps its current visibility whatever the role.
            if (setCashVisibility)
            {
                // When setCashVisibility is true, the cash text follows the same watcher rule as
                // the other controls.
                mCashText.gameObject.SetActive(role != UIGame6Root.UserRole.Watcher);  //等于的时候  隐藏
            }
        }

        public void SetGameStart()
        {

        }

        public void ShowFulButton(bool inShow)
        {
            if (!inShow)
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            }
            else
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
                // Removing before adding keeps a single listener when this is called with true
                // several times in a row.
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
                mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
            }

            // This can show the coin-out button again after ShowCoinButton type 3 has hidden it.
            mCoinOutButton.gameObject.SetActive(inShow);
        }

        private void HandleFullHouseOpenEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));
            UIGame6Root.Get().ClickOpenFullHouse();
        }

        /// <summary>
        /// 点击转换按钮
        /// </summary>
        private void HandleConvertEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CHIPS_REDEEM));
            UIGame6Root.Get().ClickOpenExChangeEvent(UIGame6Root.ChangeType.ToChip);
        }

        /// <summary>
        /// 点击提币按钮
        /// </summary>
        private void HandleCoinOutEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));
            UIGame6Root.Get().ClickOpenExChangeEvent(UIGame6Root.ChangeType.AddCoin);
        }

        /// <summary>
        /// The order matters: ShowBetFoldButton binds the bet handler, and ChangeBetButtonEvent
        /// then replaces it with the save handler; reversed, the bar would end up betting. Fold is
        /// dimmed to half alpha and gets no listener.
        /// </summary>
        public void ShowSaveButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_BUTTON_SAVE);
            ShowBetFoldButton(false, false, true, false);
            ChangeBetButtonEvent(false);

        }

        /// <summary>
        /// Fold keeps whatever IsShowFold was last set to. ChangeBetButtonEvent clears the
        /// listeners before adding, so the bet handler is not attached twice.
        /// </summary>
        public void ShowBFButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_BUTTON_BET);
            ShowBetFoldButton(false, true, true, IsShowFold);
            ChangeBetButtonEvent(true);
        }

        public void HideBFButton()
        {
            // This also sets IsShowBet to false, so a reveal still pending in Update will not
            // fire.
            ShowBetFoldButton(false, false, false, false);
        }

        /// <summary>
        /// 发牌后再出发下注和弃牌按钮显示
        /// </summary>
        public void ShowBetFoldButtonAfterSendCard()
        {
            // Update needs IsShowBet true for the reveal. Real time is used, so the one-second
            // wait ignores Time.timeScale.
            IsShowBet = true;
            WillShowBetTime = Time.realtimeSinceStartup;
        }

        public void ShowCoinButton(bool inMove, bool inTween, int inType)
        {
            // Activation is set before moving because the tweened path skips inactive objects and
            // leaves them where they are.
            mConvertButton.gameObject.SetActive(!(inType == 0));
            mCoinInButton.gameObject.SetActive(!(inType == 0));
            mCoinOutButton.gameObject.SetActive(!(inType == 0));

            //根据条件设置数量
            if (inType == 1)
            {
                // Type 1 puts convert at x = 0 and coin in and coin out at -600; types 2 and 3
                // swap the two sides, and type 3 also hides coin out.
                DoButtonLocalMovexX(0, inTween, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(-mOffsetCount, inTween, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);

            }
            else if (inType == 2)
            {
                DoButtonLocalMovexX(-mOffsetCount, inTween, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, inTween, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (inType == 3)
            {
                DoButtonLocalMovexX(-mOffsetCount, inTween, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, inTween, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
                mCoinOutButton.gameObject.SetActive(false);
            }
            else
            {
                // Any other type, 0 included, snaps all three buttons to x = 0 with no tween.
                DoButtonLocalMovexX(0, false, 0, mConvertButton.gameObject, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }

        }

        /// <summary>
        /// Tweens are keyed by GameObject name, so two targets that share a name also share one
        /// entry and one can kill the other's move.
        /// </summary>
        private void DoButtonLocalMovexX(float targetOffset, bool doAnim, float delay, params GameObject[] targetGo)
        {
            mButtonFlyDic = mButtonFlyDic != null ? mButtonFlyDic : new Dictionary<string, Tween>();

            Tween tempTween = null;

            if (doAnim)
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // The copy gives each OnComplete closure its own index; the loop variable i is
                    // shared across iterations and would hold the final value by the time the
                    // tweens finish.
                    var tempIndex = i;
                    if (targetGo[tempIndex].activeSelf)
                    {
                        if (mButtonFlyDic.ContainsKey(targetGo[tempIndex].name))
                        {
                            // The older tween is killed first so two tweens do not drive the same
                            // X at once.
                            mButtonFlyDic[targetGo[tempIndex].name].Kill();
                            mButtonFlyDic[targetGo[tempIndex].name] = null;
                        }
                        tempTween = targetGo[tempIndex].transform.DOLocalMoveX(targetOffset, UIGame6Config.TWEEN_BUTTON_FLY_TIME).SetDelay(delay).OnComplete(() =>
                        {
                            // On finish the entry is dropped and X is forced to the exact target;
                            // Y is kept and Z becomes 0 through the two-argument Vector3.
                            mButtonFlyDic.Remove(targetGo[tempIndex].name);
                            tempTween = null;
                            targetGo[tempIndex].transform.localPosition = new Vector3(targetOffset, targetGo[tempIndex].transform.localPosition.y);
                        });
                        // A time scale of 6 plays the move six times faster; for example, a fly
                        // time of 0.6 s would finish in 0.1 s.
                        tempTween.timeScale = 6.0f;
                        if (mButtonFlyDic.ContainsKey(targetGo[tempIndex].name))
                        {
                            mButtonFlyDic[targetGo[tempIndex].name] = tempTween;
                        }
                        else
                        {
                            mButtonFlyDic.Add(targetGo[tempIndex].name, tempTween);
                        }
                    }
                }
            }
            else
            {
                //没有动画直接设置
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // A move still running would land later on its older target, so it is killed.
                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        mButtonFlyDic[targetGo[i].name].Kill();
                        mButtonFlyDic.Remove(targetGo[i].name);
                    }
                    // Z is set to 0 here as well.
                    targetGo[i].transform.localPosition = new Vector3(targetOffset, targetGo[i].transform.localPosition.y);
                }

            }

        }


        /// <summary>
        /// 改变卡组和按钮的监听
        /// </summary>
        /// <param name="action"></param>
        private void ChangeCardAsBetBtnClick(UnityAction action)
        {
            // Clearing every listener first leaves each card button with at most the one action; a
            // null action leaves them with none.
            for (int i = 0; i < mCardAsBetButton.Length; i++)
            {
                mCardAsBetButton[i].onClick.RemoveAllListeners();
            }

            if (action != null)
            {
                for (int i = 0; i < mCardAsBetButton.Length; i++)
                {
                    mCardAsBetButton[i].onClick.AddListener(action);
                }
            }
        }

        /// <summary>
        /// Starting again restarts the one-second dim, so rapid clicks extend it rather than
        /// stacking coroutines.
        /// </summary>
        private void AfterClick()
        {
            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }

            ShowBetBtnCor = StartCoroutine(ENAfterClick());
        }

        IEnumerator ENAfterClick()
        {
            // With inTween true, both buttons drop to half alpha and lose their listeners for one
            // second, then get them back under the flags as they stand after the wait.
            ShowBetFoldButton(true, false, IsShowBet, IsShowFold);
            yield return new WaitForSeconds(1);
            ShowBetFoldButton(false, false, IsShowBet, IsShowFold);
        }


        /// <summary>
        /// 缓存大厅的全部取消动画
        /// </summary>
        private void StopAllTween(bool complete = true)
        {
            // Kill(true) finishes each tween, which runs its OnComplete and removes that tween's
            // key. The values are copied to a list first so the dictionary is not changed while it
            // is being enumerated, and Clear then empties whatever is left.
            if (mButtonFlyDic != null && mButtonFlyDic.Count > 0)
            {
                var tweens = mButtonFlyDic.Values.ToList();
                for (int i = 0; i < tweens.Count; i++)
                {
                    tweens[i].Kill(complete);
                }
                mButtonFlyDic.Clear();
            }

            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
        }

        /// <summary>
        /// 添加按钮监听
        /// </summary>
        void AddButtonListener()
        {
            mConvertButton.onClick.AddListener(HandleConvertEvent);
            // Coin in uses the same handler as convert and opens the ToChip exchange.
            mCoinInButton.onClick.AddListener(HandleConvertEvent);

            mCrditAsCoinButton.onClick.AddListener(HandleConvertEvent);
            mCoinOutButton.onClick.AddListener(HandleCoinOutEvent);

            mLogoAsBetButton.onClick.AddListener(HandleBetEvent);

            // The method group captures the UIGame6Root instance that Get returns when Start runs.
            mCashRefreshButton.onClick.AddListener(UIGame6Root.Get().ClickCashReFerash);

        }

        /// <summary>
        /// 移除Button监听
        /// </summary>
        void RemoveButtonListener()
        {
            // Each button is unbound and its reference dropped when the component is destroyed.
            mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            mFullHouseBtn = null;

            mBetButton.onClick.RemoveAllListeners();
            mBetButton = null;

            mFoldButton.onClick.RemoveListener(HandleFlodEvent);
            mFoldButton = null;

            mConvertButton.onClick.RemoveListener(HandleConvertEvent);
            mConvertButton = null;

            mCoinInButton.onClick.RemoveListener(HandleConvertEvent);
            mCoinInButton = null;

            mCrditAsCoinButton.onClick.RemoveAllListeners();
            mCrditAsCoinButton = null;
            mCoinOutButton.onClick.RemoveListener(HandleCoinOutEvent);
            mCoinOutButton = null;

            ChangeCardAsBetBtnClick(null);
            mCardAsBetButton = null;

            mLogoAsBetButton = null;

            mCashRefreshButton.onClick.RemoveAllListeners();
            mCashRefreshButton = null;
        }

        /// <summary>
        /// Only the references are cleared; the objects themselves are left alone here.
        /// </summary>
        private void DestoryGameObject()
        {
            mCoinBtnRoot = null;
            mBetFoldRoot = null;
            mFullCahRoot = null;
        }
        /// <summary>
        /// 点击取消按钮
        /// </summary>
        private void HandleFlodEvent()
        {
            // Fold sends 1 and bet sends 5; the sound plays only when SendWithChips returns true,
            // and otherwise the no-chips text is shown.
            if (UIGame6Root.Get().SendWithChips(1))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_GAME_FOLD));
            }
            else
            {
                UIGame6Root.Get().ShowInsuffiientText(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_INFO_NOCHIPS));
            }

        }

        /// <summary>
        /// 点击下注按钮
        /// </summary>
        private void HandleBetEvent()
        {
            if (UIGame6Root.Get().SendWithChips(5))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_GAME_BET));
            }
            else
            {
                UIGame6Root.Get().ShowInsuffiientText(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_INFO_NOCHIPS));
            }

        }

        /// <summary>
        /// 点击保存按钮
        /// </summary>
        private void HandleSaveEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLICK));
            UIGame6Root.Get().ClickSaveEvent();
        }

        void ChangeBetButtonEvent(bool isBet)
        {

            // All listeners are cleared first, so the bet button ends up with only the one handler
            // for the chosen mode, and the card buttons follow it.
            mBetButton.onClick.RemoveAllListeners();
            if (isBet)
            {
                mBetButton.onClick.AddListener(HandleBetEvent);
                ChangeCardAsBetBtnClick(HandleBetEvent);
            }
            else
            {
                mBetButton.onClick.AddListener(HandleSaveEvent);
                ChangeCardAsBetBtnClick(HandleSaveEvent);
            }


        }
        /// <summary>
        /// Every listener is removed first. The non-tween branch always binds HandleBetEvent and
        /// never the save handler, so a caller that wants save mode must call
        /// ChangeBetButtonEvent(false) afterwards, as ShowSaveButton does.
        /// </summary>
        public void ShowBetFoldButton(bool inTween, bool inMove, bool inBet = true, bool inFlod = true)
        {

            mBetButton.onClick.RemoveAllListeners();
            mFoldButton.onClick.RemoveAllListeners();
            ChangeCardAsBetBtnClick(null);

            IsShowBet = inBet;
            IsShowFold = inFlod;

            if (inTween)
            {
                //不要覆盖原来的为1颜色的 image
                var fc1 = mBetButton.GetComponent<Image>().color;
                // Only alpha is changed and the existing RGB is kept, so colours set elsewhere
                // survive the dimming.
                var fc2 = mBetButton.GetComponentInChildren<Text>().color;
                mBetButton.GetComponent<Image>().color = new Color(fc1.r, fc1.g, fc1.b, 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(fc2.r, fc2.g, fc2.b, 0.5f);


                var fc3 = mFoldButton.GetComponent<Image>().color;
                var fc4 = mFoldButton.GetComponentInChildren<Text>().color;
                mFoldButton.GetComponent<Image>().color = new Color(fc3.r, fc3.g, fc3.b, 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(fc4.r, fc4.g, fc4.b, 0.5f);

            }
            else
            {
                //投注
                if (IsShowBet)
                {
                    mBetButton.onClick.AddListener(HandleBetEvent);
                    ChangeCardAsBetBtnClick(HandleBetEvent);
                }

                //弃牌
                if (IsShowFold)
                {
                    mFoldButton.onClick.AddListener(HandleFlodEvent);
                }

                var fc1 = mBetButton.GetComponent<Image>().color;
                var fc2 = mBetButton.GetComponentInChildren<Text>().color;
                // Alpha is 1 when the button is enabled and 0.5 when it is not, for both the Image
                // and its label.
                mBetButton.GetComponent<Image>().color = new Color(fc1.r, fc1.g, fc1.b, inBet == true ? 1f : 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(fc2.r, fc2.g, fc2.b, inBet == true ? 1f : 0.5f);


                var fc3 = mFoldButton.GetComponent<Image>().color;
                var fc4 = mFoldButton.GetComponentInChildren<Text>().color;
                mFoldButton.GetComponent<Image>().color = new Color(fc3.r, fc3.g, fc3.b, inFlod == true ? 1f : 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(fc4.r, fc4.g, fc4.b, inFlod == true ? 1f : 0.5f);
            }

        }

        /// <summary>
        /// Only the animator references are cleared.
        /// </summary>
        void DestoryAnimator()
        {
            mBetAni = null;
            mFoldAni = null;
        }

        /// <summary>
        /// Listeners are removed before the root references are dropped.
        /// </summary>
        void OnDestroy()
        {
            RemoveButtonListener();
            DestoryGameObject();
        }


        // Update is called once per frame
        void Update()
        {
            //这里是为了发完牌后，横向球出现时，就显示下注按钮，但一直隐藏
            if (WillShowBetTime != -1 && IsShowBet)
            {
                // For example, a stamp of 10.0 s fires on the first frame at or after 11.0 s, as
                // long as IsShowBet is still true then.
                if (Time.realtimeSinceStartup >= WillShowBetTime + 1.0f)
                {
                    // Resetting to -1 makes the reveal fire once per stamp.
                    WillShowBetTime = -1;
                    // Both buttons are enabled at full alpha here, even if fold had been turned
                    // off before.
                    ShowBetFoldButton(false, true, true, true);
                }
            }
        }
    }
}
