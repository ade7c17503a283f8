/*
 * Two-button bet selector that highlights the clicked option, takes its odds from the label text
 * and records bet code 601 or 602. It then has UIGame40Root show chips and update its panel.
 * typeLast holds the selected slot index, or -1 when none is selected, and a second click on the
 * same slot undoes the choice. OnOpenResult writes the odds for 601 and 602 into the two labels in
 * the same order the click codes use.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Game16Item3 : MonoBehaviour,ISelectGame
{
    [SerializeField]
    private Button[] toogleType;

    [SerializeField]
    private Text[] oddsT;

    private int curItemId;

    private GameObject curBtn;

    private int betType;

    private float odds;//默认赔率

    public int GetBetType()
    {
        return betType;
    }

    private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            int typeThis = i;
            toogleType[i].onClick.AddListener(delegate { ToogleShow(typeThis); });
        }
    }


    public void ClearPie()
    {
        UIGame40Root.GetInstance().ResetChips();
        betType = 0;
        ClearBets();
    }

    public void ClearBets()
    {
        betType = 0;
        // typeLast is reset before the null check, so after a clear the next click on the same
        // slot selects it instead of toggling it off.
        typeLast = -1;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
        }
    }

    private int typeLast = -1;

    void ToogleShow(int curtoogle)
    {
        for (int i = 0; i < 2; i++)
        {
            if (curtoogle == i)
            {
                if (typeLast == curtoogle)
                {
                    typeLast = -1;
                    toogleType[curtoogle].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.GetInstance().ResetChips();
                    betType = 0;
                    odds = 0;
                }
                else
                {
                    typeLast = curtoogle;
                    toogleType[curtoogle].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[curtoogle].gameObject;
                    // Slot 0 gives 601 and slot 1 gives 602, the same codes OnOpenResult uses for
                    // oddsT[0] and oddsT[1].
                    betType = 601 + typeLast;
                    // The whole label text is parsed, and float.Parse throws if the label does not
                    // hold a number.
                    odds = float.Parse(oddsT[curtoogle].text.Substring(0, oddsT[curtoogle].text.Length));
                    UIGame40Root.GetInstance().ShowChips();
                    UIGame40Root.GetInstance().SetCurrentBet(curItemId);
                    UIGame40Root.GetInstance().upPanel();
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
    }
    public void SetCurId(int id)
    {
        curItemId = id;
    }

    public float GetOdds()
    {
        return odds;
    }

    /// <summary>
    /// 接收赔率数据
    /// </summary>
    public void OnOpenResult(LotteryProto.oneRoom baseInfo)
    {
        int odds = UIGame40Root.GetInstance().GetOdds(601, 8).odds;
        WriteAllCoinData.writeOddsText(oddsT[0], odds);
        odds = UIGame40Root.GetInstance().GetOdds(602, 8).odds;
        WriteAllCoinData.writeOddsText(oddsT[1], odds);
    }

    private void Start()
    {
    }
}
