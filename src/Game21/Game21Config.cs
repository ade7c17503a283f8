using UnityEngine;

namespace Game21
{
    /// <summary>The game's timings and its music setting.</summary>
    internal static class Game21Config
    {
        /// <summary>Cross-fade of the level backgrounds, in seconds.</summary>
        internal const float m_UIChangeTime = 0.5f;
        /// <summary>Level-clear light and sprite growing, then shown, in seconds.</summary>
        internal const float m_UILevelScaleTime = 0.5f;
        internal const float m_UIShowLevelPlayTime = 1f;
        /// <summary>The win counter's roll, in seconds.</summary>
        internal const float m_WinJumpTime = 1f;
        /// <summary>The free game's background: the entry after the three levels' (0-based).</summary>
        internal const int m_FreeGameId = 3;

        /// <summary>Music plays unless it was banned (the music-mute preference GameConst.KEY_SOUND_MUSIC_MUTE).</summary>
        internal static bool GetMusicOn()
        {
            return PlayerPrefs.GetInt(GameConst.KEY_SOUND_MUSIC_MUTE, 0) == 0;
        }

        internal static void SetMusicBan(bool a_Ban)
        {
            PlayerPrefs.SetInt(GameConst.KEY_SOUND_MUSIC_MUTE, a_Ban ? 1 : 0);
            LMMonoSingleton<SoundManager>.GetInstance().RefreshBgmMute();
        }

        /// <summary>A tweened amount as the whole number it shows.</summary>
        internal static long GetLongValue(float a_Value)
        {
            return (long)a_Value;
        }
    }
}
