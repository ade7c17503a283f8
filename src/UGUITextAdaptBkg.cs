/*
 * Keeps a Text rect and a background rect sized to the text along one axis. Awake caches the Text,
 * and Start fixes the gap between the background and text minimum sizes. Update polls the text's
 * preferred size on a real-time interval and resizes both rects when it has moved past a small
 * threshold. The other axis of each rect is always set to its configured minimum.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 文本背景自适应
/// </summary>
[RequireComponent(typeof(Text))]
[RequireComponent(typeof(RectTransform))]
[AddComponentMenu("UI/背景根据字体自适应", 777)]
public class UGUITextAdaptBkg : MonoBehaviour {
    /// <summary>
    /// 最小的文字框横向的宽度
    /// </summary>
    [SerializeField, Tooltip("最小的文字框宽度")] private float m_MinTextWidthSize = 80;
    /// <summary>
    /// 最小的文字框竖向的高度
    /// </summary>
    [SerializeField, Tooltip("最小的文字框高度")] private float m_MinTextHeightSize = 24;
    /// <summary>
    /// 最小对印外力背景框的横向宽度
    /// </summary>
    [SerializeField, Tooltip("最小的文字背景宽度")] private float m_MinBkgWidthSize = 100;
    /// <summary>
    /// 最小对印外力背景框的竖向的高度
    /// </summary>
    [SerializeField, Tooltip("最小的文字背景宽度")] private float m_MinBkgHeightSize = 24;

    [SerializeField, Range(0f, 1f), Tooltip("监控宽度变化的时间间隔")]
    private float m_MonitorTime = 0.5f;
     [SerializeField, Tooltip("文字框横向/竖向扩张")]
     private AdaptDirection m_CurExpanDirectionType = AdaptDirection.Horizontal;
    /// <summary>
    /// 背景框的横向自适应跟随UI
    /// </summary>
    [SerializeField] private RectTransform m_bkgRectTf;

    private Text m_CurText;
    private RectTransform m_CurRectTf;

    private float m_CurTime;
    /// <summary>
    /// Background size minus text size along the adapting axis, taken from the minimums: 100 − 80 =
    /// 20 horizontally and 24 − 24 = 0 vertically with the defaults. It is computed once in Start,
    /// so later edits to the minimums or the direction do not change it.
    /// </summary>
    private float m_BkgOffsetValue;

    void Update()
    {
        // Uses realtimeSinceStartup, so the polling interval keeps running while Time.timeScale is
        // 0.
        if (m_CurTime < Time.realtimeSinceStartup)
        {
            m_CurTime = Time.realtimeSinceStartup + m_MonitorTime;
            if (m_CurExpanDirectionType == AdaptDirection.Horizontal)
            {
                var expectTextWidthValue = m_CurText.preferredWidth;
                // Comparing against the current size means that after one resize nothing is
                // written again until the text changes. Differences of 0.0375 or less are ignored.
                if (Mathf.Abs(expectTextWidthValue - m_CurText.rectTransform.sizeDelta.x) > 0.0375f)
                {
                    // Text that fits within the minimum snaps both rects to their minimum sizes.
                    if (expectTextWidthValue <= m_MinTextWidthSize)
                    {
                        m_CurText.rectTransform.sizeDelta =
                                new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
                        m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
                    }
                    else
                    {
                        m_CurText.rectTransform.sizeDelta = new
                                Vector2(expectTextWidthValue, m_MinTextHeightSize);
                        // For example, a preferred width of 150 gives a 150×24 text rect and a
                        // 170×24 background with the defaults.
                        m_bkgRectTf.sizeDelta = new
                                Vector2(expectTextWidthValue + m_BkgOffsetValue, m_MinBkgHeightSize);

                    }
                }
            }
            else
            {
                var expectTextHeightValue = m_CurText.preferredHeight;
                if (Mathf.Abs(expectTextHeightValue - m_CurText.rectTransform.sizeDelta.y) > 0.0375f)
                {
                    if (expectTextHeightValue <= m_MinTextHeightSize)
                    {
                        m_CurText.rectTransform.sizeDelta =
                                new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
                        m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
                    }
                    else
                    {
                        m_CurText.rectTransform.sizeDelta = new
                                Vector2(m_MinTextWidthSize, expectTextHeightValue);
                        m_bkgRectTf.sizeDelta = new
                                Vector2(m_MinBkgWidthSize, expectTextHeightValue + m_BkgOffsetValue);

                    }
                }
            }
        }
    }

    void Awake()
    {
        m_CurText = GetComponent<Text>();
        m_CurRectTf = GetComponent<RectTransform>();
    }

    void Start()
    {
        // Setting the next check time to now makes the first size check happen on the first
        // Update.
        m_CurTime = Time.realtimeSinceStartup;

        if (m_CurExpanDirectionType == AdaptDirection.Horizontal)
        {
            m_BkgOffsetValue = m_MinBkgWidthSize - m_MinTextWidthSize;
        }
        else
        {
            m_BkgOffsetValue = m_MinBkgHeightSize - m_MinTextHeightSize;
        }
    }


    enum AdaptDirection {
        Horizontal,
        Vertical
    }
}
