/*
 * Prepares the login screen at startup by handing background music clips to LoginManager, muting
 * global volume unless the sound preference is non-zero, and then reading the first configured
 * server entry. A non-empty IP shows "Test Mode" and connects to that IP and port, while a null or
 * empty IP clears the label and switches to offline connection. The login page opens only when the
 * config and a non-empty IP list exist.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILogin : MonoBehaviour
{
    [SerializeField]
    Text showTestWord;
    [SerializeField]
    AudioClip mLobbyBGMClip;
    [SerializeField]
    AudioClip mGameBGMClip;

    void ReadJson()
    {
        JosnConfigData JosnConfigData = LMMonoSingleton<GameManager>.GetInstance().josnConfigData;
        if (JosnConfigData != null)
        {
            List<IPData> lstIPData = JosnConfigData.ip_data;
            if (lstIPData != null && lstIPData.Count > 0)
            {
                //测试服状态显示
                IPData ipData = lstIPData[0];
                // Only the first list entry is consulted, and its IP alone decides test labelling
                // and connection mode.
                if (ipData.ip != null && ipData.ip != string.Empty)
                {
                    showTestWord.text = "Test Mode";
                }
                else
                {
                    showTestWord.text = string.Empty;
                }

                PageManager.OpenPage(PageManager.NAME_UI_LOGIN, false);

                if (ipData.ip == null || ipData.ip == string.Empty)
                {
                    GameSocketManager.ToOfflineConnect();
                    // Returning here keeps ConnectToServer from running with an empty address.
                    return;
                }
                LMMonoSingleton<Boot>.GetInstance().ConnectToServer(ipData.ip, ipData.port);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        LoginManager loginManager = LMMonoSingleton<LoginManager>.GetInstance();
        loginManager.SetClips(mLobbyBGMClip, mGameBGMClip);
        // A missing key reads as 0, so sound starts muted until the preference is stored non-zero.
        int value = PlayerPrefs.GetInt(GameConst.PlayerPrefsKey_SoundEnable, 0);
        if (value == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().SetGlobalVolume(SoundManager.MIN_VOLUME, false);
        }

        ReadJson();
    }
}
