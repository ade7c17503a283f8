using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UMP
{
    /// <summary>
    /// Used internally by the UMP Plugin to handle multichannel outputs.
    /// It is not required that you use it directly.
    /// </summary>
    class AudioOutputList
    {
        private AudioOutput[] _audioOutputs;

        #region Properties

        /// <summary>
        /// Gets a list of many AudioOutput objects.
        /// </summary>
        public AudioOutput[] AudioOutputs
        {
            get
            {
                return _audioOutputs;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the object is ready, including all it's audio sources.
        /// </summary>
        public bool HasAllAudioSource
        {
            get
            {
                // A null array counts as having all sources, so this returns true when there are
                // no outputs; a single null entry or missing AudioSource makes it false.
                if(_audioOutputs!=null)
                    foreach (AudioOutput ao in _audioOutputs)
                    {
                        if (ao == null || ao.AudioSource == null)
                        {
                            return false;
                        }
                    }
                return true;
            }
        }

        /// <summary>
        /// Gets whether all the AudioOutput objects have their data set and are ready.
        /// </summary>
        public bool IsReady
        {
            get
            {
                // The per-output Data check runs only when every source is present; if any source
                // is missing, or the array is null, the loop is skipped and IsReady returns true.
                if (_audioOutputs != null && HasAllAudioSource)
                    foreach (AudioOutput ao in _audioOutputs)
                    {
                        if (ao.Data == null)
                        {
                            return false;
                        }
                    }
                return true;
            }
        }

        /// <summary>
        /// Gets the array of AudioSource objects of the AudioOutput objects.
        /// </summary>
        public AudioSource[] AudioSources
        {
            get
            {
                var l = new System.Collections.Generic.List<AudioSource>();
                // Returns an empty array, not null, when the array is null or any output lacks a
                // source, so callers can't tell the two cases apart by length.
                if (_audioOutputs != null && HasAllAudioSource)
                    foreach (AudioOutput ao in _audioOutputs)
                    {
                        l.Add(ao.AudioSource);
                    }
                return l.ToArray();
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance object
        /// </summary>
        /// <param name="audioOutputs">The AudioOutput objects that the object handles.</param>
        public AudioOutputList(AudioOutput[] audioOutputs)
        {
            _audioOutputs = audioOutputs;
            // Init runs only when every output has its source; otherwise none are initialized, not
            // just the incomplete ones.
            if (_audioOutputs != null && HasAllAudioSource)
                foreach (AudioOutput ao in _audioOutputs)
                {
                    ao.Init();
                }
        }
        #endregion
        #region Functions

        /// <summary>
        /// Sets the data for a specific AudioOutput object.
        /// </summary>
        /// <param name="id">The channel number of the AudioOutput object that will receive the data.</param>
        /// <param name="data">The data to set.</param>
        /// <returns>True if the data is successfully written to a matching AudioOutput object; otherwise false.</returns>
        public bool SetAudioOutput(int id, float[] data)
        {
            // Every bulk operation below shares this guard: one missing source turns the call into
            // a no-op for all channels.
            if (_audioOutputs != null && HasAllAudioSource)
                foreach (AudioOutput ao in _audioOutputs)
                {
                    // Only the first output whose Id matches receives the data; later outputs
                    // sharing that Id are never written.
                    if (ao.Id == id)
                    {
                        // The array is assigned, not copied, so later changes the caller makes to
                        // it are seen by this output.
                        ao.Data = data;
                        return true;
                    }
                }
            return false;
        }

        /// <summary>
        /// Clears the data buffers of all the AudioOutput objects.
        /// </summary>
        public void FlushAudioOutputs()
        {
            if (_audioOutputs != null && HasAllAudioSource)
                foreach (AudioOutput ao in _audioOutputs)
                {
                    // Setting Data to null makes IsReady false until each channel receives new
                    // data through SetAudioOutput.
                    ao.Data = null;
                }
        }

        /// <summary>
        /// Stops playback of all the AudioOutput objects.
        /// </summary>
        public void Stop()
        {
            if (_audioOutputs != null && HasAllAudioSource)
                foreach (AudioOutput ao in _audioOutputs)
                {
                    ao.Stop();
                }
        }
        /// <summary>
        /// Plays all the AudioOutput objects.
        /// </summary>
        public void Play()
        {
            if (_audioOutputs != null && HasAllAudioSource)
                foreach (AudioOutput ao in _audioOutputs)
                {
                    ao.Play();
                }
        }

        /// <summary>
        /// Pauses playback of all the audio sources of the AudioOutput objects.
        /// </summary>
        public void Pause()
        {
            if (_audioOutputs != null && HasAllAudioSource)
                foreach (AudioOutput ao in _audioOutputs)
                {
                    ao.Pause();
                }
        }
        /// <summary>
        /// Adds an OnAudioFilterRead listener to all the AudioOutput objects.
        /// </summary>
        /// <param name="a">The function to add a reference to as a listener for the AudioFilterRead event.</param>
        public void AddAudioFilterReadListener(Action<int,float[],AudioOutput.AudioChannels> a)
        {
            if (_audioOutputs != null && HasAllAudioSource)
                foreach (AudioOutput ao in _audioOutputs)
                {
                    // Adding the same delegate twice subscribes it twice, so it runs twice per
                    // callback; RemoveAllListeners clears it from every output.
                    ao.AudioFilterReadListener += a;
                }
        }

        /// <summary>
        /// Removes all the OnAudioFilterRead listeners of all the AudioOutput objects.
        /// </summary>
        public void RemoveAllListeners()
        {
            if (_audioOutputs != null && HasAllAudioSource)
                foreach (AudioOutput ao in _audioOutputs)
                {
                    ao.RemoveAllListeners();
                }
        }
        #endregion
    }
}
