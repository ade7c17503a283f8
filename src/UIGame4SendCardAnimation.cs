using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A seat's two hole cards: dealt face down, turned over (after a flip time), or taken away.</summary>
public class UIGame4SendCardAnimation : MonoBehaviour
{
    [SerializeField] private Image[] mCardImages;

    /// <summary>Takes the cards away.</summary>
    public void HideCards()
    {
        StopAllCoroutines();
        for (int i = 0; i < mCardImages.Length; i++)
        {
            mCardImages[i].gameObject.SetActive(false);
        }
    }

    /// <summary>The dealer's cards land face down.</summary>
    public void PlayGrub()
    {
        ShowCards(null, false, 0f);
    }

    /// <summary>The cards shown face down, or face up after pShowTime seconds of flip.</summary>
    public void ShowCards(int[] pCards, bool pFaceUp, float pShowTime)
    {
        StopAllCoroutines();
        for (int i = 0; i < mCardImages.Length; i++)
        {
            mCardImages[i].gameObject.SetActive(true);
            mCardImages[i].sprite = TransTexasSprite.TransTypeSprite(-1);
        }
        if (pFaceUp && pCards != null)
        {
            StartCoroutine(TurnOver(pCards, pShowTime));
        }
    }

    IEnumerator TurnOver(int[] pCards, float pShowTime)
    {
        if (pShowTime > 0)
        {
            yield return new WaitForSeconds(pShowTime);
        }
        for (int i = 0; i < mCardImages.Length && i < pCards.Length; i++)
        {
            mCardImages[i].sprite = TransTexasSprite.TransTypeSprite(pCards[i]);
        }
    }
}
