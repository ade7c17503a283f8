/*
 * Collects log messages from a desktop native player and from internal callers in one queue, and
 * passes on to listeners only those whose level equals the chosen one. It also wraps whichever
 * platform player the settings select behind one set of interfaces. In ClipPlayerLogs,
 * StartListening starts a coroutine on the owner MonoBehaviour. Each frame that coroutine reads
 * the player's latest native message, queues it, and drains the queue through DispatchNext;
 * FlushMessages stops the coroutine and drains what remains at once. ClipMediaPlayer builds a
 * desktop, iOS or Android player in its constructor and keeps it as an object plus up to three
 * interface views of it. It delegates each call to the matching view, and track calls return null
 * or false when the native player lacks that interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UMP;


public class ClipPlayerLogs
{
    /// <summary>
    /// Runs and stops the polling coroutine through StartCoroutine and StopCoroutine; it is set
    /// once, in the constructor.
    /// </summary>
    private MonoBehaviour owner;
    private ClipPlayerDesktop player;
    private Queue<LogEntry> messages;
    /// <summary>
    /// Null until StartListening first runs; afterwards it keeps the last enumerator, even after
    /// FlushMessages has stopped it.
    /// </summary>
    private IEnumerator processRoutine;
    /// <summary>
    /// Holds the enum's default value until SetLogLevel is called, and DispatchNext compares
    /// against it for equality, not as a minimum.
    /// </summary>
    private LoggingCategory logLevel;
    private event Action<LogEntry> logReceived;

    /// <summary>
    /// Returned by GetLastLog; nothing here assigns it, so it returns an empty
    /// string.
    /// </summary>
    private string lastLog = string.Empty;

    /// <summary>
    /// The queue starts empty and nothing reads native messages until StartListening is called.
    /// </summary>
    internal ClipPlayerLogs(MonoBehaviour owner, ClipPlayerDesktop player)
    {
        this.owner = owner;
        this.player = player;
        messages = new Queue<LogEntry>();
    }

    public void RemoveAllListeners()
    {
        if (logReceived != null)
        {
            // GetInvocationList returns a separate array, so removing handlers from the event
            // inside the loop does not disturb the iteration; afterwards logReceived is null.
            Delegate[] invocationList = logReceived.GetInvocationList();
            foreach (Action<LogEntry> listener in invocationList)
            {
                logReceived -= listener;
            }
        }
    }

    public void SetLogLevel(LoggingCategory level)
    {
        logLevel = level;
    }

    public void FlushMessages()
    {
        // Once the coroutine is stopped, no more native messages are read, and it is not restarted
        // here, so delivery resumes only after another StartListening.
        if (processRoutine != null)
        {
            owner.StopCoroutine(processRoutine);
        }
        // Drains every entry already queued, including the ones the level check discards; native
        // messages not yet read stay unread.
        while (messages.Count > 0)
        {
            DispatchNext();
        }
    }

    public void AddLogListener(Action<LogEntry> listener)
    {
        logReceived += listener;
    }

    public string GetLastLog()
    {
        return lastLog;
    }

    public void RemoveLogListener(Action<LogEntry> listener)
    {
        if (logReceived != null)
        {
            logReceived -= listener;
        }
    }

    /// <summary>
    /// Clears messages left from a previous session first, so anything queued by Add before
    /// this call is lost.
    /// </summary>
    public void StartListening()
    {
        messages.Clear();
        if (processRoutine != null)
        {
            owner.StopCoroutine(processRoutine);
        }
        // A new enumerator is created on each call, because a stopped or finished IEnumerator
        // cannot be run again.
        processRoutine = ProcessQueue();
        owner.StartCoroutine(processRoutine);
    }

    private void DispatchNext()
    {
        // Dequeue throws on an empty queue, so both callers check Count first; the entry is
        // removed even when it is filtered out, so it is lost rather than kept for later.
        LogEntry entry = messages.Dequeue();
        // With logLevel set to Error, a Warning entry fails this test and is discarded, and so
        // does an Error entry when logLevel is Warning.
        if (entry != null && entry.GetLevel() == logLevel && logReceived != null)
        {
            logReceived.Invoke(entry);
        }
    }

    private LogEntry ReadNativeLog()
    {
        // Null or empty text means there is no new native message, and the method returns null.
        string text = player.GetLastLogMessage();
        if (!string.IsNullOrEmpty(text))
        {
            int nativeLevel = player.GetLastLogLevel();
            LoggingCategory logType = LoggingCategory.Debug;
            // Native level 3 becomes Error, 4 becomes Warning, and any other value, such as 0 or
            // 5, stays Debug.
            switch (nativeLevel)
            {
                case 3:
                    logType = LoggingCategory.Error;
                    break;
                case 4:
                    logType = LoggingCategory.Warning;
                    break;
            }
            return new LogEntry(logType, text);
        }
        return null;
    }

    internal void Add(LoggingCategory level, string message)
    {
        // No filtering happens here; the level check runs only when the entry is dispatched.
        messages.Enqueue(new LogEntry(level, message));
    }

    public LoggingCategory GetLogLevel()
    {
        return logLevel;
    }

    private IEnumerator ProcessQueue()
    {
        // Each pass reads one native message and then dispatches one entry, looping without
        // yielding while the queue has entries; for example, three queued entries and no native
        // text give three dispatches in one frame and then a yield.
        while (true)
        {
            LogEntry entry = ReadNativeLog();
            if (entry != null)
            {
                messages.Enqueue(entry);
            }
            if (messages.Count > 0)
            {
                DispatchNext();
                continue;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Level and message are set only by the constructor through private setters, so an entry does
    /// not change after it is built.
    /// </summary>
    public class LogEntry
    {
        private string message;
        private LoggingCategory level;

        public string GetMessage()
        {
            return message;
        }

        private void SetMessage(string value)
        {
            message = value;
        }

        public LoggingCategory GetLevel()
        {
            return level;
        }

        public LogEntry(LoggingCategory level, string message)
        {
            SetMessage(message);
            SetLevel(level);
        }

        private void SetLevel(LoggingCategory value)
        {
            level = value;
        }
    }
}

/// <summary>
/// Chooses the native player for the current platform and forwards every call to it.
/// </summary>
public class ClipMediaPlayer : IClipPlayer, IClipAudioTracks, IClipSpuTracks
{
    /// <summary>
    /// Holds the concrete platform player, which GetPlayer returns as is; the three fields below
    /// are typed views of this same object.
    /// </summary>
    private object nativePlayer;
    private IClipPlayer player;
    private IClipAudioTracks audioTracks;
    private IClipSpuTracks spuTracks;

    public bool IsPlaying()
    {
        return player.IsPlaying();
    }

    /// <summary>
    /// Builds a new player from the source's rendering objects and options, then copies its data
    /// source, events, mute, volume and playback rate onto it.
    /// </summary>
    public ClipMediaPlayer(MonoBehaviour owner, ClipMediaPlayer source)
        : this(owner, source.GetRenderingObjects(), source.GetOptions())
    {
        // The data source is copied only when it is non-null and non-empty, so a source with no
        // path leaves the new player without one.
        if (source.GetDataSource() != null)
        {
            string value = source.GetDataSource().ToString();
            if (!string.IsNullOrEmpty(value))
            {
                player.SetDataSource(source.GetDataSource());
            }
        }
        player.GetEventManager().CopyEvents(source.GetEventManager());
        player.SetMute(source.GetMute());
        player.SetVolume(source.GetVolume());
        player.SetPlaybackRate(source.GetPlaybackRate());
    }

    public int GetFramesCounter()
    {
        return player.GetFramesCounter();
    }

    public int GetVolume()
    {
        return player.GetVolume();
    }

    public object GetStateValue()
    {
        return player.GetStateValue();
    }

    public void AddMediaListener(IClipListener listener)
    {
        player.AddMediaListener(listener);
    }

    public string GetDataSource()
    {
        return player.GetDataSource();
    }

    public void Pause()
    {
        player.Pause();
    }

    public void Stop(bool deleteTarget)
    {
        player.Stop(deleteTarget);
    }

    public void SetPlaybackRate(float rate)
    {
        player.SetPlaybackRate(rate);
    }

    public void Release()
    {
        player.Release();
    }

    public ClipOptions GetOptions()
    {
        return player.GetOptions();
    }

    public bool IsBuffering()
    {
        return player.IsBuffering();
    }

    public bool IsReady()
    {
        return player.IsReady();
    }

    /// <summary>
    /// Passing null options makes the chosen platform branch create its own default options.
    /// </summary>
    public ClipMediaPlayer(MonoBehaviour owner, GameObject[] renderingObjects)
        : this(owner, renderingObjects, null)
    {
    }

    public long Length => player.Length;

    public void SetRenderingObjects(GameObject[] renderingObjects)
    {
        player.SetRenderingObjects(renderingObjects);
    }

    public void Stop()
    {
        // Passes true as deleteTarget.
        Stop(true);
    }

    public bool SetSubtitleFile(Uri path)
    {
        // Returns false when the native player does not implement the subtitle interface.
        if (spuTracks != null)
        {
            return spuTracks.SetSubtitleFile(path);
        }
        return false;
    }

    public float GetFrameRate()
    {
        return player.GetFrameRate();
    }

    public float GetPosition()
    {
        return player.GetPosition();
    }

    public int GetVideoWidth()
    {
        return player.GetVideoWidth();
    }

    public float GetPlaybackRate()
    {
        return player.GetPlaybackRate();
    }

    public Vector2 GetVideoSize()
    {
        // For example, a width of 1280 and a height of 720 give Vector2(1280, 720).
        return new Vector2((float)GetVideoWidth(), (float)GetVideoHeight());
    }

    public ClipTrackInfo[] GetAudioTracks()
    {
        if (audioTracks != null)
        {
            return audioTracks.GetAudioTracks();
        }
        // Null means the native player has no audio track support, not that the media has no
        // tracks.
        return null;
    }

    public ClipEventManager GetEventManager()
    {
        return player.GetEventManager();
    }

    public ClipTrackInfo GetSpuTrack()
    {
        if (spuTracks != null)
        {
            return spuTracks.GetSpuTrack();
        }
        return null;
    }

    public void SetSpuTrack(ClipTrackInfo track)
    {
        if (spuTracks != null)
        {
            spuTracks.SetSpuTrack(track);
        }
    }

    public string GetInfo(bool detailed)
    {
        return player.GetInfo(detailed);
    }

    public ClipPlayerState GetState()
    {
        return player.GetState();
    }

    public void Prepare()
    {
        player.Prepare();
    }

    public ClipTrackInfo[] GetSpuTracks()
    {
        if (spuTracks != null)
        {
            return spuTracks.GetSpuTracks();
        }
        return null;
    }

    public bool Play()
    {
        return player.Play();
    }

    public void SetAudioTrack(ClipTrackInfo track)
    {
        if (audioTracks != null)
        {
            audioTracks.SetAudioTrack(track);
        }
    }

    public void SetPosition(float position)
    {
        player.SetPosition(position);
    }

    public ClipMediaPlayer(MonoBehaviour owner, GameObject[] renderingObjects, ClipOptions options)
    {
        // Only the Win, Mac, Linux, iOS and Android cases create a player.
        switch (UMPSettings.GetPlatform())
        {
            case UMPSettings.Platforms.Win:
            case UMPSettings.Platforms.Mac:
            case UMPSettings.Platforms.Linux:
                {
                    ClipOptionsDesktop desktopOptions;
                    // Null options, or options made for another platform, are replaced with
                    // defaults built from null, so desktop options passed on Android are ignored.
                    if (options is ClipOptionsDesktop)
                    {
                        desktopOptions = (options as ClipOptionsDesktop);
                    }
                    else
                    {
                        desktopOptions = new ClipOptionsDesktop(null);
                    }
                    nativePlayer = new ClipPlayerDesktop(owner, renderingObjects, desktopOptions);
                    break;
                }
            case UMPSettings.Platforms.iOS:
                {
                    ClipOptionsIos iosOptions;
                    if (options is ClipOptionsIos)
                    {
                        iosOptions = (options as ClipOptionsIos);
                    }
                    else
                    {
                        iosOptions = new ClipOptionsIos(null);
                    }
                    nativePlayer = new ClipPlayerIos(owner, renderingObjects, iosOptions);
                    break;
                }
            case UMPSettings.Platforms.Android:
                {
                    ClipOptionsAndroid androidOptions;
                    if (options is ClipOptionsAndroid)
                    {
                        androidOptions = (options as ClipOptionsAndroid);
                    }
                    else
                    {
                        androidOptions = new ClipOptionsAndroid(null);
                    }
                    nativePlayer = new ClipPlayerAndroid(owner, renderingObjects, androidOptions);
                    break;
                }
        }
        // On any platform outside the switch, nativePlayer stays null, so every is test fails and
        // player, audioTracks and spuTracks all stay null.
        if (nativePlayer is IClipPlayer)
        {
            player = (nativePlayer as IClipPlayer);
        }
        if (nativePlayer is IClipAudioTracks)
        {
            audioTracks = (nativePlayer as IClipAudioTracks);
        }
        if (nativePlayer is IClipSpuTracks)
        {
            spuTracks = (nativePlayer as IClipSpuTracks);
        }
    }

    public void SetDataSource(string path)
    {
        player.SetDataSource(path);
    }

    public bool GetMute()
    {
        return player.GetMute();
    }

    public byte[] GetFramePixels()
    {
        return player.GetFramePixels();
    }

    public GameObject[] GetRenderingObjects()
    {
        return player.GetRenderingObjects();
    }

    /// <summary>
    /// Gives callers the platform object itself for calls that the shared interfaces do not expose.
    /// </summary>
    public object GetPlayer()
    {
        return nativePlayer;
    }

    public long GetTime()
    {
        return player.GetTime();
    }

    public void SetMute(bool mute)
    {
        player.SetMute(mute);
    }

    public void SetTime(long time)
    {
        player.SetTime(time);
    }

    public ClipTrackInfo GetAudioTrack()
    {
        if (audioTracks != null)
        {
            return audioTracks.GetAudioTrack();
        }
        return null;
    }

    public void RemoveMediaListener(IClipListener listener)
    {
        player.RemoveMediaListener(listener);
    }

    public void SetVolume(int volume)
    {
        player.SetVolume(volume);
    }

    public int GetVideoHeight()
    {
        return player.GetVideoHeight();
    }
}
