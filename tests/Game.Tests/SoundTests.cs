/*
 * Checks how SoundManager spreads clips over the AudioSources on its object, how loop starts are
 * matched by stops, and how the mute settings in PlayerPrefs take effect. Each test starts a fresh
 * client, waits until the login page shows and the socket is connected, and then takes the sources
 * in GetComponents order. StopAllSounds is called first where a test needs both effect sources
 * free.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>SoundManager on the start scene's three sources: 0 music, 1 and 2 effects.</summary>
    public class SoundTests
    {
        static AudioSource[] Started(Client c)
        {
            c.Start();
            // Waiting for the login page and the connection puts the start scene and its login
            // music in place before any source is read.
            Assert.True(c.RunUntil(() => c.Shows("DyUIRoot/LoginPage/mLoginButton") && GameSocketManager.GetConnectStatus() == enConnectStatus.enConnectStatus_Connected));
            return SoundManager.GetInstance().GetComponents<AudioSource>();
        }

        [Fact]
        public void AButtonPlaysItsClipOnTheFirstFreeEffectSource()
        {
            using (Client c = new Client())
            {
                AudioSource[] s = Started(c);
                Assert.Equal("BGM_LOGIN", s[0].clip.name);
                Assert.True(s[0].loop && s[0].isPlaying);
                c.Do("click DyUIRoot/LoginPage/mLoginButton");
                // The click sound lands on source 1; BET_CLICK then goes to source 2 because
                // source 1 is still playing, and source 1 keeps its clip.
                Assert.Equal("COMMON_BUTTON", s[1].clip.name);
                Assert.True(s[1].isPlaying);
                SoundManager.GetInstance().PlaySound(SoundManager.BET_CLICK);
                Assert.Equal("BET_CLICK", s[2].clip.name);
                Assert.Equal("COMMON_BUTTON", s[1].clip.name);

                List<string> errors = new List<string>();
                // An unknown clip name is reported as an error-level log, not an exception; the
                // handler is detached right after so later logs are not collected.
                Application.LogCallback log = (text, trace, type) => { if (type == LogType.Error) errors.Add(text); };
                Application.logMessageReceived += log;
                SoundManager.GetInstance().PlaySound("NO_SUCH_CLIP");
                Application.logMessageReceived -= log;
                Assert.Contains("soundName : NO_SUCH_CLIP is not exist !!!", errors);
            }
        }

        [Fact]
        public void LoopsStopWhenEveryStartHasItsStop()
        {
            using (Client c = new Client())
            {
                AudioSource[] s = Started(c);
                SoundManager.GetInstance().StopAllSounds();
                SoundManager.GetInstance().PlayLoopSoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
                SoundManager.GetInstance().PlayLoopSoundByKey(SoundManager.SoundTact.COMMON_BUTTON_BACK);
                // Two starts need two stops: after one stop both loops still play, after the
                // second both have stopped.
                SoundManager.GetInstance().StopLoopSound();
                Assert.True(s[1].isPlaying && s[2].isPlaying);
                SoundManager.GetInstance().StopLoopSound();
                Assert.False(s[1].isPlaying || s[2].isPlaying);
                // A stop with nothing playing must not leave a count behind, which the following
                // single start and stop confirm.
                SoundManager.GetInstance().StopLoopSound();
                SoundManager.GetInstance().PlayLoopSoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
                SoundManager.GetInstance().StopLoopSound();
                Assert.False(s[1].isPlaying);
            }
        }

        [Fact]
        public void TheMuteKeysSilenceEffectsAndMusic()
        {
            using (Client c = new Client())
            {
                AudioSource[] s = Started(c);
                SoundManager.GetInstance().StopAllSounds();
                // Muting effects stores 1 under the effect-mute key and leaves source 1 idle when
                // a sound is played.
                SoundManager.GetInstance().MuteEff();
                Assert.Equal(1, PlayerPrefs.GetInt(GameConst.KEY_SOUND_EFFECT_MUTE));
                SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
                Assert.False(s[1].isPlaying);
                SoundManager.GetInstance().UnmuteEff();
                Assert.False(SoundManager.GetInstance().CheckEffIsMute());
                SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
                Assert.True(s[1].isPlaying);

                // Music mute is set directly in PlayerPrefs; PlayBgmByKey still swaps in the lobby
                // clip, but on a muted source.
                PlayerPrefs.SetInt(GameConst.KEY_SOUND_MUSIC_MUTE, 1);
                SoundManager.GetInstance().PlayBgmByKey(SoundManager.BgmType.BGM_LOBBY);
                Assert.True(s[0].mute);
                Assert.Equal("BGM_LOBBY", s[0].clip.name);
            }
        }
    }
}
