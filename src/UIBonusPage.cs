/*
 * Runs a page with back and share buttons. Listeners are added in OnEnable and removed in
 * OnDisable, so each enable cycle holds one registration per button. Share only plays a click
 * sound and logs; back plays the back sound and closes the page through PageManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBonusPage : MonoBehaviour
{
    [SerializeField]
    Button mBackButton;
    [SerializeField]
    Button mShareButton;

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackBtnClick);
        mShareButton.onClick.RemoveListener(OnShareBtnClick);
    }
    
    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackBtnClick);
        mShareButton.onClick.AddListener(OnShareBtnClick);
    }

    void Start()
    {
    }

    private void OnDestroy()
    {
        mBackButton = null;
        mShareButton = null;
    }

    public void OpenThisView()
    {
    }

     void OnShareBtnClick()
    {
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        Debug.Log("分享");
    }

     void OnBackBtnClick()
    {
        Debug.Log("关闭Bonus");
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
        PageManager.ClosePage(PageManager.BonusPagePath);
    }
}
