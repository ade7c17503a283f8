using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lottery's page of bet games (the root's small-game page): a game's button opens its panel on
/// the root; the live button opens the live-stream panel on the source the panel chooses.
/// </summary>
public class UILotteryPage : MonoBehaviour
{
    //按游戏编号（SelectGame 的参数）排列
    [SerializeField]
    private Button[] games;
    [SerializeField]
    private Button liveButton;
    [SerializeField]
    private UILotteryLiveStream liveStream;

    void Awake()
    {
        for (int i = 0; i < games.Length; i++)
        {
            int id = i;
            games[i].onClick.AddListener(delegate { OpenGame(id); });
        }
        liveButton.onClick.AddListener(delegate { liveStream.gameObject.SetActive(true); });
        liveStream.MyStart();
    }

    void OpenGame(int id)
    {
        UIGame40Root.GetInstance().SelectGame(id);
        gameObject.SetActive(false);
    }

    /// <summary>Plays the stream of a source (0 or 1), whose address is a setting.</summary>
    public void LotteryClickClolor(int index)
    {
        liveStream.SetLiveData(GameSetting.mLotteryLiveUrls[index], true);
    }

    public void OnClose()
    {
        liveStream.GetComponent<UMP.UniversalMediaPlayer>().Stop();
        liveStream.gameObject.SetActive(false);
    }

    public void LotteryIDLanguage(Text source1, Text source2)
    {
        source1.text = LocManager.GetInstance().GetText(KEY.KEY_LOTTERY_LIVE_SOURCE_1);
        source2.text = LocManager.GetInstance().GetText(KEY.KEY_LOTTERY_LIVE_SOURCE_2);
    }
}
