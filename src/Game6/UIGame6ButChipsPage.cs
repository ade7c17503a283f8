/*
 * Drives a dialog that moves an amount between a balance and coins in either direction, in steps
 * of one or ten exchange units. OpenBuyChipPage must run first: it stores the ratio, the unit and
 * the balance, and fills the texts that the step handlers later update. Each plus or minus button
 * goes through HandleAddChipsEvent. It adjusts the selected amount and the remaining balance
 * together, and falls back to the largest whole number of units when a full step does not fit.
 * Confirm sends the amount divided by the unit through UIGame6Root and closes the page; Start and
 * OnDestroy attach and detach the button listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace Game6
{
    public class UIGame6ButChipsPage : UIGame6DialogBase
    {
        #region 组件
        [SerializeField]
        private Button mCloseButton;//關閉按鈕 
        [SerializeField]
        private Button mMaskButton;//遮罩按鈕
        [SerializeField]
        private Button mConfirmButton;//兌換按鈕

        [SerializeField]
        private Button mAddOneButton;    //加一按鈕     
        [SerializeField]
        private Button mAddTenButton;    //加十按鈕
        [SerializeField]
        private Button mReduceOneButton; //減一 
        [SerializeField]
        private Button mReduceTenButton; //減十 

        [SerializeField]
        private Text mCashText;    //現金文本
        [SerializeField]
        private Text mBuyCountText;    //購買數文本
        [SerializeField]
        private Text mRatioText;    //兌換比例文本
        [SerializeField]
        private Text mTitleText;    //標題文本
        #endregion

        //換入換出類型
        private enum ENCurType
        {
            /// <summary>
            /// Default is handled like CoinIn everywhere below: it gets the same title and
            /// arithmetic, and confirm sends a coin-in request.
            /// </summary>
            Default,
            CoinIn,
            CoinOut
        }

        /// <summary>
        /// Set only by OpenBuyChipPage: CoinType 1 gives CoinIn, 2 gives CoinOut, and any other
        /// value gives Default.
        /// </summary>
        private ENCurType enCurType;

        /// <summary>
        /// Label that SetCashText puts before the balance: the coin label in CoinOut, the cash
        /// label otherwise.
        /// </summary>
        string countText = string.Empty;

        #region 公共方法

        /// <summary>
        /// Shown in mBuyCountText; confirm divides it by oneCashCoin to get the unit count it
        /// sends.
        /// </summary>
        private int mCurChips; //所购买的筹码  数值皆是转换为真实显示值进行操作
        private int mCurMultipe;// 当前倍数
        /// <summary>
        /// 打开购买筹码页面
        /// </summary>
        int ratio;    //兌換比例值
        /// <summary>
        /// Size of one step; the ten buttons move ten of these.
        /// </summary>
        int oneCashCoin;  //兌換單位
        int multiple;
        public void OpenBuyChipPage(int ratio,int oneCashCoin, long cash,int CoinType)
        {
            this.ratio = ratio;
            this.oneCashCoin = oneCashCoin;
            if (CoinType == 1)
            {
                this.enCurType = ENCurType.CoinIn;
            }
            else if (CoinType == 2)
            {
                this.enCurType = ENCurType.CoinOut;
            }
            else
                this.enCurType = ENCurType.Default;

            if (enCurType == ENCurType.CoinOut)
            {
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_BUYCHIPS_TITLE_COINOUT);
                countText = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_BUYCHIPS_COIN);
            }
            else
            {
                mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_BUYCHIPS_TITLE_COININ);
                countText = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_BUYCHIPS_CASH);

            }
            // Must follow the countText assignment above, since SetCashText reads it.
            SetCashText(cash);            //现金显示
            mBuyCountText.text = string.Empty + 0; //购买筹码显示
            // Shows the coin label followed by "= ratio: 1", for example "= 2: 1".
            mRatioText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME6_BUYCHIPS_COIN) + " = " + ratio + ": 1"; //兑换比例

            mCurChips = 0;//变量初始为0
            // mAllChips is the balance left after the current selection; AllValue keeps the
            // opening balance so that a step below zero can restore it.
            mAllChips = cash;
            AllValue = cash;
            // The step arithmetic reads mCurMultipe, not ratio.
            mCurMultipe = ratio;
        }
        long mAllChips = 0;
        long AllValue = 0;
        private void SetCashText(long curCash)
        {
            mCashText.text = countText + UtilityMethodCollection.ToMoneyString((double)curCash);
        }

        //增减筹码
        private void HandleAddChipsEvent(int addOrReduceCount, bool isPlus)
        {
            //计算数值
            int curBuyChips = 0;
            // Any count other than 1 or 10 gives a zero step.
            switch (addOrReduceCount)
            {
                case 1:
                    curBuyChips = isPlus ? oneCashCoin : -1 * oneCashCoin;
                    break;
                case 10:
                    curBuyChips = isPlus ? 10 * oneCashCoin : -10 * oneCashCoin;
                    break;
                default:
                    curBuyChips = 0 * oneCashCoin;
                    break;
            }
            // Only a result below zero fails this test (in CoinOut the amount moves by the step
            // times the ratio); the step then resets the dialog to the full balance and zero
            // amount rather than clamping.
            if (mCurChips + (enCurType == ENCurType.CoinOut ? curBuyChips * mCurMultipe : curBuyChips) > -1)
            { //如果數據不超出最小值
                // For CoinIn and Default, the amount moves by the step, while the balance pays the
                // step times the ratio.
                if (enCurType != ENCurType.CoinOut)
                {
                    //余额現金  筹码余额  剩余倍数  同余的情况
                    if (mAllChips >= curBuyChips * mCurMultipe && (mAllChips % curBuyChips) * mCurMultipe != 1)
                    {
                        mCurChips += curBuyChips;
                        mAllChips -= curBuyChips * mCurMultipe;
                    }
                    else
                    {
                        // The cash left buys the whole units it covers, each unit at the ratio.
                        int units = Mathf.FloorToInt(mAllChips / (oneCashCoin * mCurMultipe)); //向下取整
                        // With balance 1500 and plus ten costing 2000: units = 1500 / 200 = 7, so
                        // the amount grows by 700 and the balance drops to 100. A balance below
                        // one unit's cost leaves both values unchanged.
                        if (units > 0)
                        {
                            int amount = units * oneCashCoin;
                            mCurChips += amount;
                            mAllChips -= amount * mCurMultipe;
                        }
                    }
                }
                else
                {
                    //余额現金  筹码余额  剩余倍数  同余的情况
                    if (mAllChips >= curBuyChips * mCurMultipe && (mAllChips % curBuyChips) * mCurMultipe != 1)
                    {
                        // In CoinOut, the amount and the balance both move by the step times the
                        // ratio. With ratio 2 and unit 100, plus one moves 200.
                        mCurChips += curBuyChips * mCurMultipe;
                        mAllChips -= curBuyChips * mCurMultipe;
                    }
                    else
                    {
                        // Integer division of the balance by the unit already truncates, so this
                        // is the whole number of units left, which go out one for one.
                        int units = Mathf.FloorToInt(mAllChips / oneCashCoin); //向下取整
                        // Example: balance 500, unit 100, and plus ten needing 2000 gives units =
                        // 5, so 500 moves across and the balance reaches 0.
                        if (units > 0)
                        {
                            int amount = units * oneCashCoin;
                            mCurChips += amount;
                            mAllChips -= amount;
                        }
                    }
                }

            }
            else
            {
                mAllChips = AllValue;
                mCurChips = 0;
            }

            // Both texts refresh on every click, including the reset path.
            mBuyCountText.text = string.Empty + mCurChips;
            SetCashText(mAllChips);
        }

        #endregion

        #region 重载方法
        /// <summary>
        /// Called from Start; each handler added here is removed by the matching call in
        /// RemoveButtonListener.
        /// </summary>
        private void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mMaskButton.onClick.AddListener(HandleCloseEvent);
            mConfirmButton.onClick.AddListener(HandleConfirmEvent);

            mAddOneButton.onClick.AddListener(OnAdd1Click);//增1個
            mAddTenButton.onClick.AddListener(OnAdd2Click);//增10個
            mReduceOneButton.onClick.AddListener(OnReduce1Click);//減1個
            mReduceTenButton.onClick.AddListener(OnReduce2Click);//減10個
        }

        /// <summary>
        /// Each listener is removed before its button reference is cleared, since the removal goes
        /// through that button.
        /// </summary>
        private void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton = null;

            mMaskButton.onClick.RemoveListener(HandleCloseEvent);
            mMaskButton = null;
            mAddOneButton.onClick.RemoveListener(OnAdd1Click);//增1個
            mAddOneButton = null;
            mAddTenButton.onClick.RemoveListener(OnAdd2Click);//增10個
            mAddTenButton = null;
            mReduceOneButton.onClick.RemoveListener(OnReduce1Click);//減1個
            mReduceOneButton = null;
            mReduceTenButton.onClick.RemoveListener(OnReduce2Click);//減10個
            mReduceTenButton = null;

            mConfirmButton.onClick.RemoveListener(HandleConfirmEvent);
            mConfirmButton = null;
        }

        /// <summary>
        /// Drops the text references after the listeners are gone; nothing may update the texts
        /// afterwards.
        /// </summary>
        private void DestoryText()
        {
            mCashText = null;
            mBuyCountText = null;
            mRatioText = null;
            mTitleText = null;
        }
        #endregion

        #region UI事件
        private void HandleCloseEvent()
        {
            // Closes the page by its id through PageManager, then plays the close sound; confirm
            // reuses this after sending.
            PageManager.ClosePage(UIGame6Config.S_GAME6_CHIPSPAGE);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game6Sounds.SevenPoker_CLOSE));
        }
        /// <summary>
        /// 加1單位
        /// </summary>
        private void OnAdd1Click()
        {
            HandleAddChipsEvent(1, true);
        }
        /// <summary>
        /// 加10單位
        /// </summary>
        private void OnAdd2Click()
        {
            HandleAddChipsEvent(10, true);
        }
        /// <summary>
        /// 減1單位
        /// </summary>
        private void OnReduce1Click()
        {
            HandleAddChipsEvent(1, false);
        }
        /// <summary>
        /// 減10單位
        /// </summary>
        private void OnReduce2Click()
        {
            HandleAddChipsEvent(10, false);
        }

        private void HandleConfirmEvent()
        {
            // A zero amount does nothing and leaves the dialog open.
            if (mCurChips != 0)
            {
                // Sends the unit count, for example an amount of 700 with unit 100 sends 7.
                // Default falls into the coin-in call.
                if (enCurType == ENCurType.CoinOut)
                    UIGame6Root.Get().SendCoinOut(mCurChips / oneCashCoin);
                else
                    UIGame6Root.Get().SendCoinIn(mCurChips / oneCashCoin);
                // The dialog closes only after a request has been sent.
                HandleCloseEvent();
            }
        }
        #endregion

        #region MonoBehavior
        // Use this for initialization
        void Start()
        {
            // Base setup runs before the listeners are attached.
            base.Start();
            AddButtonListener();
        }

        void OnDestroy()
        {
            // The listeners come off before DestoryText clears the text references.
            base.OnDestroy();
            RemoveButtonListener();
            DestoryText();
        }
        #endregion
    }
}
