/*
 * Plays a frame-by-frame animation on an Image from SpriteFrames. Update builds up time and, once
 * each 1/FPS seconds, moves mIndex one step forward or back. At either end the animation wraps,
 * bounces or stops, depending on Loop and startToEndToStart. DrawFrame then sets the sprite,
 * optionally resizes to native size and calls curDelegete. Play, PlayBackward, Init and
 * InitPingPong choose the direction and mode. Stop, MoveLast and PlayFromStart jump to an end
 * frame. A sound can be tied to one frame through SetAnimationPlayAudio.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UISpriteAnimation : MonoBehaviour
{
    private Image mImage;

    private int mIndex;

    private float mTimer;

    public float FPS = 5f;

    public UISpriteAnimation.EffectCallBack curDelegete;

    public bool Foward = true;

    public List<Sprite> SpriteFrames;

    public bool IsPlaying;

    /// <summary>
    /// -1 by default, so no sound plays until SetAnimationPlayAudio chooses a frame.
    /// </summary>
    private int mCurSoundIndex = -1;

    private string mCurAudioStr = string.Empty;

    private bool mSetNativeSize = true;

    /// <summary>
    /// 从头循环播放【开头结尾】【结尾开头】
    /// </summary>
    public bool startToEndToStart;


    public bool AutoPlay;

    public bool Loop;

    public void Pause()
    {
        IsPlaying = false;
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public void Resume()
    {
        // Unlike Play, Resume keeps the current direction, frame and bounce mode.
        if (!IsPlaying)
        {
            IsPlaying = true;
        }
    }

    private void Awake()
    {
        mImage = GetComponent<Image>();
    }

    private void DrawFrame(int index)
    {
        if (mImage == null)
        {
            mImage = GetComponent<Image>();
        }
        // index must be within SpriteFrames; the callback receives it after the sprite is set.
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

    public void PlayBackward()
    {
        IsPlaying = true;
        Foward = false;
        startToEndToStart = false;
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

    public int FrameCount
    {
        get
        {
            return SpriteFrames.Count;
        }
    }

    /// <summary>
    /// 序列帧动画停止
    /// </summary>
    public void Stop()
    {
        // Draws frame 0 at once, so SpriteFrames must not be empty or the list indexer throws.
        mIndex = 0;
        DrawFrame(mIndex);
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
        Foward = true;
        startToEndToStart = false;
    }

    public void Init(bool setNativeSize = true)
    {
        mSetNativeSize = setNativeSize;
        mIndex = 0;
        DrawFrame(mIndex);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = false;
    }

    public void PlayFromStart()
    {
        mIndex = 0;
        DrawFrame(mIndex);
        Play();
    }

    public void MoveLast()
    {
        // With an empty SpriteFrames the index becomes -1 and DrawFrame throws.
        mIndex = SpriteFrames.Count - 1;
        DrawFrame(mIndex);
        IsPlaying = false;
    }

    private void Update()
    {
        if (!IsPlaying || FrameCount == 0)
        {
            return;
        }
        mTimer += Time.deltaTime;
        // The timer resets to 0 rather than subtracting the interval, so leftover time is dropped;
        // an FPS of 0 gives an infinite interval and frames never advance.
        if (mTimer > 1f / FPS)
        {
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
                if (Loop)
                {
                    if (startToEndToStart)
                    {
                        // Bounce at the end: with 5 frames the index reaches 5 and is set to 3, so
                        // frame 4 is not shown twice; a single frame clamps to 0.
                        mIndex = FrameCount - 2;
                        if (mIndex < 0)
                        {
                            mIndex = 0;
                        }
                        Foward = !Foward;
                    }
                    else
                    {
                        mIndex = 0;
                    }
                }
                else
                {
                    // A non-looping run stops without redrawing, so the last frame reached stays
                    // on screen.
                    IsPlaying = false;
                    return;
                }
            }
            else if (mIndex < 0)
            {
                if (Loop)
                {
                    if (startToEndToStart)
                    {
                        // Bounce at the start: -1 becomes 1, clamped to the last index when there
                        // is only one frame.
                        mIndex = 1;
                        if (mIndex >= FrameCount)
                        {
                            mIndex = FrameCount - 1;
                        }
                        Foward = !Foward;
                    }
                    else
                    {
                        mIndex = FrameCount - 1;
                    }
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

    public void InitPingPong(bool setNativeSize = true)
    {
        mSetNativeSize = setNativeSize;
        mIndex = 0;
        DrawFrame(mIndex);
        IsPlaying = true;
        Foward = true;
        AutoPlay = true;
        startToEndToStart = true;
    }


    public delegate void EffectCallBack(int frameIndex);
}
