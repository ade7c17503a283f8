/*
 * Classifies a four-card hand into one of four winning types and returns that type's localized
 * name. judge checks the card count and turns the key from JudgeCardsGenre into text.
 * JudgeCardsGenre splits each card number into a tens digit and a units digit and stores them in
 * the static CardDigits table, which the is_ predicates and getDigitTotal then read. That table is
 * shared by every call and is rebuilt at the start of each JudgeCardsGenre call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 点牌牌型的判断
/// </summary>
public class CardTypeJudgeLogic{

    private const int Originalcardlength = 4;

    private static List<int> _cardsList = new List<int>();

    private static List<int> indexfour = new List<int>();
    private static List<int> indexthree = new List<int>();
    private static List<int> indextwo = new List<int>();
    private static int[,] CardDigits = new int[Originalcardlength, 2];

    /// <summary>
	/// 判断点牌的牌型
	/// </summary>
	public static string judge(int[] originalcard)
    {
        // Any other count returns an empty string without classifying. KEY_NONE also gives an
        // empty string, so a caller cannot tell the two cases apart.
        if (originalcard.Length != Originalcardlength)
        {
            Debug.LogError("CardTypeJudgeLogic : Error cards count: " + originalcard.Length);
            return string.Empty;
        }

        string output = string.Empty;
        var locKey = JudgeCardsGenre(originalcard);
        if (locKey == KEY.KEY_NONE)
        {
            return string.Empty;
        }
        else
        {
            output = LMMonoSingleton<LocManager>.GetInstance().GetText(locKey);
        }

        return output;
    }

    private static bool is_six_god()
    {
        for (int i = 0; i < Originalcardlength; i++)
        {
            // A card such as 42 or 15 passes (4+2, 1+5), and all four cards must pass.
            if (CardDigits[i, 0] + CardDigits[i, 1] != 6)
            {
                return false;
            }
        }
        return true;
    }

    private static bool is_shuang()
    {
        for (int i = 0; i < Originalcardlength; i++)
        {
            // Passes only when every card shows the same digit twice, such as 33 or 55.
            if (CardDigits[i, 0] != CardDigits[i, 1])
            {
                return false;
            }
        }
        return true;
    }


    private static bool is_big_series()
    {
        // For example, 65, 56, 66 and 65 give 11+11+12+11 = 45, which reaches 39.
        return (getDigitTotal(true) >= 39);
    }

    private static bool is_small_series()
    {
        // For example, 01, 12, 10 and 02 give 1+3+1+2 = 7, which stays within 9.
        return (getDigitTotal(false) <= 9);
    }

    private static int getDigitTotal(bool skipDoubleZero)
    {
        int total = 0;
        for (int i = 0; i < Originalcardlength; i++)
        {
            if (CardDigits[i, 0] == 0 && CardDigits[i, 1] == 0 && skipDoubleZero)
            {
                continue;
            }
            total = total + CardDigits[i, 0] + CardDigits[i, 1];
        }
        return total;
    }

    // 判断类型 - 六鬼之王，双龙，大顺子，小顺子
    public static KEY JudgeCardsGenre(int[] Outcardnum)
    {

        for (int i = 0; i < Originalcardlength; i++)
        {
            CardDigits[i, 1] = 0;
            CardDigits[i, 0] = 0;
        }
        _cardsList.Clear();
        indexfour.Clear();
        indexthree.Clear();
        indextwo.Clear();
        if (Outcardnum != null)
        {
            for (int i = 0; i < Outcardnum.Length; i++)
            {
                _cardsList.Add(Outcardnum[i]);
            }
        }

        // Only the first four entries are read, so the array needs at least four. The checks below
        // run in a fixed order and the first match wins: four cards of 33 are both six-god and
        // twins, and they are reported as six-god.
        for (int i = 0; i < Originalcardlength; i++)
        {
            CardDigits[i, 1] = Outcardnum[i] % 10;
            // For example, 42 stores 4 and 2. For 123 the hundreds digit is dropped, leaving 2 and
            // 3.
            CardDigits[i, 0] = Outcardnum[i] / 10 % 10;
        }

        //六鬼之王在其他类型之前判断
        if (is_six_god())
            return KEY.KEY_GAME5_WIN_TYPE_SIX_GOD;
        else if (is_shuang())
            return KEY.KEY_GAME5_WIN_TYPE_TWIN_SERIES;
        else if (is_big_series())
            return KEY.KEY_GAME5_WIN_TYPE_BIG_SERIES;
        else if (is_small_series())
            return KEY.KEY_GAME5_WIN_TYPE_SMALL_SERIES;
        else
            return KEY.KEY_NONE;

    }
}
