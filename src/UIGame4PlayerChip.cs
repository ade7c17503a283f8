using DG.Tweening;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The chips a seat leaves on the table when its player is gone from the hand (shown without a poker view).</summary>
public class UIGame4PlayerChip : MonoBehaviour
{
    [SerializeField] private Text mChipText;

    public void Init()
    {
        HideChip();
    }

    /// <summary>Shows the amount, at once or growing in.</summary>
    public void SetChip(BetState pState, long pChip, bool isImmediately)
    {
        gameObject.SetActive(true);
        mChipText.text = UtilityMethodCollection.ToMoneyString((double)pChip);
        transform.localScale = isImmediately ? Vector3.one : Vector3.zero;
        if (!isImmediately)
        {
            transform.DOScale(Vector3.one, 0.3f);
        }
    }

    public void HideChip()
    {
        mChipText.text = string.Empty;
        gameObject.SetActive(false);
    }
}
