/*
 * Plays a live video stream through the UniversalMediaPlayer on the same object and shows it on a
 * RawImage, with a placeholder "wait" texture while loading. MyStart must run before anything else
 * here, because it caches the player and image and wires the three buttons. The play and refresh
 * actions restart playback and show a network tip for three seconds through a coroutine. The
 * live-stream button slides a video control panel in, and Update slides it back out after ten
 * seconds of real time. Each frame, Update also shows the live-off info whenever nothing is
 * playing and no wait texture is shown, and asks UIGame8Root to show the live-off room while it is
 * visible.
 */
#pragma warning disable
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(UMP.UniversalMediaPlayer))]
public class UILotteryLiveStream : MonoBehaviour {
    [SerializeField]
    private GameObject m_LiveOffInfoGo;
    [SerializeField]
    private GameObject m_NetTipsRootGo;
    [SerializeField]
    private Button m_VedioPlayButton;
    [SerializeField]
    private Button m_VedioRefreshButton;
    [SerializeField]
    private Button m_LiveStreamButtom;
    [SerializeField]
    private RectTransform m_MoveVideoRoot;
    [SerializeField]
    private Texture2D m_WaiteTexture;

    private UMP.UniversalMediaPlayer m_UMPPlayer;
    private RawImage m_RawImage;

    /// <summary>
    /// True while the RawImage was last given m_WaiteTexture; Update treats this like playing and
    /// keeps the live-off info hidden.
    /// </summary>
    private bool IsShowWaiteTexture;

    /// <summary>
    /// Realtime deadline, in seconds since startup, after which Update hides the video button
    /// panel.
    /// </summary>
    private float CurButtonShowTime;
    private bool IsVedioButtonShow;
    private Tweener VideoButtonTweener;
    private Coroutine ShowNetTipsCor;

    /// <summary>
    /// Starts true so that the first Update either hides m_LiveOffInfoGo or keeps the live-off
    /// state, depending on playback and the wait texture.
    /// </summary>
    private bool IsShowLiveOffText = true;

    /// <summary>
    /// Seconds the video button panel stays visible after being slid in.
    /// </summary>
    private readonly float VedioButtonShowTime = 10f;
    /// <summary>
    /// Local X offset at which the video button panel is out of view; 0 is its shown position.
    /// </summary>
    private readonly float VideoButtonHideX = 60f;

    private float ShowTweenTime = 0.3f;
    private float WaitTipsShowTime = 3f;

    /// <summary>
    /// Stops the player and the tip coroutine and drops the button listeners added in MyStart.
    /// </summary>
    void OnDestroy()
    {
        m_VedioPlayButton.onClick.RemoveAllListeners();
        m_VedioRefreshButton.onClick.RemoveAllListeners();
        m_LiveStreamButtom.onClick.RemoveAllListeners();
        if (m_UMPPlayer != null)
        {
            m_UMPPlayer.Stop();
        }
        m_UMPPlayer = null;
        m_VedioPlayButton = null;
        m_VedioRefreshButton = null;
        m_LiveStreamButtom = null;
        if (ShowNetTipsCor != null)
        {
            StopCoroutine(ShowNetTipsCor);
        }
        ShowNetTipsCor = null;
    }

    /// <summary>
    /// On pause the stream is stopped and the image is cleared, and the wait flag is reset so
    /// Update can show the live-off info.
    /// </summary>
    internal void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
            IsShowWaiteTexture = false;
        }
    }

    internal void MyStart()
    {
        m_UMPPlayer = GetComponent<UMP.UniversalMediaPlayer>();
        m_RawImage = GetComponent<RawImage>();
        // Places the play button's parent at the hidden offset so the panel starts out of view,
        // matching IsVedioButtonShow being false.
        m_VedioPlayButton.transform.parent.localPosition = new Vector2(VideoButtonHideX, 0f);
        m_VedioPlayButton.onClick.AddListener(OnVedioPlayButton);
        m_VedioRefreshButton.onClick.AddListener(OnVedioRefreshButton);
        m_LiveStreamButtom.onClick.AddListener(OnLiveStreamButton);
        m_NetTipsRootGo.SetActive(false);
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    /// <summary>
    /// Stopping before Play restarts the stream from scratch; the wait texture is assigned after
    /// Play and keeps the live-off info hidden.
    /// </summary>
    void OnVedioRefreshButton()
    {
        ShowWaitTip();
        m_UMPPlayer.Stop();
        m_RawImage.enabled = true;
        m_UMPPlayer.Play();
        m_RawImage.texture = m_WaiteTexture;
        IsShowWaiteTexture = true;
    }

    /// <summary>
    /// Toggles playback: a playing stream is stopped and the image disabled, otherwise playback
    /// starts behind the wait texture and tip.
    /// </summary>
    void OnVedioPlayButton()
    {
        if (m_UMPPlayer.IsPlaying())
        {
            m_UMPPlayer.Stop();
            m_RawImage.texture = null;
            m_RawImage.enabled = false;
            IsShowWaiteTexture = false;
        }
        else
        {
            ShowWaitTip();
            m_UMPPlayer.Play();
            m_RawImage.enabled = true;
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    IEnumerator HideNetTip()
    {
        m_NetTipsRootGo.SetActive(true);
        yield return new WaitForSeconds(WaitTipsShowTime);
        m_NetTipsRootGo.SetActive(false);
        // Cleared at the end so ShowWaitTip and OnDestroy do not try to stop a coroutine that has
        // already finished.
        ShowNetTipsCor = null;
    }

    void ShowVideoButton(float targetX)
    {
        // Any running slide is killed first so two tweens never move the panel at once.
        if (VideoButtonTweener != null)
        {
            VideoButtonTweener.Kill();
            VideoButtonTweener = null;
        }
        VideoButtonTweener = m_MoveVideoRoot.DOLocalMoveX(targetX, ShowTweenTime)
            .OnComplete(delegate { m_MoveVideoRoot.localPosition = new Vector2(targetX, 0f); });
    }

    void OnLiveStreamButton()
    {
        if (IsVedioButtonShow)
        {
            ShowVideoButton(VideoButtonHideX);
            IsVedioButtonShow = false;
        }
        else
        {
            ShowVideoButton(0f);
            IsVedioButtonShow = true;
            // For example, shown at realtime 100 s, the panel is hidden by Update once realtime
            // passes 110 s.
            CurButtonShowTime = Time.realtimeSinceStartup + VedioButtonShowTime;
        }
    }

    void ShowLiveOffRoom()
    {
        if (UIGame8Root.Get() != null)
        {
            UIGame8Root.Get().ShowLiveOffRoom();
        }
    }

    void ShowWaitTip()
    {
        if (ShowNetTipsCor != null)
        {
            StopCoroutine(ShowNetTipsCor);
        }
        ShowNetTipsCor = StartCoroutine(HideNetTip());
    }

    /// <summary>
    /// Only a URL that differs from the current VideoPath switches media and restarts through the
    /// refresh path; the same URL again does nothing.
    /// </summary>
    internal void SetLiveData(string url, bool isPlay)
    {
        if (m_UMPPlayer.VideoPath.CompareTo(url) != 0)
        {
            m_UMPPlayer.ChangeMediaPlayer(url, isPlay);
            OnVedioRefreshButton();
        }
    }


    /// <summary>
    /// Regaining focus resumes playback behind the wait texture, pairing with OnApplicationPause
    /// stopping it.
    /// </summary>
    void OnApplicationFocus(bool focused)
    {
        if (focused)
        {
            m_UMPPlayer.Play();
            m_RawImage.texture = m_WaiteTexture;
            IsShowWaiteTexture = true;
        }
    }

    void Update()
    {
        if (IsVedioButtonShow)
        {
            if (CurButtonShowTime < Time.realtimeSinceStartup)
            {
                IsVedioButtonShow = false;
                ShowVideoButton(VideoButtonHideX);
            }
        }

        if (m_UMPPlayer != null && m_LiveOffInfoGo != null)
        {
            // Hide only when the info is currently shown, and show only when it is hidden, so
            // SetActive is called on state changes rather than every frame.
            if ((m_UMPPlayer.IsPlaying() && IsShowLiveOffText) || (IsShowLiveOffText && IsShowWaiteTexture))
            {
                m_LiveOffInfoGo.SetActive(false);
                IsShowLiveOffText = false;
            }
            else if (!m_UMPPlayer.IsPlaying() && !IsShowLiveOffText && !IsShowWaiteTexture)
            {
                m_LiveOffInfoGo.SetActive(true);
                IsShowLiveOffText = true;
            }

            // While the live-off info is shown, the room request repeats on every frame.
            if (IsShowLiveOffText)
            {
                ShowLiveOffRoom();
            }
        }
    }
}
