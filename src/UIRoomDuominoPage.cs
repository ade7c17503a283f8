using UnityEngine;

/// <summary>The domino room page (game 5): here only the coin choice that the chips skin switch pushes.</summary>
public class UIRoomDuominoPage : MonoBehaviour
{
    /// <summary>The coin choice the page enters rooms with.</summary>
    public string mCustomCoin;

    public void OnCustomCoinClick(string coin)
    {
        mCustomCoin = coin;
    }
}
