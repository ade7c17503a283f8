/// <summary>The hand description of the Texas table: the best type the hole cards make with the board (cards as TransTexasSprite numbers them).</summary>
public static class TransTexasData
{
    /// <summary>The type's text (KEY_GAME4_CARDTYPE_0 high card … 9 royal flush), empty without cards.</summary>
    public static string TransTypeStringSource(int[] handCards, int[] publicCards)
    {
        if (handCards == null || handCards.Length == 0)
        {
            return string.Empty;
        }
        return LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME4_CARDTYPE_0 + TransType(handCards, publicCards));
    }

    /// <summary>0 high card, 1 pair, 2 two pair, 3 three of a kind, 4 straight, 5 flush, 6 full house, 7 four of a kind, 8 straight flush, 9 royal flush.</summary>
    public static int TransType(int[] handCards, int[] publicCards)
    {
        int[] rankCount = new int[13];
        int[] suitCount = new int[4];
        int[] suitRanks = new int[4];
        foreach (int[] list in new[] { handCards, publicCards ?? new int[0] })
        {
            foreach (int card in list)
            {
                rankCount[card % 13]++;
                suitCount[card / 13 % 4]++;
                suitRanks[card / 13 % 4] |= 1 << (card % 13);
            }
        }
        int flushRanks = 0;
        for (int s = 0; s < 4; s++)
        {
            if (suitCount[s] >= 5) flushRanks = suitRanks[s];
        }
        int straightFlushTop = StraightTop(flushRanks);
        if (straightFlushTop == 12) return 9;
        if (straightFlushTop >= 0) return 8;
        int pairs = 0, threes = 0, fours = 0, ranks = 0;
        for (int r = 0; r < 13; r++)
        {
            if (rankCount[r] == 4) fours++;
            else if (rankCount[r] == 3) threes++;
            else if (rankCount[r] == 2) pairs++;
            if (rankCount[r] > 0) ranks |= 1 << r;
        }
        if (fours > 0) return 7;
        if (threes > 0 && (pairs > 0 || threes > 1)) return 6;
        if (flushRanks != 0) return 5;
        if (StraightTop(ranks) >= 0) return 4;
        if (threes > 0) return 3;
        if (pairs > 1) return 2;
        return pairs;
    }

    /// <summary>The top rank of the highest five in a row in a rank mask (the ace also counts below the 2), or -1.</summary>
    private static int StraightTop(int ranks)
    {
        int withLowAce = (ranks << 1) | ((ranks >> 12) & 1);
        for (int top = 12; top >= 3; top--)
        {
            int five = 0x1F << (top - 3);
            if ((withLowAce & five) == five) return top;
        }
        return -1;
    }
}
