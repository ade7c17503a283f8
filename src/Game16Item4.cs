using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Two-outcome panel whose bet codes depend on the itemId given in ShowItemOdds. Each itemId owns a
/// pair of codes.
/// </summary>
public class Game16Item4 : MonoBehaviour, ISelectGame
{
    [SerializeField]
    private Button[] toogleType;

    [SerializeField]
    private Text[] oddsT;

    private int curItemId;

    private GameObject curBtn;

    private int betType;

    /// <summary>
    /// Set only by ShowItemOdds. Until it runs it is 0, so codes fall back to 901 and 902.
    /// </summary>
    private int itemId;

    private float odds;//默认赔率
    private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            int typeThis = i;
            toogleType[i].onClick.AddListener(delegate { ToogleShow(typeThis); });
        }
    }


    public void ClearBets()
    {
        betType = 0;
        // typeLast is reset only inside this check. If curBtn is already null, the stored slot
        // index stays as it was.
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            typeLast = -1;
        }
    }

    public void ClearPie()
    {
        UIGame40Root.GetInstance().ResetChips();
        betType = 0;
        // ClearBets also sets betType to 0, so the assignment above adds nothing to the result.
        ClearBets();
    }

    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
    }

    private void Start()
    {
    }


    /// <summary>
    /// 接收赔率数据
    /// </summary>
    /// <param name="itemOdds"></param>
    /// <param name="itemId"></param>
    public void ShowItemOdds(List<LotteryProto.roomOdds> itemOdds,int itemId)
    {
        this.itemId = itemId;
        // Each itemId takes two consecutive codes. For example, itemId 3 reads codes 907 and 908
        // from group 11.
        int odds = UIGame40Root.GetInstance().GetOdds(itemId * 2 + 901, 11).odds;
        WriteAllCoinData.writeOddsText(oddsT[0], odds);
        odds = UIGame40Root.GetInstance().GetOdds(itemId * 2 + 902, 11).odds;
        WriteAllCoinData.writeOddsText(oddsT[1], odds);
    }

    private int typeLast = -1;

    void ToogleShow(int curtoogle)
    {

        for (int i = 0; i < 2; i++)
        {
            if (curtoogle == i)
            {
                // typeLast holds the selected slot index, so tapping the same slot again deselects
                // it.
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
                    // Must use the same formula as ShowItemOdds, or the placed code would not
                    // match the odds shown. For example, itemId 3 and slot 1 give 6 + 902 = 908.
                    betType = itemId * 2 + (901 + typeLast);
                    // The whole label text is parsed as a float. It throws on empty or non-numeric
                    // text.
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

    public void OnOpenResult(LotteryProto.oneRoom baseInfo)
    {
        ShowItemOdds(new List<LotteryProto.roomOdds>(baseInfo.odds), curItemId);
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

    public int GetBetType()
    {
        return betType;
    }

    public void OnGoToBetSucc(LotteryProto.oneRoom idInfo)
    {
        
    }

}
