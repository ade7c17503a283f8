using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A seat's talk bubble: an emoji from the sprite group by its number, shown for a while.</summary>
public class UIGame4Talk : MonoBehaviour
{
    [SerializeField] private Image mEmojImage;

    /// <summary>pIsDefault hides the bubble; otherwise pIconName is the emoji's number in pSprite.</summary>
    public void ShowSpriteTalk(bool pIsDefault, string pIconName, Sprite[] pSprite)
    {
        int index;
        StopAllCoroutines();
        if (pIsDefault || !int.TryParse(pIconName, out index) || index < 0 || index >= pSprite.Length)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        mEmojImage.sprite = pSprite[index];
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }
}
