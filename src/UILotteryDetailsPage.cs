/*
 * Shows one lottery bet from the server's bet message. Awake wires the close button, which closes
 * the page registered under the bet list's name. setUIData fills the five texts, mostly through
 * WriteAllCoinData helpers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The details of a bet the server took: lottery, bet game, number, amount and odds.</summary>
public class UILotteryDetailsPage : MonoBehaviour
{
    [SerializeField]
    private Text mLotteryText;
    [SerializeField]
    private Text mPlayText;
    [SerializeField]
    private Text mNumText;
    [SerializeField]
    private Text mMoneyText;
    [SerializeField]
    private Text mOddsText;
    [SerializeField]
    private Button mCloseButton;

    void Awake()
    {
        mCloseButton.onClick.AddListener(delegate { PageManager.ClosePage(PageManager.LotteryBetListName); });
    }

    /// <summary>
    /// Each call overwrites all five texts. Money and odds go to helpers that write into the Text
    /// itself.
    /// </summary>
    public void setUIData(LotteryProto.SC_SUBS_SEND_BET bet)
    {
        mLotteryText.text = WriteAllCoinData.getLotteryType(bet.countryType);
        mPlayText.text = WriteAllCoinData.getBetDetailPlayType(bet.roomType);
        mNumText.text = bet.betNum.ToString();
        WriteAllCoinData.writeMoney(mMoneyText, bet.money);
        WriteAllCoinData.writeRespOdds(mOddsText, bet.odds);
    }
}
