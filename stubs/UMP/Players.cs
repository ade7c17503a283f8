// Part of the plain stand-in of the Universal Media Player (not UMP): players that play nothing but keep their state and raise their events.
using System;
using UnityEngine;

namespace UMP
{
    public enum LoggingCategory { Debug, Warning, Error }

    public enum ClipPlayerState { Empty, Opening, Playing, Paused, Stopped, Error }

    public class ClipTrackInfo
    {
        public int Id;
        public string Name;
    }

    /// <summary>Told of each change of a player's state.</summary>
    public interface IClipListener
    {
        void OnPlayerStateChanged(ClipPlayerState state);
    }

    /// <summary>A player's events: its state changes.</summary>
    public class ClipEventManager
    {
        public event Action<ClipPlayerState> StateChanged;

        internal void Raise(ClipPlayerState state)
        {
            if (StateChanged != null) StateChanged(state);
        }

        public void CopyEvents(ClipEventManager other)
        {
            StateChanged = other.StateChanged;
        }
    }

    public class ClipOptions
    {
        public readonly string[] Arguments;

        public ClipOptions(string[] arguments)
        {
            Arguments = arguments ?? new string[0];
        }
    }

    public class ClipOptionsDesktop : ClipOptions { public ClipOptionsDesktop(string[] arguments) : base(arguments) { } }
    public class ClipOptionsIos : ClipOptions { public ClipOptionsIos(string[] arguments) : base(arguments) { } }
    public class ClipOptionsAndroid : ClipOptions { public ClipOptionsAndroid(string[] arguments) : base(arguments) { } }

    /// <summary>The platforms of the native players; the current one is the engine's Application.platform.</summary>
    public static class UMPSettings
    {
        public enum Platforms { None, Win, Mac, Linux, iOS, Android }

        public static Platforms GetPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsPlayer: case RuntimePlatform.WindowsEditor: return Platforms.Win;
                case RuntimePlatform.OSXPlayer: case RuntimePlatform.OSXEditor: return Platforms.Mac;
                case RuntimePlatform.LinuxPlayer: case RuntimePlatform.LinuxEditor: return Platforms.Linux;
                case RuntimePlatform.IPhonePlayer: return Platforms.iOS;
                case RuntimePlatform.Android: return Platforms.Android;
                default: return Platforms.None;
            }
        }
    }

    public interface IClipPlayer
    {
        long Length { get; }
        bool Play();
        void Pause();
        void Stop(bool deleteTarget);
        void Prepare();
        void Release();
        bool IsPlaying();
        bool IsReady();
        bool IsBuffering();
        ClipPlayerState GetState();
        object GetStateValue();
        ClipEventManager GetEventManager();
        ClipOptions GetOptions();
        void AddMediaListener(IClipListener listener);
        void RemoveMediaListener(IClipListener listener);
        string GetDataSource();
        void SetDataSource(string path);
        GameObject[] GetRenderingObjects();
        void SetRenderingObjects(GameObject[] renderingObjects);
        bool GetMute();
        void SetMute(bool mute);
        int GetVolume();
        void SetVolume(int volume);
        float GetPlaybackRate();
        void SetPlaybackRate(float rate);
        float GetPosition();
        void SetPosition(float position);
        long GetTime();
        void SetTime(long time);
        float GetFrameRate();
        int GetFramesCounter();
        int GetVideoWidth();
        int GetVideoHeight();
        byte[] GetFramePixels();
        string GetInfo(bool detailed);
    }

    public interface IClipAudioTracks
    {
        ClipTrackInfo[] GetAudioTracks();
        ClipTrackInfo GetAudioTrack();
        void SetAudioTrack(ClipTrackInfo track);
    }

    public interface IClipSpuTracks
    {
        ClipTrackInfo[] GetSpuTracks();
        ClipTrackInfo GetSpuTrack();
        void SetSpuTrack(ClipTrackInfo track);
        bool SetSubtitleFile(Uri path);
    }

    /// <summary>A native player: no frames, no sound; the data source, state, settings and tracks it is given.</summary>
    public abstract class ClipPlayer : IClipPlayer, IClipAudioTracks, IClipSpuTracks
    {
        readonly ClipEventManager events = new ClipEventManager();
        readonly ClipOptions options;
        GameObject[] renderingObjects;
        ClipPlayerState state = ClipPlayerState.Empty;
        string path = string.Empty;
        bool mute;
        int volume = 100;
        float rate = 1f, position;
        ClipTrackInfo audioTrack, spuTrack;

        protected ClipPlayer(MonoBehaviour owner, GameObject[] renderingObjects, ClipOptions options)
        {
            this.renderingObjects = renderingObjects;
            this.options = options;
        }

        /// <summary>Sets the state and raises it to the event manager and the listeners.</summary>
        void SetState(ClipPlayerState value)
        {
            state = value;
            events.Raise(value);
        }

        protected virtual void Log(int level, string message) { }

        /// <summary>
        /// Always 0 in this stub, where nothing is opened; a real player gives the length of the
        /// opened media.
        /// </summary>
        public long Length { get { return 0; } }
        public bool Play()
        {
            if (path.Length == 0)
            {
                Log(3, "no data source");
                SetState(ClipPlayerState.Error);
                return false;
            }
            Log(0, "playing " + path);
            SetState(ClipPlayerState.Playing);
            return true;
        }
        public void Pause() { if (state == ClipPlayerState.Playing) SetState(ClipPlayerState.Paused); }
        public void Stop(bool deleteTarget) { if (state != ClipPlayerState.Stopped && state != ClipPlayerState.Empty) { Log(0, "stopped"); SetState(ClipPlayerState.Stopped); } }
        public void Prepare() { if (path.Length > 0) SetState(ClipPlayerState.Opening); }
        public void Release() { Stop(true); path = string.Empty; SetState(ClipPlayerState.Empty); }
        public bool IsPlaying() { return state == ClipPlayerState.Playing; }
        public bool IsReady() { return state == ClipPlayerState.Playing || state == ClipPlayerState.Paused; }
        public bool IsBuffering() { return false; }
        public ClipPlayerState GetState() { return state; }
        public object GetStateValue() { return null; }
        public ClipEventManager GetEventManager() { return events; }
        public ClipOptions GetOptions() { return options; }
        public void AddMediaListener(IClipListener listener) { events.StateChanged += listener.OnPlayerStateChanged; }
        public void RemoveMediaListener(IClipListener listener) { events.StateChanged -= listener.OnPlayerStateChanged; }
        public string GetDataSource() { return path; }
        public void SetDataSource(string value) { path = value ?? string.Empty; }
        public GameObject[] GetRenderingObjects() { return renderingObjects; }
        public void SetRenderingObjects(GameObject[] value) { renderingObjects = value; }
        public bool GetMute() { return mute; }
        public void SetMute(bool value) { mute = value; }
        public int GetVolume() { return volume; }
        public void SetVolume(int value) { volume = value; }
        public float GetPlaybackRate() { return rate; }
        public void SetPlaybackRate(float value) { rate = value; }
        public float GetPosition() { return position; }
        /// <summary>
        /// Only stores the value: nothing seeks, and the position does not advance while playing,
        /// unlike a real player.
        /// </summary>
        public void SetPosition(float value) { position = value; }
        /// <summary>
        /// The time is always 0 here and SetTime ignores its argument, where a real player reports
        /// and seeks the playback time.
        /// </summary>
        public long GetTime() { return 0; }
        public void SetTime(long time) { }
        public float GetFrameRate() { return 0; }
        public int GetFramesCounter() { return 0; }
        /// <summary>
        /// Video size, frame rate and frame count stay 0 here, since no media is decoded; a real
        /// player reports those of the opened video.
        /// </summary>
        public int GetVideoWidth() { return 0; }
        public int GetVideoHeight() { return 0; }
        /// <summary>
        /// Always an empty array in this stub, not the pixels of the current frame.
        /// </summary>
        public byte[] GetFramePixels() { return new byte[0]; }
        public string GetInfo(bool detailed) { return path; }
        /// <summary>
        /// Both track lists are empty in this stub, while the set methods keep any track they are
        /// given.
        /// </summary>
        public ClipTrackInfo[] GetAudioTracks() { return new ClipTrackInfo[0]; }
        public ClipTrackInfo GetAudioTrack() { return audioTrack; }
        public void SetAudioTrack(ClipTrackInfo track) { audioTrack = track; }
        public ClipTrackInfo[] GetSpuTracks() { return new ClipTrackInfo[0]; }
        public ClipTrackInfo GetSpuTrack() { return spuTrack; }
        public void SetSpuTrack(ClipTrackInfo track) { spuTrack = track; }
        /// <summary>
        /// Always fails here, and no subtitle file is loaded.
        /// </summary>
        public bool SetSubtitleFile(Uri path) { return false; }
    }

    /// <summary>The desktop player, with the native log: each message is read once (the level stays); 3 is an error, 4 a warning.</summary>
    public class ClipPlayerDesktop : ClipPlayer
    {
        string lastLog;
        int lastLevel;

        public ClipPlayerDesktop(MonoBehaviour owner, GameObject[] renderingObjects, ClipOptionsDesktop options) : base(owner, renderingObjects, options) { }

        protected override void Log(int level, string message)
        {
            lastLog = message;
            lastLevel = level;
        }

        public string GetLastLogMessage()
        {
            string log = lastLog;
            lastLog = null;
            return log;
        }

        public int GetLastLogLevel()
        {
            return lastLevel;
        }
    }

    public class ClipPlayerIos : ClipPlayer
    {
        public ClipPlayerIos(MonoBehaviour owner, GameObject[] renderingObjects, ClipOptionsIos options) : base(owner, renderingObjects, options) { }
    }

    public class ClipPlayerAndroid : ClipPlayer
    {
        public ClipPlayerAndroid(MonoBehaviour owner, GameObject[] renderingObjects, ClipOptionsAndroid options) : base(owner, renderingObjects, options) { }
    }
}
