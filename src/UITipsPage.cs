using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A short tip that closes itself after the time it is shown for.</summary>
public class UITipsPage : MonoBehaviour
{
    [SerializeField] Text mTipsText;

    public void ShowUITips(string text, float seconds)
    {
        mTipsText.text = text;
        StopAllCoroutines();
        StartCoroutine(CloseAfter(seconds));
    }

    IEnumerator CloseAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        PageManager.ClosePage(gameObject.name);
    }
}
