using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public partial class mn
{
    /// <summary>
    /// 獲取當前彈出的窗口名
    /// </summary>
    /// <returns>窗口名</returns>
    public static string bau()
    {
        string key = string.Empty;
        // Returns an empty string when nothing is open or when the top entry is null.
        if (mn.openedPages.Count > 0 && mn.openedPages[mn.openedPages.Count - 1] != null)
        {
            key = mn.openedPages[mn.openedPages.Count - 1].name;
        }
        return key;
    }

    /// <summary>
    /// 獲取當前彈出的窗口名
    /// </summary>
    /// <returns>窗口名</returns>
    public static string uyq()
    {
        string key = string.Empty;
        if (mn.openedPages.Count > 0 && mn.openedPages[mn.openedPages.Count - 1] != null)
        {
            key = mn.openedPages[mn.openedPages.Count - 1].name;
        }
        return key;
    }

    /// <summary>
    /// 確認當前窗口是否已經開啟
    /// </summary>
    /// <param name="name">窗口名</param>
    /// <returns>是否處於開啓狀態（true=開啓／false=關閉）</returns>
    public static bool bat(string name)
    {
        for (int i = 0; i < mn.openedPages.Count; i++)
        {
            // Compares against instance names, which match prefab names rather than full paths. A
            // resource path such as "Prefabs/UI/TipsPage" never matches here.
            if (mn.openedPages[i] != null && mn.openedPages[i].name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 確認當前窗口是否已經開啟，依窗口名(非路徑)檢查
    /// </summary>
    /// <param name="name">窗口名</param>
    /// <returns>是否處於開啓狀態（true=開啓／false=關閉）</returns>
    public static bool uyp(string name)
    {
        for (int i = 0; i < mn.openedPages.Count; i++)
        {
            // Exact name match only; unlike the close methods, a path ending is not accepted.
            if (mn.openedPages[i] != null && mn.openedPages[i].name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    public static GameObject bav()
    {
        GameObject result = null;
        if (mn.openedPages.Count > 0)
        {
            // The top entry may already be destroyed or null; callers should check it before use.
            result = mn.openedPages[mn.openedPages.Count - 1];
        }
        return result;
    }

    /// <summary>
    /// ポップアップの生成
    /// </summary>
    /// <param name="prefab">選択されたリソース</param>
    public static GameObject bay(GameObject prefab)
    {
        GameObject gameObject = null;
        GameObject gameObject2 = prefab;
        if (gameObject2 != null)
        {
            gameObject = GameObject.Instantiate(gameObject2);
            if (gameObject != null)
            {
                GameObject gameObject3 = GameObject.Find("Camera");
                GameObject gameObject4 = GameObject.Find("DyUIRoot");
                if (gameObject4 != null)
                {
                    // Unity names a copy "<prefab>(Clone)"; restoring the prefab name is what lets
                    // bat, uyp and the close methods find the page by name.
                    gameObject.name = prefab.name;
                    // Parenting before resetting position and scale makes the zero position and
                    // unit scale relative to the UI root.
                    gameObject.transform.SetParent(gameObject4.transform);
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    // Base draw order when no page is open or the top page has no Canvas, so the
                    // first pop-up gets 102 and 103.
                    int num = 100;
                    // A null top entry also leaves the base at 100, even when older pages are
                    // still open below it.
                    if (mn.openedPages.Count > 0 && mn.openedPages[mn.openedPages.Count - 1] != null)
                    {
                        Canvas componentInChildren = mn.openedPages[mn.openedPages.Count - 1].GetComponentInChildren<Canvas>();
                        if (componentInChildren != null)
                        {
                            // The first Canvas of the top page sets the base. For example, a top
                            // page at 104 gives the new page 106 for its first two canvases and
                            // 107 for the rest, so it always draws above it. The absolute value
                            // keeps a negative order from pushing the new page under the one
                            // below.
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
                                // The first two canvases found, the root and its first nested one
                                // in hierarchy order, share one order, and every later nested
                                // canvas is one higher so it draws over them.
                                if (i < 2)
                                {
                                    componentsInChildren[i].sortingOrder = num + 2;
                                }
                                else
                                {
                                    componentsInChildren[i].sortingOrder = num + 2 + 1;
                                }
                                // Every canvas is bound to the object named "Camera"; that object
                                // must exist and hold a Camera component whenever the prefab has
                                // any Canvas.
                                componentsInChildren[i].worldCamera = gameObject3.GetComponent<Camera>();
                            }
                        }
                    }
                    // The page is tracked only when the root is found. Without the root, the copy
                    // is still returned but stays unparented, untracked and keeps its prefab's
                    // active state.
                    mn.openedPages.Add(gameObject);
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
    public static void uyo(string path)
    {
        Debug.LogError("Pop:" + path);
        int num = -1;
        // The scan runs from the oldest page, so when two tracked pages match, only the earliest
        // one opened is closed on each call.
        for (int i = 0; i < mn.openedPages.Count; i++)
        {
            if (mn.openedPages[i] != null)
            {
                // A page matches when its name equals the path or is the path's last part, so
                // "Prefabs/UI/TipsPage" closes the page named "TipsPage".
                if (mn.openedPages[i].name.Equals(path) || path.EndsWith("/" + mn.openedPages[i].name))
                {
                    num = i;
                    break;
                }
            }
        }
        if (num >= 0)
        {
            // Destroy only takes effect at the end of the frame, but the entry leaves the list at
            // once, so lookups later in this frame no longer see the page.
            UnityEngine.Object.Destroy(mn.openedPages[num]);
            mn.openedPages.RemoveAt(num);
        }
    }

    /// <summary>
    /// 取得最上層的視窗
    /// </summary>
    public static GameObject uyr()
    {
        GameObject result = null;
        if (mn.openedPages.Count > 0)
        {
            // Returns null when no page is open; the last entry added is treated as the top.
            result = mn.openedPages[mn.openedPages.Count - 1];
        }
        return result;
    }

    /// <summary>
    /// 關閉視窗
    /// </summary>
    /// <param name="index">CommonDefine.CommonPage索引</param>
    /// <param name="pageDefine">頁面路徑定義索引</param>
    /// <param name="extra">額外的索引,用於同頁籤不同視窗</param>
    internal static void bar(mr.a index, mn.a pageDefine, int extra = 0)
    {
        // An empty result from the lookup still reaches bas, which then closes nothing unless a
        // tracked page has an empty name.
        string path = mn.bao((int)index, pageDefine, extra);
        mn.bas(path);
    }

    public static void bas(string path)
    {
        Debug.LogError("Pop:" + path);
        // Stays -1 when nothing matches, and then the call leaves the list untouched.
        int num = -1;
        for (int i = 0; i < mn.openedPages.Count; i++)
        {
            if (mn.openedPages[i] != null)
            {
                // Same matching as uyo: an exact name, or a name that ends the prefab path, so a
                // full resource path closes the instance named after its prefab.
                if (mn.openedPages[i].name.Equals(path) || path.EndsWith("/" + mn.openedPages[i].name))
                {
                    num = i;
                    break;
                }
            }
        }
        if (num >= 0)
        {
            UnityEngine.Object.Destroy(mn.openedPages[num]);
            mn.openedPages.RemoveAt(num);
        }
    }

    /// <summary>
    /// 開啓視窗
    /// </summary>
    /// <param name="index">CommonDefine.CommonPage索引</param>
    /// <param name="pageDefine">頁面路徑定義索引</param>
    /// <param name="extra">額外的索引,用於同頁籤不同視窗</param>
    internal static GameObject bap(int index, mn.a pageDefine, int extra = 0)
    {
        return mn.baq((mr.a)index, pageDefine, extra);
    }

    /// <summary>
    /// 開窗
    /// </summary>
    /// <param name="index">CommonDefine.CommonPage索引</param>
    /// <param name="pageDefine">頁面路徑定義Enum</param>
    /// <param name="extra">額外的索引,用於同頁籤不同視窗</param>
    /// <returns>開啟的物件</returns>
    internal static GameObject baq(mr.a index, mn.a pageDefine, int extra = 0)
    {
        string text = mn.bao((int)index, pageDefine, extra);
        // An unknown game or an out-of-range index opens nothing and returns null.
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        // The enum's name, not its number, is passed on with the path.
        return mn.baw(text, index.ToString());
    }

    internal static string bao(int index, mn.a pageDefine, int extra = 0)
    {
        string text = string.Empty;
        // The loop does not stop at a hit, so if two entries share a gameId, the later one wins.
        for (int i = 0; i < mn.pageDefines.Length; i++)
        {
            if (mn.pageDefines[i].gameId == index)
            {
                // The enum value and extra add into one index. For gameId 1017, RulePage (2) gives
                // "UIGame17NewRulePage", and ExtraPage (4) with extra 2 gives index 6,
                // "UIGame17NewBigWinPage".
                int num = (int)pageDefine + extra;
                // A negative or too-large sum, or an unknown gameId, returns an empty string
                // rather than throwing.
                if (0 <= num && num < mn.pageDefines[i].pages.Length)
                {
                    text = mn.pageDefines[i].pages[num];
                }
            }
        }
        return text;
    }

    internal static string ban(mr.a index, mn.a pageDefine, int extra = 0)
    {
        return mn.bao((int)index, pageDefine, extra);
    }

    internal static string uyj(mr.a index, mn.a pageDefine, int extra = 0)
    {
        return mn.bao((int)index, pageDefine, extra);
    }

    /// <summary>
    /// 通過代號取atlas指定的UI代號
    /// </summary>
    /// <param name="index">atlas代號</param>
    /// <returns>頭像</returns>
    public static UnityEngine.Sprite baz(int index)
    {
        // The head atlas loads once on first use and is cached in tm. If the resource is missing
        // or is not a SpriteAtlas, tm stays null and the GetSprite call throws.
        if (mn.tm == null)
        {
            UnityEngine.Object @object = Resources.Load("SpriteAtlas/headAtlas");
            mn.tm = (@object as SpriteAtlas);
        }
        // Heads are looked up by the name "actor_head_<index>". An index with no such sprite gives
        // null.
        return mn.tm.GetSprite("actor_head_" + index);
    }

    public static Sprite[] bba()
    {
        if (mn.tm == null)
        {
            mn.tm = (Resources.Load("SpriteAtlas/headAtlas") as SpriteAtlas);
        }
        List<Sprite> list = new List<Sprite>();
        Sprite sprite = null;
        // Only names 0 through spriteCount - 1 are tried. If the numbering has gaps, higher
        // numbers are never reached, and the array position of a head can differ from its number:
        // sprites 0, 1 and 3 give a count of 3 and return just heads 0 and 1.
        for (int i = 0; i < mn.tm.spriteCount; i++)
        {
            sprite = mn.tm.GetSprite("actor_head_" + i);
            if (sprite != null)
            {
                list.Add(sprite);
            }
        }
        // The result holds only the sprites found, so its length can be below spriteCount, and it
        // can be empty.
        Sprite[] array = new Sprite[list.Count];
        for (int j = 0; j < list.Count; j++)
        {
            array[j] = list[j];
        }
        return array;
    }

    /// <summary>
    /// 通過代號取atlas指定的UI代號
    /// </summary>
    /// <param name="index">atlas代號</param>
    /// <returns>頭像</returns>
    public static UnityEngine.Sprite uyv(int index)
    {
        if (mn.tm == null)
        {
            UnityEngine.Object @object = Resources.Load("SpriteAtlas/headAtlas");
            mn.tm = (@object as SpriteAtlas);
        }
        return mn.tm.GetSprite("actor_head_" + index);
    }

    public static Sprite[] uyw()
    {
        if (mn.tm == null)
        {
            mn.tm = (Resources.Load("SpriteAtlas/headAtlas") as SpriteAtlas);
        }
        List<Sprite> list = new List<Sprite>();
        Sprite sprite = null;
        // Same scan as bba: numbers past spriteCount - 1 are never tried, and missing numbers are
        // skipped.
        for (int i = 0; i < mn.tm.spriteCount; i++)
        {
            sprite = mn.tm.GetSprite("actor_head_" + i);
            if (sprite != null)
            {
                list.Add(sprite);
            }
        }
        Sprite[] array = new Sprite[list.Count];
        for (int j = 0; j < list.Count; j++)
        {
            array[j] = list[j];
        }
        return array;
    }

    public static void uyx(matchid cmd, string gameId, int subCmd, string privateData)
    {
        ClientProto.CS_CMD_GAME_MESSAGE cs_CMD_GAME_MESSAGE = new ClientProto.CS_CMD_GAME_MESSAGE();
        // The enum is sent as its numeric value.
        cs_CMD_GAME_MESSAGE.cmd = (int)cmd;
        cs_CMD_GAME_MESSAGE.gameid = gameId;
        cs_CMD_GAME_MESSAGE.subcmd = subCmd;
        cs_CMD_GAME_MESSAGE.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        cs_CMD_GAME_MESSAGE.body.privatedata = privateData;
        // JsonUtility serializes only public or serializable fields, so the body object must be
        // set before this call or privatedata is not sent.
        string json = JsonUtility.ToJson(cs_CMD_GAME_MESSAGE);
        GameSocketManager.Send(json, false);
    }

    public static void bbb(matchid cmd, string gameId, int subCmd, string privateData)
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

    [SpecialName]
    public static string uxp()
    {
        // Upright layout takes the Special variant, and landscape takes the shared UI prefab.
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MessageBoxPageVertical";
        }
        return "Prefabs/UI/MessageBoxPage";
    }

    [SpecialName]
    public static string zt()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MessageBoxPageVertical";
        }
        return "Prefabs/UI/MessageBoxPage";
    }

    [SpecialName]
    public static string uxq()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4BackPageForVertical";
        }
        return "Prefabs/UI/Game4BackPage";
    }

    [SpecialName]
    public static string zu()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4BackPageForVertical";
        }
        return "Prefabs/UI/Game4BackPage";
    }

    [SpecialName]
    public static string uye()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5ChatPageForVertical";
        }
        return "Prefabs/Game5/Game5ChatPage";
    }

    [SpecialName]
    public static string bai()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5ChatPageForVertical";
        }
        return "Prefabs/Game5/Game5ChatPage";
    }

    [SpecialName]
    public static string uxr()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ChatPageForVertical";
        }
        return "Prefabs/UI/Game4ChatPage";
    }

    [SpecialName]
    public static string zv()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ChatPageForVertical";
        }
        return "Prefabs/UI/Game4ChatPage";
    }

    [SpecialName]
    public static string uxs()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/ProfilePageVertical";
        }
        return "Prefabs/UI/ProfilePage";
    }

    [SpecialName]
    public static string zw()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/ProfilePageVertical";
        }
        return "Prefabs/UI/ProfilePage";
    }

    [SpecialName]
    public static string uxt()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TipsPageVertical";
        }
        return "Prefabs/UI/TipsPage";
    }

    [SpecialName]
    public static string zx()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TipsPageVertical";
        }
        return "Prefabs/UI/TipsPage";
    }

    [SpecialName]
    public static string uxu()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SettingPageVertical";
        }
        return "Prefabs/UI/SettingPage";
    }

    [SpecialName]
    public static string zy()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SettingPageVertical";
        }
        return "Prefabs/UI/SettingPage";
    }

    [SpecialName]
    public static string uxv()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MailPageVertical";
        }
        return "Prefabs/UI/MailPage";
    }

    [SpecialName]
    public static string zz()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/MailPageVertical";
        }
        return "Prefabs/UI/MailPage";
    }

    [SpecialName]
    public static string uxw()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SendMailPageVertical";
        }
        return "Prefabs/UI/SendMailPage";
    }

    [SpecialName]
    public static string baa()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/SendMailPageVertical";
        }
        return "Prefabs/UI/SendMailPage";
    }

    [SpecialName]
    public static string uxx()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ProfilePageForVertical";
        }
        return "Prefabs/UI/Game4ProfilePage";
    }

    [SpecialName]
    public static string bab()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/Game4ProfilePageForVertical";
        }
        return "Prefabs/UI/Game4ProfilePage";
    }

    [SpecialName]
    public static string uxy()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TakeCoinPageForVertical";
        }
        return "Prefabs/UI/TakeCoinPage";
    }

    [SpecialName]
    public static string bac()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/TakeCoinPageForVertical";
        }
        return "Prefabs/UI/TakeCoinPage";
    }

    [SpecialName]
    public static string uxz()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/CheckCardPageForVertical";
        }
        return "Prefabs/UI/CheckCardPage";
    }

    [SpecialName]
    public static string bad()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game4/Vertical/CheckCardPageForVertical";
        }
        return "Prefabs/UI/CheckCardPage";
    }

    [SpecialName]
    public static string uya()
    {
        // This choice depends on the bank rule flag, not on the upright layout flag.
        if (LoginManager.IsBankRequireRule)
        {
            return "Prefabs/Special/BankPage_gartaroVertical";
        }
        return "Prefabs/UI/BankPage_gartaro";
    }

    [SpecialName]
    public static string bae()
    {
        if (LoginManager.IsBankRequireRule)
        {
            return "Prefabs/Special/BankPage_gartaroVertical";
        }
        return "Prefabs/UI/BankPage_gartaro";
    }

    [SpecialName]
    public static string uyb()
    {
        // The store branch is checked first. Within it, the bei flag outranks bwu, and StorePage
        // is the fallback. Only outside that branch does the bank rule flag pick the bank page.
        if (LMMonoSingleton<LoginManager>.GetInstance().bws())
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().bei)
            {
                return "Prefabs/Special/StorePage3";
            }
            if (LMMonoSingleton<LoginManager>.GetInstance().bwu())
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
    public static string baf()
    {
        if (LMMonoSingleton<LoginManager>.GetInstance().bws())
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().bei)
            {
                return "Prefabs/Special/StorePage3";
            }
            if (LMMonoSingleton<LoginManager>.GetInstance().bwu())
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
    public static string uyc()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/BankRecordPageVertical";
        }
        return "Prefabs/UI/BankRecordPage";
    }

    [SpecialName]
    public static string bag()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/BankRecordPageVertical";
        }
        return "Prefabs/UI/BankRecordPage";
    }

    [SpecialName]
    public static string uyd()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5BackPageForVertical";
        }
        return "Prefabs/Game5/Game5BackPage";
    }

    [SpecialName]
    public static string bah()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5BackPageForVertical";
        }
        return "Prefabs/Game5/Game5BackPage";
    }

    [SpecialName]
    public static string uyf()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5RulesPageForVertical";
        }
        return "Prefabs/Game5/Game5RulesPage";
    }

    [SpecialName]
    public static string baj()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Game5/Vertical/Game5RulesPageForVertical";
        }
        return "Prefabs/Game5/Game5RulesPage";
    }

    [SpecialName]
    public static string uyg()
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
    public static string bak()
    {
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
    public static string uyh()
    {
        if (LoginManager.IsVerticalMode)
        {
            // This returns a bare name rather than a Resources path.
            return "SevenPokerRootVertical";
        }
        return "SevenPokerRoomPage";
    }

    [SpecialName]
    public static string bal()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "SevenPokerRootVertical";
        }
        return "SevenPokerRoomPage";
    }

    [SpecialName]
    public static string uyi()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/RoomPageVertical";
        }
        return "Prefabs/RoomPage/RoomPage";
    }

    [SpecialName]
    public static string bam()
    {
        if (LoginManager.IsVerticalMode)
        {
            return "Prefabs/Special/RoomPageVertical";
        }
        return "Prefabs/RoomPage/RoomPage";
    }

    public static UnityEngine.GameObject uyu(UnityEngine.GameObject prefab)
    {
        UnityEngine.GameObject result = null;
        GameObject gameObject = prefab;
        if (gameObject != null)
        {
            result = UnityEngine.Object.Instantiate<GameObject>(gameObject);
            if (result != null)
            {
                GameObject gameObject2 = GameObject.Find("Camera");
                GameObject gameObject3 = GameObject.Find("DyUIRoot");
                if (gameObject3 != null)
                {
                    // Dropping the "(Clone)" suffix keeps name lookups and closing by path working
                    // for this copy.
                    result.name = prefab.name;
                    result.transform.SetParent(gameObject3.transform);
                    result.transform.localPosition = Vector3.zero;
                    result.transform.localScale = new Vector3(1f, 1f, 1f);
                    // Same ordering rule as bay: base 100, or the absolute order of the top page's
                    // first Canvas, plus 2 for the first two canvases and plus 3 for the others.
                    int num = 100;
                    if (mn.openedPages.Count > 0 && mn.openedPages[mn.openedPages.Count - 1] != null)
                    {
                        Canvas componentInChildren = mn.openedPages[mn.openedPages.Count - 1].GetComponentInChildren<Canvas>();
                        if (componentInChildren != null)
                        {
                            num = Mathf.Abs(componentInChildren.sortingOrder);
                        }
                    }
                    Canvas[] componentsInChildren = result.GetComponentsInChildren<Canvas>();
                    if (componentsInChildren != null)
                    {
                        for (int i = 0; i < componentsInChildren.Length; i++)
                        {
                            if (componentsInChildren[i] != null)
                            {
                                if (i < 2)
                                {
                                    componentsInChildren[i].sortingOrder = num + 2;
                                }
                                else
                                {
                                    componentsInChildren[i].sortingOrder = num + 2 + 1;
                                }
                                componentsInChildren[i].worldCamera = gameObject2.GetComponent<Camera>();
                            }
                        }
                    }
                    // Tracked only when the root was found, just as in bay.
                    mn.openedPages.Add(result);
                    result.SetActive(true);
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
        return result;
    }

    internal static void uyn(mr.a index, mn.a pageDefine, int extra = 0)
    {
        string path = mn.bao((int)index, pageDefine, extra);
        mn.bas(path);
    }

    internal static UnityEngine.GameObject uym(mr.a index, mn.a pageDefine, int extra = 0)
    {
        // Empty paths return null before anything is opened, as in baq.
        string text = mn.bao((int)index, pageDefine, extra);
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        return mn.baw(text, index.ToString());
    }

    internal static UnityEngine.GameObject uyl(int index, mn.a pageDefine, int extra = 0)
    {
        return mn.baq((mr.a)index, pageDefine, extra);
    }

    internal static string uyk(int index, mn.a pageDefine, int extra = 0)
    {
        string text = string.Empty;
        for (int i = 0; i < mn.pageDefines.Length; i++)
        {
            if (mn.pageDefines[i].gameId == index)
            {
                // Same lookup as bao: enum value plus extra, with an empty string when out of
                // range or when the gameId is unknown.
                int num = (int)pageDefine + extra;
                if (0 <= num && num < mn.pageDefines[i].pages.Length)
                {
                    text = mn.pageDefines[i].pages[num];
                }
            }
        }
        return text;
    }

    public static string si = "Prefabs/UI/RegisterPage";

    public static string sj = "Prefabs/UI/Game4ConfirmPage";

    public static string sk = "Prefabs/UI/RoomPage";

    public static string sl = "Prefabs/UI/InputNamePage";

    public static string sm = "Prefabs/UI/NetTipsPage";

    public static string sn = "Prefabs/UI/waitTipsPage";

    public static string so = "Prefabs/UI/TutorialPage";

    public static string sp = "Prefabs/UI/BonusPage";

    public static string sq = "Prefabs/UI/AnnouncementPage";

    public static string sr = "Prefabs/UI/HistoryPage";

    public static string ss = "Prefabs/UI/JackpotPage";

    public static string st = "Prefabs/UI/Game4JackpotPage";

    public static string su = "Prefabs/UI/Game4ResultPage";

    public static string sv = "Prefabs/UI/Game4TopTipsPage";

    public static string sw = "Prefabs/UI/WinJackpotPage";

    public static string sx = "Prefabs/UI/QuickSeatPage";

    public static string sy = "Prefabs/UI/urlAdsPage";

    public static string sz = "Prefabs/UI/NotificationTopTipsPage";

    /// <summary>
    /// The same path that uyb returns when the bank rule flag is set.
    /// </summary>
    public static string ta = "Prefabs/Special/BankPageVertical";

    /// <summary>
    /// The same path that uyc returns in upright layout.
    /// </summary>
    public static string tb = "Prefabs/Special/BankRecordPageVertical";

    /// <summary>
    /// 開啓中窗口緩存
    /// </summary>
    private static List<GameObject> openedPages = new List<GameObject>();

    /// <summary>
    /// 頭像快取
    /// </summary>
    private static Dictionary<int, Sprite> headSpriteCache = new Dictionary<int, Sprite>();

    public static string te = "Prefabs/Game5/Game5ConfirmPage";

    public static string tf = "Prefabs/Game5/Game5JackpotPage";

    public static string tg = "Prefabs/Game5/Game5ProfilePage";

    public static string th = "Prefabs/Game5/Game5TopTipsPage";

    public static string ti = "Prefabs/Game5/Game5RulesPage2";

    public static string tj = "Prefabs/Game5/Game5HistoryPage";

    public static string tk = "Prefabs/Game5/Game5WinJackpotPage";

    public static string tl = "NumberGameRoomPage";

    /// <summary>
    /// 頭像圖集快取
    /// </summary>
    public static SpriteAtlas tm = null;

    public static string tn = "BandarDaDuRoomPage";

    public static string to = "BandarSeat";

    public static string tp = "BandarBuy";

    public static string tq = "BandarRules";

    public static string tr = "BandarHistor";

    public static string ts = "BandarStakes";

    public static string tt = "BandarTip";

    public static string tu = "BandarTipsPage";

    public static string tv = "BandarQRoomPage";

    public static string tw = "BandarQSeat";

    public static string tx = "BandarQBuy";

    public static string ty = "BandarQRules";

    public static string tz = "BandarQHistor";

    public static string ua = "BandarQStakes";

    public static string ub = "BandarQTip";

    public static string uc = "BandarADuQRoomPage";

    public static string ud = "BandarADuQSeat";

    public static string ue = "BandarADuQBuy";

    public static string uf = "BandarADuQRules";

    public static string ug = "BandarADuQHistor";

    public static string uh = "BandarADuQStakes";

    public static string ui = "BandarADuQTip";

    public static string uj = "BandarSaKongRoomPage";

    public static string uk = "SaKongSeat";

    public static string ul = "SaKongBuy";

    public static string um = "SaKongRules";

    public static string un = "SaKongHistor";

    public static string uo = "SaKongStakes";

    public static string up = "SaKongTip";

    public static string uq = "Big2RoomPage";

    public static string ur = "Big2Seat";

    public static string us = "Game14Options";

    public static string ut = "Game14ProfilePage";

    public static string uu = "Game14Rule";

    public static string uv = "Game14ChatPage";

    public static string uw = "Game14HistoryPage";

    public static string ux = "Game14Buy";

    /// <summary>
    /// 遊戲14結果頁
    /// </summary>
    public static string uy = "Game14Result";

    /// <summary>
    /// UIRoomSlotMachineInLobby.prefab
    /// </summary>
    internal static readonly string uz = "Prefabs/Special/UIRoomSlotMachineInLobby";

    /// <summary>
    /// Game17 五龍棋(房間)
    /// </summary>
    internal static readonly string va = "UIRoomFiveDragonForVertical";

    /// <summary>
    /// Game17 規則
    /// </summary>
    internal static readonly string vb = "UIGame17RulePage";

    /// <summary>
    /// UIGame17ChoiceDragonPage.prefab
    /// </summary>
    internal static readonly string vc = "UIGame17ChoiceDragonPage";

    /// <summary>
    /// UIGame17GamblePage.prefab
    /// </summary>
    internal static readonly string vd = "UIGame17GamblePage";

    /// <summary>
    /// Game17 紀錄
    /// </summary>
    internal static readonly string ve = "UIGame17RecordPage";

    internal static readonly string vf = "UIRoomCashCoveForVertical";

    /// <summary>
    /// Game18 判定規則
    /// </summary>
    internal static readonly string vg = "UIGame18RulePage";
    
    /// <summary>
    /// Game18 開獎紀錄
    /// </summary>
    internal static readonly string vh = "UIGame18RecordPage";

    /// <summary>
    /// 五條龍(房間)
    /// </summary>
    internal static readonly string vi = "UIRoomSuperDragonForVertical";

    /// <summary>
    /// 五條龍規則
    /// </summary>
    internal static readonly string vj = "UIGame19RulePage";

    /// <summary>
    /// 五條龍紀錄
    /// </summary>
    internal static readonly string vk = "UIGame19RecordPage";

    /// <summary>
    /// Game20 房間
    /// </summary>
    internal static readonly string vl = "UIRoomSuperDragonDeluxeForVertical";

    /// <summary>
    /// Game20遊戲規則
    /// </summary>
    internal static readonly string vm = "UIGame20RulePage";

    /// <summary>
    /// Game20收益紀錄
    /// </summary>
    internal static readonly string vn = "UIGame20RecordPage";

    /// <summary>
    /// 飛禽走獸(房間)
    /// </summary>
    internal static readonly string vo = "UIRoomBirdsPartyForVertical";

    /// <summary>
    /// 飛禽走獸規則
    /// </summary>
    internal static readonly string vp = "UIGame21RulePage";

    /// <summary>
    /// 飛禽走獸紀錄
    /// </summary>
    internal static readonly string vq = "UIGame21RecordPage";

    internal static readonly string vr = "Game25Page";

    /// <summary>
    /// Game25 規則
    /// </summary>
    internal static readonly string vs = "UIGame25Rule";

    /// <summary>
    /// Game25 紀錄
    /// </summary>
    internal static readonly string vt = "UIGame25RecordPage";

    public static string vu = "FiveJokerRoomPage";

    /// <summary>
    /// Game26 FiveJokerGamble
    /// </summary>
    public static string vv = "FiveJokerGamble";

    /// <summary>
    /// Game26Page 房間歷史紀錄
    /// </summary>
    public static string vw = "FivejokerRoomHistroyPage";

    /// <summary>
    /// 遊戲30紀錄頁
    /// </summary>
    public static string vx = "UIGame30RecordPage";

    /// <summary>
    /// 遊戲30規則頁
    /// </summary>
    public static string vy = "UIGame30Rule";

    /// <summary>
    /// 遊戲娛樂頁面
    /// </summary>
    public static string vz = "LotteryPage";

    /// <summary>
    /// 遊戲娛樂当期數字注单
    /// </summary>
    public static string wa = "LotteryBetList";

    /// <summary>
    /// 遊戲娛楽下注彈窗
    /// </summary>
    public static string wb = "LotterySendBet";

    /// <summary>
    /// 遊戲引導彈窗
    /// </summary>
    public static string wc = "LotteryGameGuide";

    /// <summary>
    /// 遊戲数字頁
    /// </summary>
    public static string wd = "LotteryNumbar";

    /// <summary>
    /// 遊戲数字頁开奖信息
    /// </summary>
    public static string we = "LotteryNumbarData";

    /// <summary>
    /// 遊戲数字開奖数列
    /// </summary>
    public static string wf = "LotteryNumbarDetails";

    /// <summary>
    /// 遊戲娛楽交易紀錄
    /// </summary>
    public static string wg = "LotteryTransction";

    /// <summary>
    /// 設定彈窗
    /// </summary>
    public static string wh = "SettingGame40Page";

    /// <summary>
    /// 彈窗
    /// </summary>
    private static PageDefine[] pageDefines = new PageDefine[]
	{
		new PageDefine
		{
			// Entry order in pages must follow enum a: 0 root, 1 room, 2 rule, 3 record, and 4
			// onward for extra pages chosen by the extra offset.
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
    internal enum a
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
