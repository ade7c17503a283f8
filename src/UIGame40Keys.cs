using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lottery's keypad: the digits typed go through the root into the game shown, as its number or
/// its amount (the root's btnData); delete takes the last digit back, clear all of them.
/// </summary>
public class UIGame40Keys : MonoBehaviour
{
    [SerializeField]
    private Button[] digits;
    [SerializeField]
    private Button numKey;
    [SerializeField]
    private Button betKey;
    [SerializeField]
    private Button deleteKey;
    [SerializeField]
    private Button clearKey;
    [SerializeField]
    private Button submitKey;

    private string typed = string.Empty;

    void Awake()
    {
        for (int i = 0; i < digits.Length; i++)
        {
            int digit = i;
            digits[i].onClick.AddListener(delegate { Type(typed + digit); });
        }
        numKey.onClick.AddListener(delegate { Entry(UIGame40Root.BtnState.num); });
        betKey.onClick.AddListener(delegate { Entry(UIGame40Root.BtnState.bet); });
        deleteKey.onClick.AddListener(deleteFrequencyNum);
        clearKey.onClick.AddListener(clearFrequencyNum);
        submitKey.onClick.AddListener(delegate { UIGame40Root.GetInstance().SubmitAllBets(); });
    }

    /// <summary>A new entry as the keypad comes up; on QUICK BET it is of the amount.</summary>
    public void Create_FrequencyNum(bool quickBet)
    {
        if (quickBet)
        {
            UIGame40Root.GetInstance().btnData = UIGame40Root.BtnState.bet;
        }
        typed = string.Empty;
    }

    /// <summary>A new entry of the number or of the amount.</summary>
    void Entry(UIGame40Root.BtnState state)
    {
        UIGame40Root.GetInstance().btnData = state;
        typed = string.Empty;
    }

    public void deleteFrequencyNum()
    {
        Type(typed.Length > 0 ? typed.Substring(0, typed.Length - 1) : typed);
    }

    public void clearFrequencyNum()
    {
        Type(string.Empty);
    }

    // 最多九位，避免超出 int
    void Type(string text)
    {
        typed = text.Length > 9 ? typed : text;
        UIGame40Root.GetInstance().SetNumOrBet(typed.Length > 0 ? int.Parse(typed) : 0);
    }
}
