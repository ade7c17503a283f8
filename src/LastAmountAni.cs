using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One digit of the last-amount counter: it rolls upward from one digit to the next.</summary>
public class LastAmountAni : MonoBehaviour
{
    [SerializeField]
    private Text mNum;

    private const float RollTime = 1f;
    private int digit;
    private Tweener roll;
    private Action onEnd;

    /// <summary>Stops the roll; show keeps the digit (shown for a roll's time), otherwise it is cleared.</summary>
    public void InitPos(bool show = false)
    {
        if (roll != null)
        {
            roll.Kill();
        }
        mNum.text = string.Empty;
        if (show)
        {
            PlayAni(digit, digit);
        }
    }

    public void SetPos(int x)
    {
        ((RectTransform)transform).anchoredPosition = new Vector2(x, 0);
    }

    /// <summary>Rolls from one digit up to the other, past 9 to 0 when it is lower.</summary>
    public void PlayAni(int from, int to)
    {
        long step = 0;
        roll = DOTween.To(() => step, v => { step = v; mNum.text = ((from + v) % 10).ToString(); }, (to - from + 10) % 10, RollTime)
            .OnComplete(delegate { digit = to; mNum.text = to.ToString(); if (onEnd != null) onEnd(); });
        mNum.text = from.ToString();
    }

    /// <summary>What runs when this digit's roll ends.</summary>
    public void InitPosBeseMax(Action end)
    {
        onEnd = end;
    }

    public void InitNumhold(Action end)
    {
        onEnd -= end;
    }
}
