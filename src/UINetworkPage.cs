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
        this.mCurTime = Time.time;
    }

    private void Update()
    {
        // mCurTime is set only in Start, so after 3 seconds this fires on every frame.
        if (Time.time - this.mCurTime > 3f)
        {
            Debug.LogError("abc");
            mn.bax(mn.sm, false);
        }
    }
}
