/*
 * Three-button bet selector whose bet codes shift with the item id given to ShowItemOdds: slot s
 * of item n uses code n*3 + 1001 + s. ShowItemOdds stores that id and writes the three odds
 * labels. A click highlights one button, reads its label as the odds, builds the matching code and
 * asks UIGame40Root to show chips and refresh; a second click on the same slot clears it.
 * OnOpenResult re-runs ShowItemOdds with the id last passed to SetCurId, so SetCurId must come
 * first for the labels and codes to follow the current item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Game16Item5 : MonoBehaviour, ISelectGame
{
    [SerializeField]
    private Button[] toogleType;

    [SerializeField]
    private Text[] oddsT;

    private int curItemId;

    private GameObject curBtn;

    private int betType;

    /// <summary>
    /// Defaults to 0 until ShowItemOdds runs, which gives codes 1001 to 1003.
    /// </summary>
    private int itemId;

    private float odds;//默认赔率

    void Start()
    {
    }

	public void ClearBets()
    {
        betType = 0;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            // When curBtn is null, typeLast is already -1, because curBtn is set on every
            // selection and deselection resets typeLast itself.
            typeLast = -1;
        }
    }

    public void OnOpenResult(LotteryProto.oneRoom baseInfo)
    {
        ShowItemOdds(new List<LotteryProto.roomOdds>(baseInfo.odds), curItemId);
    }

    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
    }

    private int typeLast = -1;

    void ToogleShow(int curtoogle)
    {
        // The loop covers three fixed slots and hides every Image except the clicked one, so only
        // one choice is lit at a time.
        for (int i = 0; i < 3; i++)
        {
            if (curtoogle == i)
            {
                if (typeLast == curtoogle)
                {
                    typeLast = -1;
                    toogleType[curtoogle].transform.Find("Image").gameObject.SetActive(false);
                    betType = 0;
                    odds = 0;
                    UIGame40Root.GetInstance().ResetChips();
                }
                else
                {
                    typeLast = curtoogle;
                    toogleType[curtoogle].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[curtoogle].gameObject;
                    // Uses the same stride of 3 as ShowItemOdds. For example, itemId 2 and slot 2
                    // give 6 + 1003 = 1009.
                    betType = itemId * 3 + (1001 + typeLast);
                    // The odds are read back from the label that ShowItemOdds wrote, so a click
                    // before any odds arrive parses whatever text the label holds.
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

    public void ClearPie()
    {
        UIGame40Root.GetInstance().ResetChips();
        betType = 0;
        ClearBets();
    }

    public int GetBetType()
    {
        return betType;
    }

    /// <summary>
    /// 接收赔率数据
    /// </summary>
    /// <param name="itemOdds"></param>
    /// <param name="itemId"></param>
    public void ShowItemOdds(List<LotteryProto.roomOdds> itemOdds, int itemId)
    {
        this.itemId = itemId;
        int odds = UIGame40Root.GetInstance().GetOdds(itemId*3+1001, 12).odds;
        WriteAllCoinData.writeOddsText(oddsT[0], odds);
        odds = UIGame40Root.GetInstance().GetOdds(itemId * 3 + 1002, 12).odds;
        WriteAllCoinData.writeOddsText(oddsT[1], odds);
        odds = UIGame40Root.GetInstance().GetOdds(itemId * 3 + 1003, 12).odds;
        WriteAllCoinData.writeOddsText(oddsT[2], odds);
    }

    private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            int typeThis = i;
            // Each delegate captures its own copy of the index. RemoveAllListeners in OnDisable
            // keeps repeated enables from adding duplicate handlers.
            toogleType[i].onClick.AddListener(delegate { ToogleShow(typeThis); });
        }
    }

    public void OnGoToBetSucc(LotteryProto.oneRoom idInfo)
    {

    }

    /// <summary>
    /// 设置当前选中Id
    /// </summary>
    /// <param name="index"></param>
    public void SetCurId(int index)
    {
        curItemId = index;
    }

    public float GetOdds()
    {
        return odds;
    }
}
