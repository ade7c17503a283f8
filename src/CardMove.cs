using UnityEngine;

/// <summary>A card of the hand that SelectManager picks by sweep or tap.</summary>
public class CardMove : MonoBehaviour
{
    /// <summary>Whether the card is marked as picked in the sweep or tap under way.</summary>
    public bool isHandUp;

    public void HandUp(bool isUp)
    {
        isHandUp = isUp;
    }
}
