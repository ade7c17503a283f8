/*
 * Four-button bet selector. A click highlights one button, reads the odds from its label and
 * records a bet code of 700 plus a mapped value. It then asks UIGame40Root to show chips and
 * refresh its panel, and a second click on the chosen button clears it. OnOpenResult fills the
 * four odds labels from UIGame40Root.GetOdds, and the click mapping must stay in step with the
 * code each label shows. Other code reads the choice through GetBetType and GetOdds and resets it
 * through ClearBets or ClearPie.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game16Item2 : MonoBehaviour,ISelectGame
{
    [SerializeField]
    private Button[] toogleType;

    [SerializeField]
    private Text[] oddsT;

    private int curItemId;

    private GameObject curBtn;

    private int betType;


    private float odds;//默认赔率

    private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // A fresh copy is made on each pass so that each delegate keeps its own index;
            // capturing i would give every button the final loop value.
            int typeThis = i;
            toogleType[i].onClick.AddListener(delegate { ToogleShow(typeThis); });
        }
    }

    public void ClearBets()
    {
        betType = 0;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            typeLast = -1;
        }
    }

    void ToogleShow(int curtoogle)
    {

        for (int i = 0; i < 4; i++)
        {
            if (curtoogle == i)
            {
                // This deselects only when a bet is active and this button is the one recorded.
                // curBtn stays set here, so a later ClearBets still hides this Image.
                if (betType != 0 && curBtn == toogleType[curtoogle].gameObject)
                {
                    typeLast = -1;
                    toogleType[curtoogle].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.GetInstance().ResetChips();
                    betType = 0;
                    odds = 0;
                }
                else
                {
                    toogleType[curtoogle].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[curtoogle].gameObject;
                    // The whole label text is parsed, and float.Parse throws if the label does not
                    // hold a number.
                    odds = float.Parse(oddsT[curtoogle].text.Substring(0, oddsT[curtoogle].text.Length));
                    UIGame40Root.GetInstance().ShowChips();
                    UIGame40Root.GetInstance().SetCurrentBet(curItemId);
                    UIGame40Root.GetInstance().upPanel();
                    // Button position maps to a code: button 0 gives 703, 1 gives 704, 2 gives 701
                    // and 3 gives 702. These match the labels that OnOpenResult fills.
                    switch (curtoogle)
                    {
                        case 0:
                            typeLast = 3;
                            break;
                        case 1:
                            typeLast = 4;
                            break;
                        case 2:
                            typeLast = 1;
                            break;
                        case 3:
                            typeLast = 2;
                            break;
                    }
                    betType = 700 + typeLast;
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    public void SetCurId(int index)
    {
        curItemId = index;
    }

    public void ClearPie()
    {
        UIGame40Root.GetInstance().ResetChips();
        betType = 0;
        // betType is reset again inside ClearBets; the chip reset runs first either way.
        ClearBets();
    }

    /// <summary>
    /// 接收赔率数据
    /// </summary>
    public void OnOpenResult(LotteryProto.oneRoom baseInfo)
    {
        WriteAllCoinData.writeOddsText(oddsT[2], UIGame40Root.GetInstance().GetOdds(701, 9).odds);
        WriteAllCoinData.writeOddsText(oddsT[3], UIGame40Root.GetInstance().GetOdds(702, 9).odds);
        WriteAllCoinData.writeOddsText(oddsT[0], UIGame40Root.GetInstance().GetOdds(703, 9).odds);
        WriteAllCoinData.writeOddsText(oddsT[1], UIGame40Root.GetInstance().GetOdds(704, 9).odds);
    }

    public float GetOdds()
    {
        return odds;
    }

    public int GetBetType()
    {
        return betType;
    }

    private int typeLast = -1;

    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Removing every listener on disable keeps OnEnable from stacking a second handler on
            // each button when the object is shown again.
            toogleType[i].onClick.RemoveAllListeners();
        }
    }

    private void Start()
    {
    }
}
