/*
 * Lets the player pick one of three jackpot purchase tiers and shows the tier the server accepted.
 * SetJackpotMoney stores the tier amounts and labels the buttons, and Init clears the check marks.
 * A click checks the player's coins before SendBuyJackpotMoneyToServer sends the chosen amount.
 * The reply reaches onBuyJackpotAck, registered only while the object is enabled, which shows a
 * tip, moves the check mark through RefreshBuyJackpotMoney, stores the value on RootForIxlaRio and
 * updates the linked mSyncAnotherBuyScript panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>
    /// Jackpot tier picker: three buttons map to mBuyJackpotMoney1..3 (set by SetJackpotMoney), the
    /// server reply decides which check mark shows.
    /// </summary>
    public class UIGamePointBuyJackpot : MonoBehaviour
    {
        /// <summary>
        /// Optional second picker whose check marks are kept in step after a successful reply. Only
        /// its RefreshBuyJackpotMoney is called, so it needs the same amounts from SetJackpotMoney
        /// to check the same tier.
        /// </summary>
        [SerializeField]
        private UIGamePointBuyJackpot mSyncAnotherBuyScript;

        /*购买按钮选择累*/
        [SerializeField]
        private Button m500Button;
        [SerializeField]
        private Button m1000Button;
        [SerializeField]
        private Button m2000Button;

        /*购买选择勾*/
        [SerializeField]
        private Image m500CheckImg;
        [SerializeField]
        private Image m1000CheckImg;
        [SerializeField]
        private Image m2000CheckImg;

        /*购买钱数*/
        [SerializeField]
        private Text m500Text;
        [SerializeField]
        private Text m1000Text;
        [SerializeField]
        private Text m2000Text;

        //未选择色值
        private Color mUnChooseColor = new Color(1, 1, 1, 1);

        //选择色值
        private Color mChooseColor = new Color(1, 1.0f*214/255, 25f/255, 1);

        /// <summary>
        /// Tier amounts, zero until SetJackpotMoney runs; a zero tier has its button hidden.
        /// </summary>
        private int mBuyJackpotMoney1;
        private int mBuyJackpotMoney2;
        private int mBuyJackpotMoney3;


        /// <summary>
        /// The handler and listeners are added here and removed in OnDisable, so each
        /// enable/disable cycle leaves one of each. A reply that arrives while the panel is
        /// disabled is not handled by this object.
        /// </summary>
        private void OnEnable()
        {
            GameSocketManager.AddMessageHandle("5", (int)DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_BUY_JACKPOT, onBuyJackpotAck);
            m500Button.onClick.AddListener(OnClick500Button);
            m1000Button.onClick.AddListener(OnClick1000Button);
            m2000Button.onClick.AddListener(OnClick2000Button);
        }
        /// <summary>
        /// Parses the reply body out of head.body.privatedata. On success a jackpotVal of 0 shows
        /// tip 4, and any other value shows tip 1 formatted with that value. On failure tip 2 is
        /// shown and no check mark changes. Every non-null reply ends with a tip box.
        /// </summary>
        private void onBuyJackpotAck(JsonTextMessage msg)
        {
            if(msg != null)
            {
                string tips = string.Empty;
                var head = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
                DominoProto.SC_SUBS_BUY_JACKPOT ret = JsonUtility.FromJson<DominoProto.SC_SUBS_BUY_JACKPOT>(head.body.privatedata);
                if(ret.result)
                {
                    if(ret.jackpotVal == 0)
                    {
                        tips = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_4);
                    }
                    else
                    {
                        tips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_1), ret.jackpotVal);

                    }
                    // Check marks follow the server's value, not the clicked button, so the UI
                    // shows what the server accepted; the root keeps it for the page's next opening.
                    RefreshBuyJackpotMoney(ret.jackpotVal);
                    RootForIxlaRio.Get().mBuyJackpot = ret.jackpotVal;
                    // The linked panel only updates its check marks, and a null link is allowed.
                    if(mSyncAnotherBuyScript != null)
                    {
                        mSyncAnotherBuyScript.RefreshBuyJackpotMoney(ret.jackpotVal);
                    }
                }
                else
                {
                    tips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_2), ret.jackpotVal);
                }
                OpenTips(tips);
            }
        }


        /// <summary>
        /// Unity calls OnDisable before OnDestroy, so the listener removal there still sees the
        /// buttons before they are cleared here.
        /// </summary>
        private void OnDestroy()
        {
            m500Button = null;
            m1000Button = null;
            m2000Button = null;
            m500Text = null;
            m1000Text = null;
            m2000Text = null;
        }


        private void OnDisable()
        {
            GameSocketManager.RemoveMessageHandle("5", (int)DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_BUY_JACKPOT, onBuyJackpotAck);
            m500Button.onClick.RemoveListener(OnClick500Button);
            m1000Button.onClick.RemoveListener(OnClick1000Button);
            m2000Button.onClick.RemoveListener(OnClick2000Button);

        }

        /******************各种回调************************/
        /// <summary>
        /// 点击按钮触发回调
        /// </summary>
        private void OnClick500Button()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_CLICK));

            var userdata = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (userdata != null)
            {
                var currentMoney = userdata.coin;
                // The request is blocked only when coins are below the tier amount and that tier
                // is not already checked. Example: with 300 coins, a 500 tier and no check mark,
                // tip 0 is shown; with the check mark on, 500 is still sent. A null account does
                // nothing beyond the click sound.
                if (currentMoney < mBuyJackpotMoney1 && !m500CheckImg.gameObject.activeSelf)
                {
                    OpenTips(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpotMoneyToServer(mBuyJackpotMoney1);
                }
            }        
        }
        private void OnClick1000Button()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_CLICK));
            var userdata = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if(userdata != null)
            {
                var currentMoney = userdata.coin;
                // Same rule as the first tier, applied to mBuyJackpotMoney2 and its check mark.
                if (currentMoney < mBuyJackpotMoney2 && !m1000CheckImg.gameObject.activeSelf)
                {
                    OpenTips(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpotMoneyToServer(mBuyJackpotMoney2);
                }
            }
        }
        private void OnClick2000Button()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_CLICK));
            var userdata = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            if (userdata != null)
            {
                var currentMoney = userdata.coin;
                // Same rule as the first tier, applied to mBuyJackpotMoney3 and its check mark.
                if (currentMoney < mBuyJackpotMoney3 && !m2000CheckImg.gameObject.activeSelf)
                {
                    OpenTips(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                }
                else
                {
                    SendBuyJackpotMoneyToServer(mBuyJackpotMoney3);
                }
            }
        }
        
        /******************显示方法*************************/
        /// <summary>
        /// 显示选择中的奖池档次
        /// </summary>
        /// <param name="money1">奖档次一档金额</param>
        /// <param name="money2">奖档次二档金额</param>
        /// <param name="money3">奖档次三档金额</param>
        public void SetJackpotMoney(int money1, int money2, int money3)
        {
            mBuyJackpotMoney1 = money1;
            mBuyJackpotMoney2 = money2;
            mBuyJackpotMoney3 = money3;
            // Labels are set before the hide checks, so a hidden button still gets its formatted
            // text.
            m500Text.text = UtilityMethodCollection.ToMoneyString((double)money1);
            m1000Text.text = UtilityMethodCollection.ToMoneyString((double)money2);
            m2000Text.text = UtilityMethodCollection.ToMoneyString((double)money3);

            // Tiers of zero or less hide their button. Nothing here shows a button again, so a
            // button hidden by an earlier call stays hidden after a later positive amount.
            if (money1 <= 0)
            {
                m500Button.gameObject.SetActive(false);
            }
            if (money2 <= 0)
            {
                m1000Button.gameObject.SetActive(false);
            }
            if (money3 <= 0)
            {
                m2000Button.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 游戏页选择档次的材料
        /// </summary>
        public void Init()
        {
            // Resets all three tiers to unselected: no check mark, and every label in
            // mUnChooseColor. Check marks set later by RefreshBuyJackpotMoney leave label colors
            // unchanged.
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);

            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }


        /// <summary>
        /// 刷新竞猜奖池档次本地数据
        /// </summary>
        /// <param name="buyJackpotMoney">刷新的奖池档次</param>
        public void RefreshBuyJackpotMoney(int buyJackpotMoney)
        {

            // Tiers are matched in order 1, 2, 3 and the first equal amount wins, so duplicate
            // tier amounts check the earliest one. Example: with tiers 500/1000/2000, a value of
            // 1000 shows only the second check mark. A positive value that matches no tier leaves
            // the check marks as they were.
            if (buyJackpotMoney <= 0)
            {
                //清除选择档次
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (buyJackpotMoney == mBuyJackpotMoney1)
            {
                m500CheckImg.gameObject.SetActive(true);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (buyJackpotMoney == mBuyJackpotMoney2)
            { 
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(true);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (buyJackpotMoney == mBuyJackpotMoney3)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(true);
            }
        }

        /******************各种逻辑************************/
        /// <summary>
        /// 发送购买奖池档次到服务器
        /// </summary>
        /// <param name="buyJackpotMoney">购买奖池档次</param>
        private void SendBuyJackpotMoneyToServer(int buyJackpotMoney)
        {
            // The request carries only the amount. The game id is read from RootForIxlaRio at send
            // time, and the sub-command matches the one registered in OnEnable, so the reply
            // reaches onBuyJackpotAck.
            DominoProto.CS_SUBS_BUY_JACKPOT req = new DominoProto.CS_SUBS_BUY_JACKPOT();
            req.jackpotVal = buyJackpotMoney;
            string request = JsonUtility.ToJson(req);
            // Only the request is sent here; the UI changes when onBuyJackpotAck receives the reply.
            PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, RootForIxlaRio.Get().mGameID, (int)DOMINO_CMD_GAMEPLAYER_MSG.DOMINO_BUY_JACKPOT, request);
        }

        /******************其他************************/
        /// <summary>
        /// 打开提示UI
        /// </summary>
        /// <param name="tips"></param>
        private void OpenTips(string tips)
        {
            // Every message from this panel is shown here as a tip-type info box with an empty
            // third argument.
            GameManager.ShowInfoBox(tips, GameManager.ENMESSAGETYPE.enType_Tip, string.Empty);
        }

        void Start() { }
    }
}
