/*
 * Plays music and sound effects from clips loaded out of the Resources folder AudioClip, using
 * three parent audio sources: slot 0 for music, slots 1 and 2 for effects. Init builds the clip
 * table and the key table and then calls RegisterAll; most other methods index those tables and
 * the sources array directly. The ByKey methods turn a key into a string with ToString, map it to
 * a clip name and pass that to the string-based methods. Mute settings are reread from PlayerPrefs
 * on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class SoundManager : LMMonoSingleton<SoundManager>
{
	public bool IsBgmPlaying()
	{
		return this.audioSources[0].isPlaying;
	}

	internal void PlayBgmByKey<T>(T key, bool ignoreCustom = false)
	{
		// Unknown keys are ignored without a log, unlike the string methods; for an enum key the
		// lookup string is the member name.
		string text = key.ToString();
		if (this.soundKeys.ContainsKey(text))
		{
			this.PlayBgm(this.soundKeys[text], ignoreCustom);
		}
	}

	public void ChangeBgmByKey<T>(T key)
	{
		string text = key.ToString();
		if (this.soundKeys.ContainsKey(text))
		{
			this.ChangeBgm(this.soundKeys[text]);
		}
	}

	public void StopSoundByKey<T>(T key)
	{
		string text = key.ToString();
		if (this.soundKeys.ContainsKey(text))
		{
			this.StopSound(this.soundKeys[text]);
		}
	}

	public void PlaySoundByKey<T>(T key)
	{
		string text = key.ToString();
		if (this.soundKeys.ContainsKey(text))
		{
			this.PlaySound(this.soundKeys[text]);
		}
	}

	public void PlayLoopSoundByKey<T>(T key)
	{
		string text = key.ToString();
		if (this.soundKeys.ContainsKey(text))
		{
			this.PlayLoopSound(this.soundKeys[text]);
		}
	}

	public void Init()
	{
		this.soundKeys = new Dictionary<string, string>();
		this.audioClips = new Dictionary<string, AudioClip>();
		AudioClip[] array = Resources.LoadAll<AudioClip>("AudioClip");
		for (int i = 0; i < array.Length; i++)
		{
			try
			{
				// Add throws on a second clip with the same name; the exception is logged and the
				// first clip is kept.
				this.audioClips.Add(array[i].name, array[i]);
			}
			catch (Exception ex)
			{
				Debug.Log(ex);
			}
		}
		// Slots 0, 1 and 2 are indexed directly below, so at least three AudioSource components
		// must be found, in GetComponentsInParent order.
		this.audioSources = base.transform.GetComponentsInParent<AudioSource>();
		this.RegisterAll();
	}

	internal void UnregisterSounds(GameConst.GameType category, Type enumType)
	{
		try
		{
			// A type that is not an enum throws here, which is logged and removes nothing.
			// Removing the clip too means other keys naming the same clip then fail their lookup.
			Array values = Enum.GetValues(enumType);
			for (int i = 0; i < values.Length; i++)
			{
				string key = values.GetValue(i).ToString();
				if (this.soundKeys.ContainsKey(key))
				{
					string clipName = this.soundKeys[key];
					if (this.audioClips.ContainsKey(clipName))
					{
						this.audioClips.Remove(clipName);
					}
					this.soundKeys.Remove(key);
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}

	public void StopSound(string text)
	{
		if (this.audioClips.ContainsKey(text))
		{
			// Only effect slots playing this exact clip are stopped; the music slot is never
			// touched.
			if (this.audioSources[1].isPlaying && this.audioSources[1].clip == this.audioClips[text])
			{
				this.audioSources[1].Stop();
				this.audioSources[1].clip = null;
			}
			if (this.audioSources[2].isPlaying && this.audioSources[2].clip == this.audioClips[text])
			{
				this.audioSources[2].Stop();
				this.audioSources[2].clip = null;
			}
		}
	}

	public void PlaySoundOn(AudioSource audioSource, string text)
	{
		int effectMute = PlayerPrefs.GetInt(GameConst.KEY_SOUND_EFFECT_MUTE, 0);
		// While effects are muted nothing plays and unknown names go unlogged; inside this branch
		// the mute flag set below is always false.
		if (effectMute == 0)
		{
			if (this.audioClips.ContainsKey(text))
			{
				audioSource.clip = this.audioClips[text];
				audioSource.loop = false;
				audioSource.mute = ((effectMute > 0) ? true : false);
				audioSource.Play();
			}
			else
			{
				Debug.LogError("soundName : " + text + " is not exist !!!");
			}
		}
	}

	public void ChangeBgm(string clipName)
	{
		if (string.IsNullOrEmpty(clipName))
		{
			return;
		}
		if (!this.audioClips.ContainsKey(clipName))
		{
			return;
		}
		// Asking for the clip already loaded does nothing, so the track does not restart.
		if (this.audioSources[0].clip != this.audioClips[clipName])
		{
			bool isPlaying = this.audioSources[0].isPlaying;
			int musicMute = PlayerPrefs.GetInt(GameConst.KEY_SOUND_MUSIC_MUTE, 0);
			this.audioSources[0].clip = this.audioClips[clipName];
			this.audioSources[0].loop = true;
			this.audioSources[0].mute = ((musicMute == 0) ? false : true);
			// Play then UnPause or Pause keeps the earlier state: if music was paused or stopped,
			// the new clip waits silent until ResumeBgm; if it was playing, it starts at once.
			this.audioSources[0].Play();
			if (isPlaying)
			{
				this.audioSources[0].UnPause();
			}
			else
			{
				this.audioSources[0].Pause();
			}
		}
	}

	public void PlaySound(string text)
	{
		int effectMute = PlayerPrefs.GetInt(GameConst.KEY_SOUND_EFFECT_MUTE, 0);
		if (effectMute == 0)
		{
			if (this.audioClips.ContainsKey(text))
			{
				// Slot 1 is used when idle; otherwise slot 2 takes the clip even while playing, so
				// a third overlapping effect cuts off the one in slot 2.
				if (!this.audioSources[1].isPlaying)
				{
					this.audioSources[1].clip = this.audioClips[text];
					this.audioSources[1].loop = false;
					this.audioSources[1].mute = ((effectMute > 0) ? true : false);
					this.audioSources[1].Play();
				}
				else
				{
					this.audioSources[2].clip = this.audioClips[text];
					this.audioSources[2].loop = false;
					this.audioSources[2].mute = ((effectMute > 0) ? true : false);
					this.audioSources[2].Play();
				}
			}
			else
			{
				Debug.LogError("soundName : " + text + " is not exist !!!");
			}
		}
	}

	public void PlayLoopSound(string text)
	{
		int effectMute = PlayerPrefs.GetInt(GameConst.KEY_SOUND_EFFECT_MUTE, 0);
		if (effectMute == 0)
		{
			if (this.audioClips.ContainsKey(text))
			{
				if (!this.audioSources[1].isPlaying)
				{
					this.audioSources[1].clip = this.audioClips[text];
					this.audioSources[1].loop = true;
					this.audioSources[1].mute = ((effectMute > 0) ? true : false);
					this.audioSources[1].Play();
					SoundManager.loopCount++;
				}
				else
				{
					this.audioSources[2].clip = this.audioClips[text];
					this.audioSources[2].loop = true;
					this.audioSources[2].mute = ((effectMute > 0) ? true : false);
					this.audioSources[2].Play();
					SoundManager.loopCount++;
				}
			}
			else
			{
				Debug.LogError("soundName : " + text + " is not exist !!!");
			}
		}
	}

	public void StopLoopSound()
	{
		// Slots stop only when the counter reaches zero: after two PlayLoopSound calls, the first
		// StopLoopSound leaves the count at 1 with both loops running, and the second stops every
		// looping slot. Extra calls are clamped back to 0.
		SoundManager.loopCount--;
		if (SoundManager.loopCount <= 0)
		{
			if (this.audioSources[1].loop)
			{
				this.audioSources[1].Stop();
				this.audioSources[1].clip = null;
				this.audioSources[1].loop = false;
			}
			if (this.audioSources[2].loop)
			{
				this.audioSources[2].Stop();
				this.audioSources[2].clip = null;
				this.audioSources[2].loop = false;
			}
			SoundManager.loopCount = 0;
		}
	}

	/// <summary>
	/// ignoreCustom true skips the login manager's custom clip and forces the named built-in track.
	/// </summary>
	public void PlayBgm(string clipName, bool ignoreCustom = false)
	{
		AudioClip audioClip = null;
		// -1 means undecided; the first call asks LoginManager once and caches 0 if IsHuanpi
		// returns true, otherwise 1.
		if (this.customBgmState == -1)
		{
			this.customBgmState = 1;
			if (LMMonoSingleton<LoginManager>.GetInstance().IsHuanpi())
			{
				this.customBgmState = 0;
			}
		}
		// In state 0, or in the Windows editor, the login manager's first clip is preferred; a
		// null clip falls back to the named built-in one.
		if (this.customBgmState == 0 || Application.platform == RuntimePlatform.WindowsEditor)
		{
			audioClip = (ignoreCustom ? null : LMMonoSingleton<LoginManager>.GetInstance().GetFirstClip());
		}
		int musicMute = PlayerPrefs.GetInt(GameConst.KEY_SOUND_MUSIC_MUTE, 0);
		if (audioClip != null)
		{
			this.audioSources[0].clip = audioClip;
			this.audioSources[0].loop = true;
			this.audioSources[0].mute = ((musicMute == 0) ? false : true);
			this.audioSources[0].Play();
		}
		else
		{
			// Covers a call made before Init built the clip table.
			if (this.audioClips == null)
			{
				return;
			}
			if (this.audioClips.ContainsKey(clipName))
			{
				// Unlike ChangeBgm, this restarts the track even when the same clip is already
				// loaded.
				this.audioSources[0].clip = this.audioClips[clipName];
				this.audioSources[0].loop = true;
				this.audioSources[0].mute = ((musicMute == 0) ? false : true);
				this.audioSources[0].Play();
			}
			else
			{
				Debug.LogError("bgName : " + clipName + " is not exist !!!");
			}
		}
	}

	public void PauseBgm()
	{
		this.audioSources[0].Pause();
	}

	public void RefreshBgmMute()
	{
		int musicMute = PlayerPrefs.GetInt(GameConst.KEY_SOUND_MUSIC_MUTE, 0);
		// Applies a changed music mute setting without restarting the track.
		this.audioSources[0].mute = ((musicMute == 0) ? false : true);
	}

	public void StopBgm()
	{
		this.audioSources[0].Stop();
	}

	public void StopAllSounds()
	{
		// Only effect slots are cleared; loopCount is not reset, so later StopLoopSound calls
		// still count down from its old value.
		this.audioSources[1].Stop();
		this.audioSources[1].clip = null;
		this.audioSources[1].loop = false;
		this.audioSources[2].Stop();
		this.audioSources[2].clip = null;
		this.audioSources[2].loop = false;
	}

	public void ResumeBgm()
	{
		this.audioSources[0].UnPause();
	}

	private bool IsIgnoredSound(string clipName)
	{
		string[] array = LMMonoSingleton<GameManager>.GetInstance().strListOtherGame;
		bool result = false;
		if (array != null)
		{
			for (int i = 0; i < array.Length; i++)
			{
				// The scan stops at the first match; a null list means nothing is ignored.
				if (array[i].CompareTo(clipName) == 0)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public void RegisterAll()
	{
		this.RegisterGameAudioTypes();
		this.RegisterSoundTacts();
		this.RegisterBgmTypes();
		this.RegisterGame4Sounds();
		this.RegisterGame6Sounds();
		this.RegisterGame7Sounds();
		this.RegisterGame17Sounds();
		this.RegisterLMStrings();
	}

	private void OnDestroy()
	{
	}

	private Dictionary<string, string> soundKeys;

	private Dictionary<string, AudioClip> audioClips;

	private AudioSource[] audioSources;

	private int customBgmState = -1;

	/// <summary>
	/// Static, so the count is shared by every instance and survives a new Init.
	/// </summary>
	private static int loopCount = 0;
}
