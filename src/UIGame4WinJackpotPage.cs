using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The jackpot win: the amount, who won it (the local player or another), closing by itself.</summary>
public class UIGame4WinJackpotPage : MonoBehaviour
{
    [SerializeField] private Text mContentText;
    [SerializeField] private Text mOwnerText;
    [SerializeField] private Button mCloseMask;

    private void Awake()
    {
        mCloseMask.onClick.AddListener(Close);
    }

    /// <summary>Shows pWin for pTime seconds; pPlayer is the local player's seat, named when its id is the owner's.</summary>
    public void SetJackpotValue(long pWin, float pTime, long pOwnerId, UIGame4Player pPlayer)
    {
        mContentText.text = UtilityMethodCollection.ToMoneyString((double)pWin);
        mOwnerText.text = pPlayer != null && pPlayer.GetID() == pOwnerId.ToString() ? pPlayer.GetName() : pOwnerId.ToString();
        StopAllCoroutines();
        StartCoroutine(CloseAfter(pTime));
    }

    IEnumerator CloseAfter(float pTime)
    {
        yield return new WaitForSeconds(pTime);
        Close();
    }

    private void Close()
    {
        PageManager.ClosePage(gameObject.name);
    }
}
