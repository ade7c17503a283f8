/*
 * Every 3 seconds after Start, logs an error and opens the network tips page through PageManager;
 * all other lifecycle methods are empty.
 */
using UnityEngine;

/// <summary>
/// 网络访问页面
/// </summary>
public class UINetworkPage : MonoBehaviour
{
    private float mCurTime;

    public void InitData()
    {
    }

    public void OnBtnClose()
    {
    }

    private void OnDestroy()
    {
    }

    private void OnDisable()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        // Starting the clock here makes the first open wait a full 3 seconds.
        this.mCurTime = Time.time;
    }

    private void Update()
    {
        // Fires once every 3 seconds: mCurTime restarts the wait each time.
        if (Time.time - this.mCurTime > 3f)
        {
            this.mCurTime = Time.time;
            Debug.LogError("abc");
            PageManager.OpenPage(PageManager.NetTipsPagePath, false);
        }
    }
}
