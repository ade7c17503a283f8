/*
 * Static helpers that turn lottery values into display text: money through
 * UtilityMethodCollection.ToMoneyString, odds scaled by 10000, and protocol enum integers mapped
 * to fixed labels. Each formatter writes straight into the given Text, while the getters return a
 * string for the caller to place. getRoomOdds returns a new default roomOdds whatever arguments it
 * gets. writeBetWinValuesText is the only instance method, so it needs a component instance,
 * unlike the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class WriteAllCoinData : MonoBehaviour
{
    public static LotteryProto.roomOdds getRoomOdds(int _playType, int _subType)
    {
        return new LotteryProto.roomOdds();
    }

    public static string getBetDetailPlayType(int _playType)
    {
        // Also the fallback: a value matching no case returns "4D/3D/2D", the same label as
        // BigSmall2Value.
        string _txValue = "4D/3D/2D";
        // The int is cast to PlayType, so any integer is accepted and only the listed values
        // change the label.
        switch ((LotteryProto.PlayType)_playType)
        {
            case LotteryProto.PlayType.BigSmall2Value:
                _txValue = "4D/3D/2D";
                break;
            case LotteryProto.PlayType.BigSmall3Value:
                _txValue = "4D/3D/2D SPECIAL";
                break;
            case LotteryProto.PlayType.Colo1_4Value:
                _txValue = "COLOK JITU";
                break;
            case LotteryProto.PlayType.Colo1_3_4_5Value:
                _txValue = "COLOK BEBAS";
                break;
            case LotteryProto.PlayType.Colo1_2_3_4_5_6Value:
                _txValue = "COLOK BEBAS 2D";
                break;
            case LotteryProto.PlayType.ColoMore1_6Value:
                _txValue = "COLOK NAGA";
                break;
            case LotteryProto.PlayType.Animal1_2_3_4Value:
                _txValue = "SHIO";
                break;
            case LotteryProto.PlayType.DXDSValue:
                _txValue = "TENGAH TEPI";
                break;
            case LotteryProto.PlayType.BaseValue:
                _txValue = "DASAR";
                break;
            case LotteryProto.PlayType.BigSmallDSValue:
                _txValue = "50-50";
                break;
            case LotteryProto.PlayType.BigSmallHeadTailValue:
                _txValue = "SILANG HOMO";
                break;
            case LotteryProto.PlayType.LimitValue:
                _txValue = "KEMBANG KEMPIS";
                break;
            case LotteryProto.PlayType.Combination1Value:
                _txValue = "KOMBINASI";
                break;
            case LotteryProto.PlayType.ClickValue:
                _txValue = "QUICK BET";
                break;
        }

        return _txValue;
    }

    /// <summary>
    /// 金额 Text
    /// </summary>
    /// <param name="_lastGrandPrize"></param>
    /// <param name="_lastGrandPrizeMoney"></param>
    public static void writeBetWinValue(Text _lastGrandPrize, long _lastGrandPrizeMoney)
    {
        // The long is widened to double before formatting, so amounts above 2^53 are not
        // represented exactly.
        _lastGrandPrize.text = UtilityMethodCollection.ToMoneyString((double)_lastGrandPrizeMoney);
    }

    void Update()
    {

    }

    void Start()
    {

    }

    /// <summary>
    /// Odds are divided by 10000 and followed by "x", and the text is then centered.
    /// </summary>
    public static void writeRespOdds(Text _respRatioTxt, int _respOdds)
    {
        // Unlike writeOddsText, this uses no fixed decimals. For example, 25000 becomes "2.5x" and
        // 18750 becomes "1.875x".
        string _txValue = (_respOdds / 10000f).ToString();

        // The length test picks between concatenating the float and reusing _txValue; 12345 gives
        // "1.2345", which has six characters, takes the second branch and ends as "1.2345x".
        if (_txValue.Length <= 5)
        {
            _respRatioTxt.text = _respOdds / 10000f + "x";
        }
        else
        {
            _respRatioTxt.text = _txValue + "x";
        }
        // Centering is applied on both paths.
        _respRatioTxt.alignment = TextAnchor.MiddleCenter;
    }

    /// <summary>
    /// 三个金额 Text
    /// </summary>
    /// <param name="_lastGrandPrize"></param>
    /// <param name="_betValue"></param>
    /// <param name="_winValue"></param>
    /// <param name="_lastGrandPrizeMoney"></param>
    /// <param name="_allBetValue"></param>
    /// <param name="_allWinValue"></param>
    public void writeBetWinValuesText(Text _lastGrandPrize, Text _betValue, Text _winValue, long _lastGrandPrizeMoney, long _allBetValue, long _allWinValue)
    {
        // Each amount is formatted on its own with the same money formatter as writeMoney.
        _lastGrandPrize.text = UtilityMethodCollection.ToMoneyString((double)_lastGrandPrizeMoney);
        _betValue.text = UtilityMethodCollection.ToMoneyString((double)_allBetValue);
        _winValue.text = UtilityMethodCollection.ToMoneyString((double)_allWinValue);
    }

    /// <summary>
    /// 赔率 Text
    /// </summary>
    /// <param name="_awardTxt"></param>
    /// <param name="_odds"></param>
    public static void writeOddsText(Text _awardTxt, int _odds)
    {
        // Odds arrive scaled by 10000 and are shown with three decimals: 20000 becomes "2.000".
        _awardTxt.text = (_odds / 10000f).ToString("f3");
    }

    /// <summary>
    /// Formats one amount the same way as writeBetWinValue.
    /// </summary>
    public static void writeMoney(Text _moneyTxt, long _money)
    {
        _moneyTxt.text = UtilityMethodCollection.ToMoneyString((double)_money);
    }

    public static string getLotteryType(int _lotteryType)
    {
        // Game types with no case keep string.Empty.
        string _txValue = string.Empty;

        // The cast accepts any integer; only the six listed game types get a name.
        switch ((LotteryProto.GameType)_lotteryType)
        {
            case LotteryProto.GameType.china4DValue:
                _txValue = "CHINA4D";
                break;
            case LotteryProto.GameType.indo1lottery_2D_L3DValue:
                // The two Indonesian games share a name and differ only by the time suffix.
                _txValue = "INDOLOTERE 11.30";
                break;
            case LotteryProto.GameType.kor2D3DLotteryValue:
                _txValue = "KOREA";
                break;
            case LotteryProto.GameType.singaporeValue:
                _txValue = "SINGAPORE";
                break;
            case LotteryProto.GameType.sgp49Value:
                _txValue = "SINGAPORE49";
                break;
            case LotteryProto.GameType.indo2lottery_2D_L3DValue:
                _txValue = "INDOLOTERE 17.30";
                break;
        }

        return _txValue;
    }
}
