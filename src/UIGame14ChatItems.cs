/*
 * Two items of the game-14 chat page. The emoji button sends its id to the page when tapped. The
 * move-log row splits an "icon?card,card" line into a head sprite, the card sprites and a text of
 * the card names.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>An emoji of the game-14 chat page; a tap sends its id.</summary>
public class UIGame14ChatEmotionItem : MonoBehaviour
{
    [SerializeField] private Image mImage;
    [SerializeField] private Button mButton;
    public UIGame14ChatPage mFather;

    public void SetItem(ChatEmojItem pItem, Sprite[] pSprites)
    {
        // An id at or past the sprite count leaves the image empty and does not index out of
        // range.
        mImage.sprite = pItem.mID < pSprites.Length ? pSprites[pItem.mID] : null;
        mButton.onClick.AddListener(delegate { mFather.OpenEmoJItem(gameObject, pItem.mID.ToString()); });
    }
}

/// <summary>A move-log row of played cards ("icon?card,card"): the player's head and the cards.</summary>
public class UIBig2CardItem : MonoBehaviour
{
    [SerializeField] private Image mHeadImage;
    [SerializeField] private Image[] mCardImages;
    [SerializeField] private Text mCardText;
    [HideInInspector]
    public int mCurNum;

    public void SetItem(string card, int num)
    {
        name = num.ToString();
        mCurNum = num;
        string[] part = card.Split('?');
        mHeadImage.sprite = PageManager.GetHeadSprite(int.Parse(part[0]));
        string[] cards = part[1].Split(',');
        string text = string.Empty;
        for (int i = 0; i < mCardImages.Length; i++)
        {
            // Extra images are hidden and extra cards are dropped, so three cards with five images
            // show images 0 to 2.
            mCardImages[i].gameObject.SetActive(i < cards.Length);
            if (i < cards.Length)
            {
                mCardImages[i].sprite = TransTexasSprite.TransTypeSprite(int.Parse(cards[i]));
                text += TransTexasSprite.TransTypeName(int.Parse(cards[i])) + " ";
            }
        }
        // Every name is followed by a space, so this trims the one after the last name.
        mCardText.text = text.TrimEnd();
    }
}
