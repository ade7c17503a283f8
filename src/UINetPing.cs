/*
 * Measures the round-trip time to a configured address and shows it as a signal-strength sprite.
 * OnEnable takes the first ip entry from GameManager's config, stores it in mCurIp, creates a Ping
 * and starts the PingIp coroutine. Every mCurFlashingRate seconds the coroutine checks the Ping.
 * Once it has finished, the time goes to mCurPing and UpdateNetPing, and a new Ping replaces the
 * old one. OnDisable stops the coroutine and destroys the current Ping.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 网络状态
/// </summary>
public class UINetPing : MonoBehaviour
{
    /// <summary>
    /// 网络状态图片
    /// </summary>
    [SerializeField]
    private Sprite[] mSpriteArray;

    [SerializeField]
    private Image mNetImage;

    private Ping mPing;

    private bool mIsPing = true;

    /// <summary>
    /// 当前闪动频率 单位  秒
    /// </summary>
    private int mCurFlashingRate = 1;

    /// <summary>
    /// Last completed ping time in milliseconds, as read from Ping.time; stays 0 until the first
    /// ping finishes.
    /// </summary>
    public int mCurPing=0;

    public string mCurIp = string.Empty;

    private int mLevel1 = 110;

    private int mLevel2 = 220;

    private int mLevel3 = 330;

    private int mLevel4 = 460;

    /// <summary>
    /// Polls the Ping object every mCurFlashingRate seconds; once isDone, its time is shown and a
    /// new Ping to the same ip replaces it.
    /// </summary>
    private IEnumerator PingIp()
    {
        while (mIsPing)
        {
            yield return new WaitForSeconds(mCurFlashingRate);

            // An unfinished ping is simply checked again on the next wait, so slow replies delay
            // the update rather than being dropped.
            if (mPing.isDone)
            {
                mCurPing = mPing.time;

                this.UpdateNetPing(mPing.time);
                mPing.DestroyPing();
                // A fresh Ping is needed for each measurement; mCurIp is kept from OnEnable so the
                // same address is reused.
                mPing = new Ping(mCurIp);
            }
        }
    }

    private void OnDestroy()
    {
        mSpriteArray = null;
        mNetImage = null;
    }

    /// <summary>
    /// Maps a time to levels 4 (best) down to 1: 80 gives 4, 150 gives 3, 300 gives 2 and anything
    /// above 330 gives 1.
    /// </summary>
    private int GetCurPingLevel(int pingTime)
    {
        if (pingTime <= mLevel1)
        {
            return 4;
        }
        else if (pingTime <= mLevel2 && pingTime > mLevel1)
        {
            return 3;
        }
        else if (pingTime <= mLevel3 && pingTime > mLevel2)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }

    public void UpdateNetPing(int pingTime)
    {
        int level = GetCurPingLevel(pingTime);
        // The level is used directly as the array index, so mSpriteArray needs at least five
        // entries; index 0 is never chosen here.
        mNetImage.sprite = mSpriteArray[level];
    }

    private void OnDisable()
    {
        // OnEnable starts a new Ping and loop.
        StopAllCoroutines();
        if (mPing != null)
        {
            mPing.DestroyPing();
        }
    }

    private void OnEnable()
    {
        JosnConfigData josnConfig = GameManager.GetInstance().josnConfigData;
        if (josnConfig != null)
        {
            var ipsList = josnConfig.ip_data;
            // With no config or an empty ip list, no Ping and no coroutine start, and the image
            // keeps its current sprite.
            if (ipsList != null && ipsList.Count > 0)
            {
                var curIpData = ipsList[0];

                mCurIp = curIpData.ip;

                mPing = new Ping(curIpData.ip);
                StartCoroutine(PingIp());
            }
        }
    }

    private void Update()
    {
    }

}
