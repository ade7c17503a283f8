/*
 * Frame animation for an Image with a Yoyo mode in place of the ping-pong flag. Update moves
 * mIndex one step each 1/FPS seconds. At either end, Yoyo is checked before Loop and bounces even
 * when Loop is false; otherwise Loop wraps and a plain run stops. DrawFrame sets the sprite,
 * optional native size and callback. Play and AnimationBackForward only set the direction and
 * leave the frame and mode as they are.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimationPro : MonoBehaviour
{
    public delegate void EffectCallBack(int frameIndex);

    private Image mImage;

    private int mIndex;

    private float mTimer;

    public float FPS = 5f;

    public UISpriteAnimationPro.EffectCallBack curDelegete;

    public bool Foward = true;

    public List<Sprite> SpriteFrames;

    public bool IsPlaying;

    public bool AutoPlay;

    public bool Loop;

    public bool Yoyo;

    /// <summary>
    /// -1 by default, so no frame triggers a sound until SetAnimationPlayAudio is called.
    /// </summary>
    private int mCurSoundIndex = -1;

    private string mCurAudioStr = string.Empty;

    private bool mSetNativeSize = true;

    /// <summary>
    /// 总帧数
    /// </summary>
    public int FrameCount
    {
        get
        {
            return SpriteFrames.Count;
        }
    }

    /// <summary>
    /// 设置动画播放对应时间音效
    /// </summary>
    /// <param name="curSoundIndex">动画帧</param>
    /// <param name="curAudioStr">音效名字</param>
    public void SetAnimationPlayAudio(int curSoundIndex, string curAudioStr)
    {
        mCurSoundIndex = curSoundIndex;
        mCurAudioStr = curAudioStr;
    }

    /// <summary>
    /// 跳到最后一帧并停止
    /// </summary>
    public void MoveLast()
    {
        // An empty SpriteFrames gives -1 here and DrawFrame throws.
        mIndex = SpriteFrames.Count - 1;
        DrawFrame(mIndex);
        IsPlaying = false;
    }

    public void Pause()
    {
        IsPlaying = false;
    }

    public void SetColor(Color color)
    {
        if (this.mImage != null)
        {
            this.mImage.color = color;
        }
    }

    public void Play()
    {
        IsPlaying = true;
        // Keeps mIndex, so playback continues forward from whatever frame is shown.
        Foward = true;
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void Resume()
    {
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    /// <summary>
    /// 倒放
    /// </summary>
    public void AnimationBackForward()
    {
        IsPlaying = true;
        Foward = false;
    }

    private void DrawFrame(int index)
    {
        if (mImage == null)
        {
            mImage = GetComponent<Image>();
        }
        mImage.sprite = SpriteFrames[index];
        if (mSetNativeSize)
        {
            mImage.SetNativeSize();
        }
        if (curDelegete != null)
        {
            curDelegete(index);
        }
    }

    public void PlayFromStart()
    {
        mIndex = 0;
        DrawFrame(mIndex);
        Play();
    }

    /// <summary>
    /// 序列帧动画停止
    /// </summary>
    public void Stop()
    {
        mIndex = 0;
        DrawFrame(mIndex);
        IsPlaying = false;
    }

    private void Start()
    {
        if (AutoPlay)
        {
            Play();
        }
        else
        {
            IsPlaying = false;
        }
    }

    private void Update()
    {
        if (!IsPlaying || FrameCount == 0)
        {
            return;
        }
        mTimer += Time.deltaTime;
        if (mTimer > 1f / FPS)
        {
            // Resetting to 0 drops leftover time; at FPS 5 a frame advances once more than 0.2 s
            // has built up.
            mTimer = 0f;
            //播放到指定帧时播放对应音效
            if (mIndex == mCurSoundIndex)
            {
                SoundManager.GetInstance().PlaySound(mCurAudioStr);
            }
            if (Foward)
            {
                mIndex++;
            }
            else
            {
                mIndex--;
            }
            if (mIndex >= FrameCount)
            {
                if (Yoyo)
                {
                    // Clamped so that a single frame stays on frame 0.
                    mIndex = Mathf.Max(FrameCount - 2, 0);
                    Foward = false;
                }
                else if (Loop)
                {
                    mIndex = 0;
                }
                else
                {
                    // Stops without redrawing, leaving the last frame reached visible.
                    IsPlaying = false;
                    return;
                }
            }
            else if (mIndex < 0)
            {
                if (Yoyo)
                {
                    // Index -1 becomes 1, or 0 when there is only one frame, and playback turns
                    // forward again.
                    mIndex = Mathf.Min(1, FrameCount - 1);
                    Foward = true;
                }
                else if (Loop)
                {
                    mIndex = FrameCount - 1;
                }
                else
                {
                    IsPlaying = false;
                    return;
                }
            }
            DrawFrame(mIndex);
        }
    }

    private void Awake()
    {
        mImage = GetComponent<Image>();
    }

    /// <summary>
    /// Draws frame 0 at once and sets AutoPlay, so a later Start calls Play again without moving
    /// the frame.
    /// </summary>
    public void Init(bool setNativeSize = true)
    {
        mSetNativeSize = setNativeSize;
        mIndex = 0;
        DrawFrame(mIndex);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
    }
}
