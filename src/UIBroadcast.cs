/*
 * Polls the lobby broadcast queue every tenth frame and shows one message at a time as scrolling
 * marquee text. A message passes only if it starts with '0' or with the current game id. The id
 * prefix is then stripped, and game-specific fields are handled for games 7 and 17. Once the three
 * scroll passes end, the next queued message is played, or the marquee is hidden if none passes.
 * The bPlaying flag stops a new message from starting while one is scrolling.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UIBroadcast : MonoBehaviour
{
    [SerializeField]
    private GameObject showRoot;
    [SerializeField]
    private Text mValueText;
    private bool bPlaying;

    /// <summary>
    /// "-1" means the id is not set, and Start then replaces it with the active scene name.
    /// </summary>
    public string mCurGameId = "-1";

    /// <summary>
    /// For game "17" only, the text is split on '^'. The first part goes to the game root if it
    /// exists, and the second part becomes the displayed text. The method always returns true.
    /// </summary>
    bool CheckGame17Info(ref string info1)
    {
        bool bRet = true;
        if (mCurGameId.Equals("17"))
        {
            string[] value = info1.Split('^');
            if (value.Length > 1)
            {
                if (Game17.UIGame17Root.Get() != null)
                    Game17.UIGame17Root.Get().SetBroadcastInfo(value[0]);
                info1 = value[1];
            }
            else
            {
                info1 = value[0];
            }
        }

        return bRet;
    }


    void Update()
    {
        if (Time.frameCount % 10 == 0)
            CheckBroadCastQueue();
    }

    private bool CheckBroadCastQueue()
    {
        if (LobbyManager.GetInstance().GetBroadCasterQueue().Count > 0 && !bPlaying)
        {//队列中有数据
            string content = LobbyManager.GetInstance().GetBroadCasterQueue().Dequeue();

            if (string.IsNullOrEmpty(content))
            {
                return false;
            }

            // Messages that start with '0' are accepted for every game; any other message must
            // start with the current id.
            if (content[0] != '0' && !content.StartsWith(mCurGameId))
            {
                content = null;
                return false;
            }

            // This removes as many leading characters as the id has, including for messages that
            // were accepted by their leading '0'.
            content = content.Remove(0, mCurGameId.Length);
            if (!CheckTable(ref content))
                return false;

            if (!CheckGame17Info(ref content))
                return false;

            bPlaying = true;
            Play(content);
            return true;
        }
        return false;
    }

    /// <summary>
    /// For game "7", the next two characters name a table. "24", "36" or "50" must match the
    /// current table type, "00" matches any table, and any other code is rejected. On a match the
    /// code is stripped, so "36hello" at table T36 becomes "hello".
    /// </summary>
    bool CheckTable(ref string info1)
    {
        bool bRet = true;
        if (mCurGameId.Equals("7"))
        {
            if (info1.StartsWith("24"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T24)
                {
                    info1 = null;
                    bRet = false;
                }
            }
            else if (info1.StartsWith("36"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T36)
                {
                    info1 = null;
                    bRet = false;
                }
            }
            else if (info1.StartsWith("50"))
            {
                if (Game7.UIGame7Root.Instance.CurTableType != Game7.enTableType.T50)
                {
                    info1 = null;
                    bRet = false;
                }
            }
            else if (info1.StartsWith("00"))
            {
                bRet = true;
            }
            else
            {
                info1 = null;
                bRet = false;
            }
            if (bRet)
                info1 = info1.Remove(0, 2);
        }
        return bRet;
    }

    private void OnTweenFinish()
    {
        // The flag is cleared first so the queue check can start the next message; the marquee is
        // hidden only when none starts.
        bPlaying = false;
        if (!CheckBroadCastQueue())
        {
            showRoot.SetActive(false);
        }
    }

    public void Play(string valueInfo)
    {
        showRoot.SetActive(true);
        string[] arrInfo = valueInfo.Split('^');
        valueInfo = arrInfo[0];
        mValueText.text = valueInfo;
        // For a 300-unit-wide text, the travel distance is 832 units. At 60 units per second that
        // takes about 13.9 s per pass, moving from x 480 to -352. OnComplete runs after all three
        // loops.
        float fTotalWidth = mValueText.preferredWidth + 432 + 100;
        float fSpeed = 60f;
        Debug.LogError("fTotalWidth:" + mValueText.preferredWidth);
        mValueText.rectTransform.localPosition = new Vector3(480f, mValueText.rectTransform.localPosition.y, mValueText.rectTransform.localPosition.z);
        mValueText.rectTransform.DOLocalMoveX(480f - fTotalWidth, fTotalWidth / fSpeed).SetEase(Ease.Linear).SetLoops(3).OnComplete(OnTweenFinish);

        if (mCurGameId.CompareTo("6") == 0 && arrInfo.Length >= 2)
        {
            if (UIGame6Root.Get() != null)
            {
                UIGame6Root.Get().ShowNotice(arrInfo[1]);
            }
        }
        else if (mCurGameId.CompareTo("30") == 0)
        {
            if (UIGame30Root.Get() != null)
            {
                UIGame30Root.Get().SetRank(LobbyManager.GetInstance().GetGame30LotteryNum());
            }
            // The stored lottery number is reset even when no game 30 root exists.
            LobbyManager.GetInstance().SetGame30LotteryNum(0);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (mCurGameId == "-1")
        {
            mCurGameId = SceneManager.GetActiveScene().name;
        }
    }

    void OnDestroy()
    {
        mValueText = null;
    }

    public void pushMarquee(string message)
    {
    }
}
