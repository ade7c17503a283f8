using UnityEngine;

/// <summary>
/// Cards of the Texas table: a card number 0-51 is suit * 13 + rank, suits ♦ ♥ ♣ ♠ (as
/// UIGame4ChatPage.CARD_TYPE_SHOW) and ranks 2 to A; its sprite is named like "A♠", a negative
/// number is the card's back.
/// </summary>
public static class TransTexasSprite
{
    private static readonly string[] RANKS = { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" };

    public static string TransTypeName(int card)
    {
        return card < 0 ? "back" : RANKS[card % 13] + UIGame4ChatPage.CARD_TYPE_SHOW[card / 13 % 4];
    }

    public static Sprite TransTypeSprite(int card)
    {
        return Resources.Load<Sprite>("Game4/Poker/" + TransTypeName(card));
    }
}
