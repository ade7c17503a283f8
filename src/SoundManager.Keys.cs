using System;
using UnityEngine;

public partial class SoundManager
{
    /// <summary>The lowest global volume: silence.</summary>
    public const float MIN_VOLUME = 0f;

    /// <summary>The clip of a bet button.</summary>
    public const string BET_CLICK = "BET_CLICK";

    /// <summary>Sounds of the lobby's pages.</summary>
    public enum GameAudioType
    {
        HALL_OK,
        HALL_RETURN,
    }

    /// <summary>The music of the login, lobby and game scenes.</summary>
    public enum BgmType
    {
        BGM_LOGIN,
        BGM_LOBBY,
        BGM_GAME,
    }

    /// <summary>Sounds of the buttons every page has.</summary>
    public enum SoundTact
    {
        COMMON_BUTTON,
        COMMON_BUTTON_BACK,
    }

    /// <summary>The volume every source plays at; kept, when asked, as the sound-enable preference.</summary>
    public void SetGlobalVolume(float volume, bool save)
    {
        AudioListener.volume = volume;
        if (save)
        {
            PlayerPrefs.SetInt(GameConst.PlayerPrefsKey_SoundEnable, volume > MIN_VOLUME ? 1 : 0);
        }
    }

    /// <summary>Whether effects are muted (PlayerPrefs GameConst.KEY_SOUND_EFFECT_MUTE).</summary>
    public bool CheckEffIsMute()
    {
        return PlayerPrefs.GetInt(GameConst.KEY_SOUND_EFFECT_MUTE, 0) != 0;
    }

    /// <summary>Mutes effects: the playing ones stop and no new one plays.</summary>
    public void MuteEff()
    {
        PlayerPrefs.SetInt(GameConst.KEY_SOUND_EFFECT_MUTE, 1);
        StopAllSounds();
    }

    public void UnmuteEff()
    {
        PlayerPrefs.SetInt(GameConst.KEY_SOUND_EFFECT_MUTE, 0);
    }

    /// <summary>The sounds follow the game's speed.</summary>
    public void UpdateGameSpeed()
    {
        for (int i = 0; i < this.audioSources.Length; i++)
        {
            this.audioSources[i].pitch = Time.timeScale;
        }
    }

    /// <summary>Each key of an enum plays the clip of its own name.</summary>
    internal void RegisterSounds(Type enumType)
    {
        foreach (object key in Enum.GetValues(enumType))
        {
            this.soundKeys[key.ToString()] = key.ToString();
        }
    }

    private void RegisterGameAudioTypes()
    {
        RegisterSounds(typeof(GameAudioType));
    }

    private void RegisterSoundTacts()
    {
        RegisterSounds(typeof(SoundTact));
    }

    private void RegisterBgmTypes()
    {
        RegisterSounds(typeof(BgmType));
    }

    private void RegisterGame4Sounds()
    {
        RegisterSounds(typeof(Game4Sounds));
    }

    private void RegisterGame6Sounds()
    {
        RegisterSounds(typeof(Game6Sounds));
    }

    private void RegisterGame7Sounds()
    {
        RegisterSounds(typeof(Game7Sounds));
    }

    private void RegisterGame17Sounds()
    {
        RegisterSounds(typeof(Game17Sound));
    }

    private void RegisterLMStrings()
    {
        RegisterSounds(typeof(LMString));
    }
}
