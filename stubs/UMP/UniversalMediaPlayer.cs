// Part of the plain stand-in of the Universal Media Player (not UMP): the player component and the audio outputs.
using System;
using UnityEngine;

namespace UMP
{
    /// <summary>The media player on a view: the path it plays and whether it plays, over a desktop player.</summary>
    public class UniversalMediaPlayer : MonoBehaviour
    {
        readonly ClipPlayerDesktop player = new ClipPlayerDesktop(null, null, null);

        public string VideoPath { get { return player.GetDataSource(); } }

        /// <summary>Stops, takes the new path and plays it when asked to.</summary>
        public void ChangeMediaPlayer(string path, bool play)
        {
            player.Stop(true);
            player.SetDataSource(path);
            if (play) player.Play();
        }

        public void Play() { player.Play(); }

        public void Stop() { player.Stop(true); }

        public bool IsPlaying() { return player.IsPlaying(); }
    }

    /// <summary>One channel of the sound a player gives out, over the AudioSource beside it.</summary>
    public class AudioOutput : MonoBehaviour
    {
        public enum AudioChannels { Both, Left, Right }

        public int Id;
        public float[] Data;
        public event Action<int, float[], AudioChannels> AudioFilterReadListener;

        public AudioSource AudioSource { get { return GetComponent<AudioSource>(); } }

        public void Init()
        {
            AudioSource.loop = true;
            Data = null;
        }

        public void Play() { AudioSource.Play(); }

        public void Stop() { AudioSource.Stop(); }

        public void Pause() { AudioSource.Pause(); }

        public void RemoveAllListeners() { AudioFilterReadListener = null; }

        /// <summary>The engine's audio filter callback: the samples go to the listeners.</summary>
        void OnAudioFilterRead(float[] data, int channels)
        {
            if (AudioFilterReadListener != null) AudioFilterReadListener(Id, data, AudioChannels.Both);
        }
    }
}
