/*
 * Fetches the game's JSON configuration, either over HTTP from a server URL or from a TextAsset
 * under Resources, as GameSetting chooses in Start. Both paths hand the text to setConfigData. If
 * the parsed config holds at least one IP entry, setConfigData stores it on the GameManager
 * singleton and clears the saved "CStateDownload" flag. The serializable classes mirror the JSON
 * layout, and JsonUtility matches fields by name, so field spellings must stay identical to the
 * JSON keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IPData {
    [SerializeField] public string ip;
    [SerializeField] public int port;
}

[Serializable]
public class JosnConfigData {
    [SerializeField] public string version;
    [SerializeField] public string build_mode;
    [SerializeField] public string manifest_url;
    [SerializeField] public string asserts_url;
    [SerializeField] public string assetbundle_url;
    [SerializeField] public List<IPData> ip_data;
}

[Serializable]
public class AssetBundleJson {
    public AssetBundleJsonBody[] GameList;
}

[Serializable]
public class AssetBundleJsonBody {
    [SerializeField] public string game_id;
    [SerializeField] public string version;
    [SerializeField] public bool dowload_limit;
    [SerializeField] public string manifest_url;
    [SerializeField] public string asserts_url;
}

public class UILogo : MonoBehaviour {
    IEnumerator StartLoadConfigJson(string url) {
        WWW postData = new WWW(url);
        // Yielding the WWW suspends the coroutine until the request finishes. After that, error is
        // non-null on failure, and the Dispose below releases the request either way.
        yield return postData;

        if (postData != null && postData.isDone) {
            if (postData.error != null) {
                Debug.LogError(postData.error);
            } else {
                setConfigData(postData.text);
            }
        } else {
            Debug.LogError(" postData is null !!! ");
        }
        postData.Dispose();
    }

    void OnDestroy() {
    }

    void setConfigData(string str) {
        if (str != null && str.Length > 0) {
            JosnConfigData mJosnConfigData = JsonUtility.FromJson<JosnConfigData>(str); // str is josn dada;
            // A config with an empty server list is rejected, so nothing is stored and the
            // download flag is left as it was.
            if (mJosnConfigData != null && mJosnConfigData.ip_data.Count > 0) {
                GameManager.GetInstance().josnConfigData = mJosnConfigData;
                LocalSave.SetBool("CStateDownload", false);
            } else {
                Debug.LogError(" JosnConfigData parse error !!! ");
            }
        } else {
            Debug.LogError(" postData.text is null !!! ");
        }
    }

    void Start() {
        if (GameSetting.mLoadJsonConfigForServer) {
            // Seconds since 1970-01-01, taken as UTC and shifted to local time, as a fractional
            // number. Appending it as a query value makes every launch request a different URL, so
            // a cached response is not reused.
            double time = (System.DateTime.Now - new System.DateTime(1970, 1, 1).ToLocalTime()).TotalSeconds;
            string url = GameSetting.mLoadJsonConfigForServerUrl + "?time=" + time;
            StartCoroutine(StartLoadConfigJson(url));
        } else {
            string localData = GameSetting.mLoadLocalConfigData;
            TextAsset text = Resources.Load(localData) as TextAsset; // 本機測試數據
            if (text != null) {
                setConfigData(text.text);
            } else {
                Debug.Log(" Local data is null !!! ");
            }
        }
    }
}
