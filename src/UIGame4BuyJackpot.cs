/*
 * Lets the player pick one of three jackpot buy-in tiers, sends the chosen amount to the server
 * and shows the confirmed choice. SetPrices must run first to fill the tier amounts and labels.
 * Each button click checks the account's coins, then InnerSendBuyJackpotValue sends the request.
 * The reply arrives through the handler registered in OnEnable, which shows a tip and, on success,
 * calls ApplySelection here and on an optional linked instance so both show the same tier. The
 * selected tier is not kept in a field; it exists only as check images, button sprites and label
 * colours.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using TexaspokerProto;

public class UIGame4BuyJackpot : MonoBehaviour
{
    [SerializeField]
    private Button m500Button;

    [SerializeField]
    private Button m1000Button;

    [SerializeField]
    private Button m2000Button;

    [SerializeField]
    private Image m500CheckImg;

    [SerializeField]
    private Image m1000CheckImg;

    [SerializeField]
    private Image m2000CheckImg;

    [SerializeField]
    private Text m500Text;

    [SerializeField]
    private Text m1000Text;

    [SerializeField]
    private Text m2000Text;

    [SerializeField]
    private Sprite mSelectedSprite;

    [SerializeField]
    private Sprite mUnSelectedSprite;


    /// <summary>
    /// Optional second instance that mirrors the selected tier after a successful reply here. It
    /// matches the value against its own prices, so it needs the same SetPrices values to mark the
    /// same tier.
    /// </summary>
    [SerializeField]
    private UIGame4BuyJackpot mSyncAnotherBuyScript;

    /// <summary>
    /// Zero until SetPrices runs, so a click before that sends 0.
    /// </summary>
    private int mBuyJackpotMoney1;

    /// <summary>
    /// Middle and top tier amounts. ApplySelection compares reply values against these and
    /// mBuyJackpotMoney1 in that order.
    /// </summary>
    private int mBuyJackpotMoney2;

    private int mBuyJackpotMoney3;

    /// <summary>
    /// Label colours for unselected and selected tiers. Both are fully opaque, with channels in the
    /// 0–1 range that Color uses.
    /// </summary>
    private Color mUnChooseColor = new Color(1, 1, 1, 1);
    private Color mChooseColor = new Color(1, 214f/255, 25f/255, 1);

    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// Registers the reply handler and the three click listeners on every enable. OnDisable removes
    /// exactly the same ones, so repeated enable/disable cycles do not stack duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        //监听
        GameSocketManager.AddMessageHandle("4", 6, _OnBuyJackpotAck);

        m500Button.onClick.AddListener(_OnMoney1ButtonClick);
        m1000Button.onClick.AddListener(_OnMoney2ButtonClick);
        m2000Button.onClick.AddListener(_OnMoney3ButtonClick);
    }

    private void OnDisable()
    {
        //反监听
        GameSocketManager.RemoveMessageHandle("4", 6, _OnBuyJackpotAck);

        m500Button.onClick.RemoveListener(_OnMoney1ButtonClick);
        m1000Button.onClick.RemoveListener(_OnMoney2ButtonClick);
        m2000Button.onClick.RemoveListener(_OnMoney3ButtonClick);
    }



    /// <summary>
    /// Stores the three tier amounts and writes them to the labels. A tier whose amount is zero or
    /// less has its button hidden. Nothing here shows a button again, so a tier hidden by one call
    /// stays hidden after a later call with a positive amount.
    /// </summary>
    public void SetPrices(int minJackpotValue, int middleJacpotValue, int maxJackpotValue)
    {
        mBuyJackpotMoney1 = minJackpotValue;
        mBuyJackpotMoney2 = middleJacpotValue;
        mBuyJackpotMoney3 = maxJackpotValue;
        m500Text.text = UtilityMethodCollection.ToMoneyString((double)minJackpotValue);
        m1000Text.text = UtilityMethodCollection.ToMoneyString((double)middleJacpotValue);
        m2000Text.text = UtilityMethodCollection.ToMoneyString((double)maxJackpotValue);

        if (minJackpotValue <= 0)
        {
            this.m500Button.gameObject.SetActive(false);
        }
        if (middleJacpotValue <= 0)
        {
            this.m1000Button.gameObject.SetActive(false);
        }
        if (maxJackpotValue <= 0)
        {
            this.m2000Button.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Handles the reply to a buy request, whose JSON sits in the body's privatedata string. On
    /// success, a jackpotVal of 0 gets its own tip and, through ApplySelection, clears all three
    /// tiers; any other value is formatted into a tip and selects the tier with that amount. On
    /// failure only a tip is shown and the current selection is left as is.
    /// </summary>
    private void _OnBuyJackpotAck(JsonTextMessage msgnode)
    {
        if (msgnode != null)
        {
            string content = string.Empty;
            
            ClientProto.SC_CMD_GAME_MESSAGE head = msgnode.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
            TexaspokerProto.SC_SUBS_BUY_JACKPOT ack;
            ack = JsonUtility.FromJson<TexaspokerProto.SC_SUBS_BUY_JACKPOT>(head.body.privatedata);


            if (ack.result)
            {
                if (ack.jackpotVal == 0)
                {
                    content = LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_BUY_JACKPOT_TIPS_4);
                }
                else
                {
                    content = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_BUY_JACKPOT_TIPS_1), ack.jackpotVal);
                }
                ApplySelection(ack.jackpotVal);
                if (mSyncAnotherBuyScript != null)
                {
                    mSyncAnotherBuyScript.ApplySelection(ack.jackpotVal);
                }
            }
            else
            {
                content = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_BUY_JACKPOT_TIPS_2), ack.jackpotVal);
            }
            ShowTip(content);
        }
    }

    void OnDestroy()
    {
        m500Button = null;
        m1000Button = null;
        m2000Button = null;
        m500Text = null;
        m1000Text = null;
        m2000Text = null;
        mSelectedSprite = null;
        mUnSelectedSprite = null;
    }
    

    /// <summary>
    /// Handles clicks on the lowest tier. The coin check is skipped when this tier's check image is
    /// already showing, so clicking the current tier sends its amount again even when coins are
    /// short. Example: with 300 coins and a 500 price, an unchecked tier shows the not-enough-coins
    /// tip and sends nothing, while a checked tier sends 500. With no account info only the sound
    /// plays.
    /// </summary>
    void _OnMoney1ButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (account != null)
        {
            long userCoin = account.coin;
            if (userCoin < mBuyJackpotMoney1  && 
                this.m500CheckImg.gameObject.activeSelf == false)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_BUY_JACKPOT_TIPS_0));
                return;
            }
            InnerSendBuyJackpotValue(mBuyJackpotMoney1);
        }
        
    }

    /// <summary>
    /// Same flow as _OnMoney1ButtonClick, using the middle tier's check image and amount.
    /// </summary>
    void _OnMoney2ButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (account != null)
        {
            long userCoin = account.coin;
            if (userCoin < mBuyJackpotMoney2 &&
                this.m1000CheckImg.gameObject.activeSelf == false)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_BUY_JACKPOT_TIPS_0));
                return;
            }
            InnerSendBuyJackpotValue(mBuyJackpotMoney2);
        }
        
    }

    /// <summary>
    /// Wraps the amount in a CS_SUBS_BUY_JACKPOT JSON body and sends it with the same "4"/6 pair
    /// that _OnBuyJackpotAck listens on. Nothing on screen changes until that reply arrives.
    /// </summary>
    private void InnerSendBuyJackpotValue(int buyjackpotValue)
    {
        string body = JsonUtility.ToJson(new CS_SUBS_BUY_JACKPOT() { jackpotVal = buyjackpotValue });
        PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, "4", 6, body);
    }

    /// <summary>
    /// Shows the text on the shared tips page. If the page or its UITipsPage component is not
    /// found, the text is dropped without any other notice.
    /// </summary>
    private void ShowTip(string content)
    {
        GameObject pageObj = PageManager.OpenPage(PageManager.GetTipsPagePath(), false);
        if (pageObj != null)
        {
            UITipsPage normalTipPage = pageObj.GetComponent<UITipsPage>();
            if (normalTipPage != null)
            {
                normalTipPage.ShowUITips(content, 1f);
            }
        }
    }

    /// <summary>
    /// Same flow as _OnMoney1ButtonClick, using the top tier's check image and amount.
    /// </summary>
    private void _OnMoney3ButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (account != null)
        {
            long userCoin = account.coin;
            if (userCoin < mBuyJackpotMoney3 &&
            this.m2000CheckImg.gameObject.activeSelf == false)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_BUY_JACKPOT_TIPS_0));
                return;
            }
            InnerSendBuyJackpotValue(mBuyJackpotMoney3);
        }
    }

    /// <summary>
    /// Puts every tier back to the unselected look. Prices and button visibility
    /// are left as they are.
    /// </summary>
    public void Init()
    {
        m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m500CheckImg.gameObject.SetActive(false);
        m1000CheckImg.gameObject.SetActive(false);
        m2000CheckImg.gameObject.SetActive(false);
        m500Text.color = mUnChooseColor;
        m1000Text.color = mUnChooseColor;
        m2000Text.color = mUnChooseColor;
    }

    /// <summary>
    /// Marks the tier whose amount equals buyJackpotValue as selected: its check image is shown and
    /// it gets the selected sprite and colour, while the other tiers are reset. Tiers are tried
    /// lowest first, so if two tiers share an amount the lower one wins. Zero or less clears all
    /// three. A positive value that matches no tier changes nothing, leaving the previous selection
    /// visible. For example, with prices 500/1000/2000, 1000 selects the middle tier and 750 leaves
    /// the display unchanged.
    /// </summary>
    public void ApplySelection(int buyJackpotValue)
    {
        if (buyJackpotValue <= 0)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (buyJackpotValue == mBuyJackpotMoney1)
        {
            m500CheckImg.gameObject.SetActive(true);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (buyJackpotValue == mBuyJackpotMoney2)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(true);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (buyJackpotValue == mBuyJackpotMoney3)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(true);
        }

        // The sprite and colour pass repeats the branch order of the check-image pass above, so
        // both passes always mark the same tier.
        if (buyJackpotValue <= 0)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (buyJackpotValue == mBuyJackpotMoney1)
        {
            m500Button.GetComponent<Image>().sprite = mSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (buyJackpotValue == mBuyJackpotMoney2)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (buyJackpotValue == mBuyJackpotMoney3)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mChooseColor;
        }
    }
}
