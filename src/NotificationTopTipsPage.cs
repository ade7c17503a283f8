/*
 * Slides a top notification banner into view and back out, then closes its page through
 * PageManager. Show starts the slide-in and arms a five-second timer. Update slides the banner out
 * when that timer expires, and the close button does the same at once. The button listener is
 * added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NotificationTopTipsPage : MonoBehaviour {

    [SerializeField] private Button mCloseButton;
    [SerializeField] private Text mContentText;
    [SerializeField] private Image mRootImage;

    /// <summary>
    /// A negative value means no auto-close is pending, and Update checks for a value of zero or
    /// more.
    /// </summary>
    private float closeTime = -1;

    public void Show(string content) {
        // The timer uses real time, so the deadline does not change when Time.timeScale changes.
        closeTime = Time.realtimeSinceStartup + 5;
        mContentText.text = content;
        // This is the negated height, so the banner moves down by its own size; a height of 120
        // gives an anchored Y of -120.
        float endY = mRootImage.rectTransform.sizeDelta.y * -1;
        var tweener = mRootImage.rectTransform.DOAnchorPosY(endY, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        tweener.OnComplete(() => {
        });
    }

    void Update() {
        if (closeTime >= 0 && Time.realtimeSinceStartup > closeTime) {
            // The timer is cleared before the tween starts so the slide-out is triggered only
            // once.
            closeTime = -1;
            var tweener = mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
            tweener.OnComplete(() => {
                PageManager.ClosePage(PageManager.NotificationTopTipsPagePath);
            });
        }
    }

    void OnDisable() {
        mCloseButton.onClick.RemoveListener(OnButtonCloseClick);
    }

    void OnButtonCloseClick() {
        SoundManager.GetInstance().PlaySound(SoundManager.BET_CLICK);
        var tweener = mRootImage.rectTransform.DOAnchorPosY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        tweener.OnComplete(() => {
            PageManager.ClosePage(PageManager.NotificationTopTipsPagePath);
        });
    }

    void OnEnable() {
        mCloseButton.onClick.AddListener(OnButtonCloseClick);
    }

    void OnDestroy() {
        mCloseButton = null;
        mContentText = null;
        mRootImage = null;
    }
}
