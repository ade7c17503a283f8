/*
 * Keeps the open UI pages in openedPages in the order they were opened, and the last entry counts
 * as the top page. Opening a page creates a copy of its prefab under the DyUIRoot object, gives it
 * the prefab's name and canvas sorting orders above the current top page, then appends it to the
 * list. Closing finds a page by its name or by the last part of its path, destroys it and removes
 * it from the list. Game pages resolve a name from pageDefines using a game id, a GamePage slot
 * and an extra offset, then go through the same open and close steps. The path getters choose a
 * prefab from LoginManager layout or skin flags, the two head getters share one cached atlas, and
 * game messages are sent to the socket as JSON.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public partial class PageManager
{
    /// <summary>
    /// 獲取當前彈出的窗口名
    /// </summary>
    /// <returns>窗口名</returns>
    public static string GetTopPageName()
    {
        // When no page is open, or the last entry is null (Unity's equality also treats a
        // destroyed object as null), the result is the empty string. Callers can therefore compare
        // names without a null check.
        string key = string.Empty;
        if (PageManager.openedPages.Count > 0 && PageManager.openedPages[PageManager.openedPages.Count - 1] != null)
        {
            key = PageManager.openedPages[PageManager.openedPages.Count - 1].name;
        }
        return key;
    }

    /// <summary>
    /// 確認當前窗口是否已經開啟
    /// </summary>
    /// <param name="name">窗口名</param>
    /// <returns>是否處於開啓狀態（true=開啓／false=關閉）</returns>
    public static bool IsPageOpen(string name)
    {
        // Searches in opening order and compares names exactly. Pass the bare page name such as
        // "TipsPage", not a prefab path. OpenOrCloseOpenPanel does this by cutting the path at its
        // last slash. Null entries are skipped.
        for (int i = 0; i < PageManager.openedPages.Count; i++)
        {
            if (PageManager.openedPages[i] != null && PageManager.openedPages[i].name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// ポップアップの生成
    /// </summary>
    /// <param name="prefab">選択されたリソース</param>
    public static GameObject InstantiatePage(GameObject prefab)
    {
        // Returns null when the prefab is null. If DyUIRoot is missing, the copy is still created
        // and returned, but it is not parented, added to openedPages or activated, so IsPageOpen
        // and ClosePage cannot find it by name.
        GameObject gameObject = null;
        GameObject gameObject2 = prefab;
        if (gameObject2 != null)
        {
            gameObject = GameObject.Instantiate(gameObject2);
            if (gameObject != null)
            {
                // An object named Camera must exist whenever the new page has a Canvas, because
                // its Camera component is read for every canvas further down.
                GameObject gameObject3 = GameObject.Find("Camera");
                GameObject gameObject4 = GameObject.Find("DyUIRoot");
                if (gameObject4 != null)
                {
                    // Unity names a copy "<prefab>(Clone)"; restoring the prefab name is what lets
                    // IsPageOpen and the close methods find the page by name.
                    gameObject.name = prefab.name;
                    gameObject.transform.SetParent(gameObject4.transform);
                    // SetParent keeps the world position by default, so the local position and
                    // scale are reset afterwards. This places the page at the root's origin at
                    // unit scale, whatever the prefab was saved with.
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    // The base sorting order is 100 when nothing is open or the top page has no
                    // Canvas. Otherwise it is the absolute sortingOrder of the first Canvas that
                    // GetComponentInChildren finds on the top page. For example, if the top page's
                    // first canvas is at 102, the new page's canvases get 104 and 105.
                    int num = 100;
                    if (PageManager.openedPages.Count > 0 && PageManager.openedPages[PageManager.openedPages.Count - 1] != null)
                    {
                        Canvas componentInChildren = PageManager.openedPages[PageManager.openedPages.Count - 1].GetComponentInChildren<Canvas>();
                        if (componentInChildren != null)
                        {
                            num = Mathf.Abs(componentInChildren.sortingOrder);
                        }
                    }
                    Canvas[] componentsInChildren = gameObject.GetComponentsInChildren<Canvas>();
                    if (componentsInChildren != null)
                    {
                        for (int i = 0; i < componentsInChildren.Length; i++)
                        {
                            if (componentsInChildren[i] != null)
                            {
                                // The first two canvases, in the order GetComponentsInChildren
                                // returns them, get base+2 and all later ones get base+3. With
                                // base 100, canvases 0 and 1 get 102 and canvases 2 and up get
                                // 103. The next page reads only this page's first canvas, so a run
                                // of pages climbs 102, 104, 106 and so on.
                                if (i < 2)
                                {
                                    componentsInChildren[i].sortingOrder = num + 2;
                                }
                                else
                                {
                                    componentsInChildren[i].sortingOrder = num + 2 + 1;
                                }
                                componentsInChildren[i].worldCamera = gameObject3.GetComponent<Camera>();
                            }
                        }
                    }
                    // Appending here makes this page the top for GetTopPage, GetTopPageName and
                    // the next page's sorting base. It is activated only after parenting and
                    // sorting, so a prefab saved inactive appears already in place.
                    PageManager.openedPages.Add(gameObject);
                    gameObject.SetActive(true);
                }
                else
                {
                    Debug.LogError("UIRoot not found !!!!");
                }
            }
        }
        else
        {
            Debug.LogError("prefab not found !!!!");
        }
        return gameObject;
    }

    /// <summary>
    /// 關閉視窗
    /// </summary>
    /// <param name="path">Prefab路徑</param>
    public static void ClosePage(string path)
    {
        // Logs at error level on every close, showing the path exactly as the caller passed it.
        Debug.LogError("Pop:" + path);
        // num stays -1 when no page matches, so an unknown path or name does nothing. The first
        // match in opening order wins. If two copies of a prefab are open (OpenPage with multiple
        // true), the older copy closes first.
        int num = -1;
        for (int i = 0; i < PageManager.openedPages.Count; i++)
        {
            if (PageManager.openedPages[i] != null)
            {
                // A page matches when its name equals the path or is the path's last part, so
                // "Prefabs/UI/TipsPage" closes the page named "TipsPage".
                if (PageManager.openedPages[i].name.Equals(path) || path.EndsWith("/" + PageManager.openedPages[i].name))
                {
                    num = i;
                    break;
                }
            }
        }
        if (num >= 0)
        {
            // Unity's Destroy takes effect at the end of the frame, but RemoveAt runs at once.
            // IsPageOpen and GetTopPage therefore stop seeing the page straight away.
            UnityEngine.Object.Destroy(PageManager.openedPages[num]);
            PageManager.openedPages.RemoveAt(num);
        }
    }

    /// <summary>
    /// 取得最上層的視窗
    /// </summary>
    public static GameObject GetTopPage()
    {
        // Unlike GetTopPageName, this returns the last entry without a null check. If that page
        // was destroyed by other code while still in the list, the result compares equal to null.
        GameObject result = null;
        if (PageManager.openedPages.Count > 0)
        {
            result = PageManager.openedPages[PageManager.openedPages.Count - 1];
        }
        return result;
    }

    /// <summary>
    /// 關閉視窗
    /// </summary>
    /// <param name="index">CommonDefine.CommonPage索引</param>
    /// <param name="pageDefine">頁面路徑定義索引</param>
    /// <param name="extra">額外的索引,用於同頁籤不同視窗</param>
    internal static void CloseGamePage(GameConst.GameType index, PageManager.GamePage pageDefine, int extra = 0)
    {
        // An empty result from the lookup still reaches ClosePage, which then closes nothing unless a
        // tracked page has an empty name.
        string path = PageManager.GetGamePagePath((int)index, pageDefine, extra);
        PageManager.ClosePage(path);
    }

    /// <summary>
    /// 開啓視窗
    /// </summary>
    /// <param name="index">CommonDefine.CommonPage索引</param>
    /// <param name="pageDefine">頁面路徑定義索引</param>
    /// <param name="extra">額外的索引,用於同頁籤不同視窗</param>
    internal static GameObject OpenGamePage(int index, PageManager.GamePage pageDefine, int extra = 0)
    {
        // Only casts the int to GameType. The page lookup converts it back to int, so an id with
        // no enum name still finds its pageDefines entry.
        return PageManager.OpenGamePage((GameConst.GameType)index, pageDefine, extra);
    }

    /// <summary>
    /// 開窗
    /// </summary>
    /// <param name="index">CommonDefine.CommonPage索引</param>
    /// <param name="pageDefine">頁面路徑定義Enum</param>
    /// <param name="extra">額外的索引,用於同頁籤不同視窗</param>
    /// <returns>開啟的物件</returns>
    internal static GameObject OpenGamePage(GameConst.GameType index, PageManager.GamePage pageDefine, int extra = 0)
    {
        // An empty path means there is no pageDefines entry for the game or the slot is out of
        // range. In that case null is returned and nothing is loaded or opened.
        string text = PageManager.GetGamePagePath((int)index, pageDefine, extra);
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        // For the log, index.ToString() gives the GameType name, or the number when the value has
        // no name. OpenGamePageByPath opens with multiple false, so an already open page is
        // returned instead of a second copy. The table entries are bare names with no folder, so
        // Resources.Load looks for them at the top of a Resources folder.
        return PageManager.OpenGamePageByPath(text, index.ToString());
    }

    internal static string GetGamePagePath(int index, PageManager.GamePage pageDefine, int extra = 0)
    {
        // Stays empty unless some entry with this gameId has the slot in range.
        string text = string.Empty;
        // The loop does not stop at a match. If two entries shared a gameId, a later one with an
        // in-range slot would override the earlier result.
        for (int i = 0; i < PageManager.pageDefines.Length; i++)
        {
            if (PageManager.pageDefines[i].gameId == index)
            {
                // The slot is the GamePage value plus extra. For game 1017, RoomPage (1) gives
                // "UIRoomFiveDragonNewForVertical". ExtraPage (4) gives
                // "UIGame17NewChoiceDragonPage" with extra 0, "UIGame17NewGamblePage" with extra 1
                // and "UIGame17NewBigWinPage" with extra 2. Extra 3 gives slot 7, which is out of
                // range, so the result is empty. A negative extra can reach a lower slot: RulePage
                // with extra -1 gives the room page.
                int num = (int)pageDefine + extra;
                if (0 <= num && num < PageManager.pageDefines[i].pages.Length)
                {
                    text = PageManager.pageDefines[i].pages[num];
                }
            }
        }
        return text;
    }

    /// <summary>
    /// Overload for callers that hold a GameType. It gives the same result as the int form.
    /// </summary>
    internal static string GetGamePagePath(GameConst.GameType index, PageManager.GamePage pageDefine, int extra = 0)
    {
        return PageManager.GetGamePagePath((int)index, pageDefine, extra);
    }

    /// <summary>
    /// 通過代號取atlas指定的UI代號
    /// </summary>
    /// <param name="index">atlas代號</param>
    /// <returns>頭像</returns>
    public static UnityEngine.Sprite GetHeadSprite(int index)
    {
        // The head atlas loads once on first use and is cached in headAtlas. If the resource is missing
        // or is not a SpriteAtlas, headAtlas stays null and the GetSprite call throws.
        if (PageManager.headAtlas == null)
        {
            UnityEngine.Object @object = Resources.Load("SpriteAtlas/headAtlas");
            PageManager.headAtlas = (@object as SpriteAtlas);
        }
        // The sprite name is "actor_head_" followed by the index, so index 3 looks up
        // "actor_head_3". An index with no sprite of that name returns null.
        return PageManager.headAtlas.GetSprite("actor_head_" + index);
    }

    public static Sprite[] GetHeadSprites()
    {
        // Uses the same lazy load and the same headAtlas field as GetHeadSprite, so whichever of
        // the two runs first loads the atlas for both.
        if (PageManager.headAtlas == null)
        {
            PageManager.headAtlas = (Resources.Load("SpriteAtlas/headAtlas") as SpriteAtlas);
        }
        List<Sprite> list = new List<Sprite>();
        Sprite sprite = null;
        // Tries the names actor_head_0 up to actor_head_(spriteCount-1) and skips names that are
        // missing. An atlas holding actor_head_0, actor_head_1 and actor_head_5 has spriteCount 3,
        // so this yields only the first two. After a gap, a sprite's position in the array no
        // longer matches its head index.
        for (int i = 0; i < PageManager.headAtlas.spriteCount; i++)
        {
            sprite = PageManager.headAtlas.GetSprite("actor_head_" + i);
            if (sprite != null)
            {
                list.Add(sprite);
            }
        }
        // Copies the found sprites into an array of exactly the found count. If none match, the
        // array is empty, not null.
        Sprite[] array = new Sprite[list.Count];
        for (int j = 0; j < list.Count; j++)
        {
            array[j] = list[j];
        }
        return array;
    }

    /// <summary>
    /// cmd is sent as the enum's int value and subCmd as given. privateData is carried as one
    /// string inside body, so any structured payload must already be encoded by the caller. The
    /// whole message is serialized with Unity's JsonUtility before it is handed to
    /// GameSocketManager.Send.
    /// </summary>
    public static void SendGameMessage(CommandId cmd, string gameId, int subCmd, string privateData)
    {
        ClientProto.CS_CMD_GAME_MESSAGE cs_CMD_GAME_MESSAGE = new ClientProto.CS_CMD_GAME_MESSAGE();
        cs_CMD_GAME_MESSAGE.cmd = (int)cmd;
        cs_CMD_GAME_MESSAGE.gameid = gameId;
        cs_CMD_GAME_MESSAGE.subcmd = subCmd;
        cs_CMD_GAME_MESSAGE.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        cs_CMD_GAME_MESSAGE.body.privatedata = privateData;
        string json = JsonUtility.ToJson(cs_CMD_GAME_MESSAGE);
        GameSocketManager.Send(json, false);
    }

    /// <summary>
    /// Like the getters after it, this reads a LoginManager flag at call time, so a layout change
    /// is picked up on the next call. Most of them check IsVerticalMode and return a prefab under
    /// Prefabs/Special, a game's Vertical folder or a Vertical-suffixed name.
    /// </summary>
    [SpecialName]
    public static string GetMessageBoxPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MessageBoxPageVertical";
        }
        return "Prefabs/UI/MessageBoxPage";
    }

    [SpecialName]
    public static string GetGame4BackPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4BackPageForVertical";
        }
        return "Prefabs/UI/Game4BackPage";
    }

    [SpecialName]
    public static string GetGame5ChatPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5ChatPageForVertical";
        }
        return "Prefabs/Game5/Game5ChatPage";
    }

    [SpecialName]
    public static string GetGame4ChatPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ChatPageForVertical";
        }
        return "Prefabs/UI/Game4ChatPage";
    }

    [SpecialName]
    public static string GetProfilePagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/ProfilePageVertical";
        }
        return "Prefabs/UI/ProfilePage";
    }

    [SpecialName]
    public static string GetTipsPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TipsPageVertical";
        }
        return "Prefabs/UI/TipsPage";
    }

    [SpecialName]
    public static string GetSettingPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SettingPageVertical";
        }
        return "Prefabs/UI/SettingPage";
    }

    [SpecialName]
    public static string GetMailPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MailPageVertical";
        }
        return "Prefabs/UI/MailPage";
    }

    [SpecialName]
    public static string GetSendMailPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SendMailPageVertical";
        }
        return "Prefabs/UI/SendMailPage";
    }

    [SpecialName]
    public static string GetGame4ProfilePagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ProfilePageForVertical";
        }
        return "Prefabs/UI/Game4ProfilePage";
    }

    [SpecialName]
    public static string GetTakeCoinPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TakeCoinPageForVertical";
        }
        return "Prefabs/UI/TakeCoinPage";
    }

    [SpecialName]
    public static string GetCheckCardPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/CheckCardPageForVertical";
        }
        return "Prefabs/UI/CheckCardPage";
    }

    [SpecialName]
    public static string GetGartaroBankPagePath()
    {
        // This bank page follows the bank rule flag, not the layout, so when the flag is set its
        // Special variant is returned even with IsVerticalMode off.
        if (LoginManager.IsBankRequireRule)
        {
            return "Prefabs/Special/BankPage_gartaroVertical";
        }
        return "Prefabs/UI/BankPage_gartaro";
    }

    [SpecialName]
    public static string GetStoreOrBankPagePath()
    {
        // The store branch is checked first. Within it, the useStorePage3 flag outranks IsExtendedSkin, and StorePage
        // is the fallback. Only outside that branch does the bank rule flag pick the bank page.
        if (LMMonoSingleton<LoginManager>.GetInstance().IsChips())
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().useStorePage3)
            {
                return "Prefabs/Special/StorePage3";
            }
            // For example, with IsChips true, useStorePage3 false and IsExtendedSkin true, the
            // result is "Prefabs/Special/StorePage2". With both flags false it is
            // "Prefabs/Special/StorePage".
            if (LMMonoSingleton<LoginManager>.GetInstance().IsExtendedSkin())
            {
                return "Prefabs/Special/StorePage2";
            }
            return "Prefabs/Special/StorePage";
        }
        if (LoginManager.IsBankRequireRule)
        {
            return "Prefabs/Special/BankPageVertical";
        }
        return "Prefabs/UI/BankPage";
    }

    [SpecialName]
    public static string GetBankRecordPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/BankRecordPageVertical";
        }
        return "Prefabs/UI/BankRecordPage";
    }

    [SpecialName]
    public static string GetGame5BackPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5BackPageForVertical";
        }
        return "Prefabs/Game5/Game5BackPage";
    }

    [SpecialName]
    public static string GetGame5RulesPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5RulesPageForVertical";
        }
        return "Prefabs/Game5/Game5RulesPage";
    }

    [SpecialName]
    public static string GetDominoRoomPagePath()
    {
        // The skin 11 check comes before the layout check, so that skin always gets the ixlario
        // room page in either orientation.
        if (LoginManager.IsSkin11)
        {
            return IxlaRio.UGUIHelper.S_ROOMPAGE_IXLARIO;
        }
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/DuominoRoomPageVertical";
        }
        return "Prefabs/RoomPage/DuominoRoomPage";
    }

    [SpecialName]
    public static string GetSevenPokerRoomPageName()
    {
        // Returns a bare page name rather than a Resources path. It fits IsPageOpen, which
        // compares names only, but it is not a path to load.
        if (LoginManager.IsVerticalMode)
        {
            return "SevenPokerRootVertical";
        }
        return "SevenPokerRoomPage";
    }

    [SpecialName]
    public static string GetRoomPagePath()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/RoomPageVertical";
        }
        return "Prefabs/RoomPage/RoomPage";
    }

    /// <summary>
    /// Fields ending in Path hold Resources paths for OpenPage or ClosePage. Fields ending in Name
    /// hold bare page names for IsPageOpen and ClosePage, which match a page whose name equals the
    /// string. Unlike the readonly fields further down, these are settable statics.
    /// </summary>
    public static string RegisterPagePath = "Prefabs/UI/RegisterPage";

    public static string Game4ConfirmPagePath = "Prefabs/UI/Game4ConfirmPage";

    public static string RoomPagePath = "Prefabs/UI/RoomPage";

    public static string InputNamePagePath = "Prefabs/UI/InputNamePage";

    public static string NetTipsPagePath = "Prefabs/UI/NetTipsPage";

    public static string WaitTipsPagePath = "Prefabs/UI/waitTipsPage";

    public static string TutorialPagePath = "Prefabs/UI/TutorialPage";

    public static string BonusPagePath = "Prefabs/UI/BonusPage";

    public static string AnnouncementPagePath = "Prefabs/UI/AnnouncementPage";

    public static string HistoryPagePath = "Prefabs/UI/HistoryPage";

    public static string JackpotPagePath = "Prefabs/UI/JackpotPage";

    public static string Game4JackpotPagePath = "Prefabs/UI/Game4JackpotPage";

    public static string Game4ResultPagePath = "Prefabs/UI/Game4ResultPage";

    public static string Game4TopTipsPagePath = "Prefabs/UI/Game4TopTipsPage";

    public static string WinJackpotPagePath = "Prefabs/UI/WinJackpotPage";

    public static string QuickSeatPagePath = "Prefabs/UI/QuickSeatPage";

    public static string UrlAdsPagePath = "Prefabs/UI/urlAdsPage";

    public static string NotificationTopTipsPagePath = "Prefabs/UI/NotificationTopTipsPage";

    /// <summary>
    /// The same path that GetStoreOrBankPagePath returns when the bank rule flag is set.
    /// </summary>
    public static string BankPageVerticalPath = "Prefabs/Special/BankPageVertical";

    /// <summary>
    /// The same path that GetBankRecordPagePath returns in upright layout.
    /// </summary>
    public static string BankRecordPageVerticalPath = "Prefabs/Special/BankRecordPageVertical";

    /// <summary>
    /// 開啓中窗口緩存
    /// </summary>
    private static List<GameObject> openedPages = new List<GameObject>();

    /// <summary>
    /// 頭像快取
    /// </summary>
    private static Dictionary<int, Sprite> headSpriteCache = new Dictionary<int, Sprite>();

    /// <summary>
    /// The Game5 paths here are fixed and do not depend on IsVerticalMode, unlike the Game5 back,
    /// chat and rules pages, which have getters.
    /// </summary>
    public static string Game5ConfirmPagePath = "Prefabs/Game5/Game5ConfirmPage";

    public static string Game5JackpotPagePath = "Prefabs/Game5/Game5JackpotPage";

    public static string Game5ProfilePagePath = "Prefabs/Game5/Game5ProfilePage";

    public static string Game5TopTipsPagePath = "Prefabs/Game5/Game5TopTipsPage";

    public static string Game5RulesPage2Path = "Prefabs/Game5/Game5RulesPage2";

    public static string Game5HistoryPagePath = "Prefabs/Game5/Game5HistoryPage";

    public static string Game5WinJackpotPagePath = "Prefabs/Game5/Game5WinJackpotPage";

    /// <summary>
    /// Like the other Name fields, this is compared against a page's GameObject name. It only
    /// matches when the prefab was saved under the same name, because InstantiatePage renames each
    /// copy to its prefab's name.
    /// </summary>
    public static string NumberGameRoomPageName = "NumberGameRoomPage";

    /// <summary>
    /// 頭像圖集快取
    /// </summary>
    public static SpriteAtlas headAtlas = null;

    public static string BandarDaDuRoomPageName = "BandarDaDuRoomPage";

    public static string BandarSeatName = "BandarSeat";

    public static string BandarBuyName = "BandarBuy";

    public static string BandarRulesName = "BandarRules";

    public static string BandarHistoryName = "BandarHistor";

    public static string BandarStakesName = "BandarStakes";

    public static string BandarTipName = "BandarTip";

    public static string BandarTipsPageName = "BandarTipsPage";

    public static string BandarQRoomPageName = "BandarQRoomPage";

    public static string BandarQSeatName = "BandarQSeat";

    public static string BandarQBuyName = "BandarQBuy";

    public static string BandarQRulesName = "BandarQRules";

    public static string BandarQHistoryName = "BandarQHistor";

    public static string BandarQStakesName = "BandarQStakes";

    public static string BandarQTipName = "BandarQTip";

    public static string BandarADuQRoomPageName = "BandarADuQRoomPage";

    public static string BandarADuQSeatName = "BandarADuQSeat";

    public static string BandarADuQBuyName = "BandarADuQBuy";

    public static string BandarADuQRulesName = "BandarADuQRules";

    public static string BandarADuQHistoryName = "BandarADuQHistor";

    public static string BandarADuQStakesName = "BandarADuQStakes";

    public static string BandarADuQTipName = "BandarADuQTip";

    public static string BandarSaKongRoomPageName = "BandarSaKongRoomPage";

    public static string SaKongSeatName = "SaKongSeat";

    public static string SaKongBuyName = "SaKongBuy";

    public static string SaKongRulesName = "SaKongRules";

    public static string SaKongHistoryName = "SaKongHistor";

    public static string SaKongStakesName = "SaKongStakes";

    public static string SaKongTipName = "SaKongTip";

    public static string Big2RoomPageName = "Big2RoomPage";

    public static string Big2SeatName = "Big2Seat";

    public static string Game14OptionsName = "Game14Options";

    public static string Game14ProfilePageName = "Game14ProfilePage";

    public static string Game14RuleName = "Game14Rule";

    public static string Game14ChatPageName = "Game14ChatPage";

    public static string Game14HistoryPageName = "Game14HistoryPage";

    public static string Game14BuyName = "Game14Buy";

    /// <summary>
    /// 遊戲14結果頁
    /// </summary>
    public static string Game14ResultName = "Game14Result";

    /// <summary>
    /// UIRoomSlotMachineInLobby.prefab
    /// </summary>
    internal static readonly string SlotMachineRoomInLobbyPath = "Prefabs/Special/UIRoomSlotMachineInLobby";

    /// <summary>
    /// Game17 五龍棋(房間)
    /// </summary>
    internal static readonly string UIRoomFiveDragonForVerticalName = "UIRoomFiveDragonForVertical";

    /// <summary>
    /// Game17 規則
    /// </summary>
    internal static readonly string UIGame17RulePageName = "UIGame17RulePage";

    /// <summary>
    /// UIGame17ChoiceDragonPage.prefab
    /// </summary>
    internal static readonly string UIGame17ChoiceDragonPageName = "UIGame17ChoiceDragonPage";

    /// <summary>
    /// UIGame17GamblePage.prefab
    /// </summary>
    internal static readonly string UIGame17GamblePageName = "UIGame17GamblePage";

    /// <summary>
    /// Game17 紀錄
    /// </summary>
    internal static readonly string UIGame17RecordPageName = "UIGame17RecordPage";

    internal static readonly string UIRoomCashCoveForVerticalName = "UIRoomCashCoveForVertical";

    /// <summary>
    /// Game18 判定規則
    /// </summary>
    internal static readonly string UIGame18RulePageName = "UIGame18RulePage";
    
    /// <summary>
    /// Game18 開獎紀錄
    /// </summary>
    internal static readonly string UIGame18RecordPageName = "UIGame18RecordPage";

    /// <summary>
    /// 五條龍(房間)
    /// </summary>
    internal static readonly string UIRoomSuperDragonForVerticalName = "UIRoomSuperDragonForVertical";

    /// <summary>
    /// 五條龍規則
    /// </summary>
    internal static readonly string UIGame19RulePageName = "UIGame19RulePage";

    /// <summary>
    /// 五條龍紀錄
    /// </summary>
    internal static readonly string UIGame19RecordPageName = "UIGame19RecordPage";

    /// <summary>
    /// Game20 房間
    /// </summary>
    internal static readonly string UIRoomSuperDragonDeluxeForVerticalName = "UIRoomSuperDragonDeluxeForVertical";

    /// <summary>
    /// Game20遊戲規則
    /// </summary>
    internal static readonly string UIGame20RulePageName = "UIGame20RulePage";

    /// <summary>
    /// Game20收益紀錄
    /// </summary>
    internal static readonly string UIGame20RecordPageName = "UIGame20RecordPage";

    /// <summary>
    /// 飛禽走獸(房間)
    /// </summary>
    internal static readonly string UIRoomBirdsPartyForVerticalName = "UIRoomBirdsPartyForVertical";

    /// <summary>
    /// 飛禽走獸規則
    /// </summary>
    internal static readonly string UIGame21RulePageName = "UIGame21RulePage";

    /// <summary>
    /// 飛禽走獸紀錄
    /// </summary>
    internal static readonly string UIGame21RecordPageName = "UIGame21RecordPage";

    /// <summary>
    /// A bare page name. Finding a page by this name only succeeds if it was opened through
    /// InstantiatePage, which renames each copy to its prefab's name.
    /// </summary>
    internal static readonly string Game25PageName = "Game25Page";

    /// <summary>
    /// Game25 規則
    /// </summary>
    internal static readonly string UIGame25RuleName = "UIGame25Rule";

    /// <summary>
    /// Game25 紀錄
    /// </summary>
    internal static readonly string UIGame25RecordPageName = "UIGame25RecordPage";

    public static string FiveJokerRoomPageName = "FiveJokerRoomPage";

    /// <summary>
    /// Game26 FiveJokerGamble
    /// </summary>
    public static string FiveJokerGambleName = "FiveJokerGamble";

    /// <summary>
    /// Game26Page 房間歷史紀錄
    /// </summary>
    public static string FiveJokerRoomHistoryPageName = "FivejokerRoomHistroyPage";

    /// <summary>
    /// 遊戲30紀錄頁
    /// </summary>
    public static string UIGame30RecordPageName = "UIGame30RecordPage";

    /// <summary>
    /// 遊戲30規則頁
    /// </summary>
    public static string UIGame30RuleName = "UIGame30Rule";

    /// <summary>
    /// 遊戲娛樂頁面
    /// </summary>
    public static string LotteryPageName = "LotteryPage";

    /// <summary>
    /// 遊戲娛樂当期數字注单
    /// </summary>
    public static string LotteryBetListName = "LotteryBetList";

    /// <summary>
    /// 遊戲娛楽下注彈窗
    /// </summary>
    public static string LotterySendBetName = "LotterySendBet";

    /// <summary>
    /// 遊戲引導彈窗
    /// </summary>
    public static string LotteryGameGuideName = "LotteryGameGuide";

    /// <summary>
    /// 遊戲数字頁
    /// </summary>
    public static string LotteryNumberName = "LotteryNumbar";

    /// <summary>
    /// 遊戲数字頁开奖信息
    /// </summary>
    public static string LotteryNumberDataName = "LotteryNumbarData";

    /// <summary>
    /// 遊戲数字開奖数列
    /// </summary>
    public static string LotteryNumberDetailsName = "LotteryNumbarDetails";

    /// <summary>
    /// 遊戲娛楽交易紀錄
    /// </summary>
    public static string LotteryTransactionName = "LotteryTransction";

    /// <summary>
    /// 設定彈窗
    /// </summary>
    public static string SettingGame40PageName = "SettingGame40Page";

    /// <summary>
    /// 彈窗
    /// </summary>
    private static PageDefine[] pageDefines = new PageDefine[]
	{
		new PageDefine
		{
			// GetGamePagePath matches gameId against the int value of a GameType. The order of
			// pages lines up with GamePage: slot 0 is RootPage, 1 RoomPage, 2 RulePage and 3
			// RecordPage. Slots 4 to 6 are reached as ExtraPage plus an extra offset of 0 to 2, so
			// inserting a name shifts every later slot.
			gameId = 1017,
			pages = new string[]
			{
				"Game17Root",
				"UIRoomFiveDragonNewForVertical",
				"UIGame17NewRulePage",
				"UIGame17NewRecordPage",
				"UIGame17NewChoiceDragonPage",
				"UIGame17NewGamblePage",
				"UIGame17NewBigWinPage"
			}
		}
	};

    /// <summary>
    /// 彈窗索引
    /// </summary>
    internal enum GamePage
    {
        /// <summary>
        /// 根頁面
        /// </summary>
        RootPage,

        /// <summary>
        /// 房間
        /// </summary>
        RoomPage,

        /// <summary>
        /// 規則
        /// </summary>
        RulePage,

        /// <summary>
        /// 紀錄
        /// </summary>
        RecordPage,

        /// <summary>
        /// 額外
        /// </summary>
        ExtraPage
    }

    /// <summary>
    /// 彈窗配置
    /// </summary>
    private class PageDefine
    {
        /// <summary>
        /// 遊戲代號
        /// </summary>
        internal int gameId;

        /// <summary>
        /// 可取得的彈窗配置
        /// </summary>
        internal string[] pages;
    }
}
