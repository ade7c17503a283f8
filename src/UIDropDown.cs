/*
 * A drop-down control built from buttons. Either toggle button or the overlay button flips the
 * list open or closed; those handlers are added in OnEnable and removed in OnDisable. Opening
 * creates one item per stored string, stacked downward, and sizes the list view to fit; closing
 * destroys those items. Picking an item copies its text into the label, raises onValueChange,
 * closes the list, then raises onItemEvent with a matching index. Static helpers turn the saved or
 * system language into a code and a LanguageType.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIDropDown : MonoBehaviour
{
    /// <summary>
    /// Spacing per item: with 3 values the list is 96 tall and item 2 sits at y = -64.
    /// </summary>
    const int mItemHeight = 32;
    /// <summary>
    /// Height used when there are no values, so the open panel still shows.
    /// </summary>
    const int mListViewEmptyHeight = 8;
    [SerializeField] Button mDropDownBtn;
    [SerializeField] Button mDropDownImgBtn;
    [SerializeField] GameObject mListViewGo;
    [SerializeField] GameObject mItemPrefab;
    [SerializeField] public Text mCurText;
    [SerializeField] Button hideImageBtn;
    [SerializeField] List<string> valueLists;

    /// <summary>
    /// Receives the index of the first entry equal to the chosen text, so with duplicate strings
    /// the earlier index is reported.
    /// </summary>
    public delegate void valueItemEvent(int type);
    public valueItemEvent onItemEvent;
    public delegate void valueChangeEvent(string type);
    public valueChangeEvent onValueChange;

    public static string GetLanguage()
    {
        // A saved value wins; the system language is checked only when none is stored or it is
        // empty.
        string language = PlayerPrefs.GetString(GameConst.KEY_LAG, string.Empty);
        if (string.IsNullOrEmpty(language))
        {
            // Only Indonesian and Thai systems get their own code; any other language yields "EN".
            if (Application.systemLanguage == SystemLanguage.Indonesian)
                language = "IN";
            else if (Application.systemLanguage == SystemLanguage.Thai)
                language = "TH";
            else
                language = "EN";
        }

        return language;
    }
    private void OnShowList()
    {
        // The list view's active state is the only open/closed flag, so each click toggles it.
        if (mListViewGo.activeSelf)
            HideList();
        else
            ShowList();
    }
    public void AddValue(string value)
    {
        if (valueLists == null) valueLists = new List<string>();
        valueLists?.Add(value);
        // The first value added while the label is empty becomes the shown value.
        if (mCurText.text == string.Empty)
        {
            mCurText.text = value;
        }
        
    }
    public static LanguageType GetLanguageType()
    {
        string language = GetLanguage();
        // Any code other than EN, TH or IN maps to KEY_IN.
        LanguageType type = LanguageType.KEY_IN;
        switch (language)
        {
            case "EN": type = LanguageType.KEY_EN; break;
            case "TH": type = LanguageType.KEY_TH; break;
            case "IN": type = LanguageType.KEY_IN; break;
        }
        return type;
    }
    void SetItemState(Transform itemTrans, int index)
    {
        Transform itemGo = itemTrans;
        Image checkMark = itemGo.Find("Item_Checkmark").GetComponent<Image>();
        itemGo.GetComponentInChildren<Text>().text = valueLists[index];
        // Every item whose text equals the label is checked, including duplicates.
        if (valueLists[index] == mCurText.text)
            checkMark.enabled = true;
        else
            checkMark.enabled = false;
        // Items are new instances on each opening, so each gets its own listener here.
        itemGo.GetComponent<Button>().onClick.AddListener(delegate { OnSelected(itemGo.gameObject); });
        // Names the item by its index, e.g. "2".
        itemGo.name = index + string.Empty;
        itemGo.gameObject.SetActive(true);
    }

    void HideList()
    {
        hideImageBtn.gameObject.SetActive(false);
        for (int index = 0; index < mListViewGo.transform.childCount; index++)
        {
            int i = index;
            mListViewGo.transform.GetChild(index).GetComponent<Button>().onClick.RemoveListener(delegate { OnSelected(mListViewGo.transform.GetChild(i).gameObject); });
            // Destroy is deferred to the end of the frame, so childCount and the GetChild indexes
            // stay stable during this loop.
            Destroy(mListViewGo.transform.GetChild(index).gameObject);
        }
        mListViewGo.SetActive(false);
    }
    void ShowList()
    {
        hideImageBtn.gameObject.SetActive(true);
        if (valueLists.Count == 0)
            mListViewGo.GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x, mListViewEmptyHeight);
        else
        {
            for (int index = 0; index < valueLists.Count; index++)
            {
                Transform item = GameObject.Instantiate(mItemPrefab, mListViewGo.transform).transform;
                // Index 0 sits at y = 0 and each later item one row lower.
                item.localPosition = new Vector3(0, mItemHeight * index * -1, 0);
                SetItemState(item, index);
            }
  
            // List height is 32 × count.
            mListViewGo.GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x, mItemHeight * valueLists.Count);

        }
        mListViewGo.SetActive(true);
    }

    public void ClearValue()
    {
        if (valueLists == null) valueLists = new List<string>();
        valueLists?.Clear();
        // An empty label lets the next AddValue set the shown value.
        mCurText.text = string.Empty;
    }

    void Awake()
    {

    }
    private void OnDisable()
    {
        mDropDownBtn.onClick.RemoveListener(OnShowList);
        mDropDownImgBtn.onClick.RemoveListener(OnShowList);
        hideImageBtn.onClick.RemoveListener(OnShowList);
    }


    private void OnDestroy()
    {
        mDropDownBtn = null;
        mDropDownImgBtn = null;
        mListViewGo = null;
        mItemPrefab = null;
        mCurText = null;
        hideImageBtn = null;
    }
    void OnEnable()
    {
        mDropDownBtn.onClick.AddListener(OnShowList);
        mDropDownImgBtn.onClick.AddListener(OnShowList);
        hideImageBtn.onClick.AddListener(OnShowList);
        // The overlay starts hidden; ShowList and HideList make it visible only while the list is
        // open.
        hideImageBtn.gameObject.SetActive(false);
    }

    void OnSelected(GameObject itemGo)
    {
        // Reads the text that SetItemState wrote into the item.
        mCurText.text = itemGo.transform.Find("Item_Text").GetComponent<Text>().text;
        if (onValueChange != null)
        {
            onValueChange(mCurText.text);
        }
        // The list closes after onValueChange and before onItemEvent.
        HideList();
        if (onItemEvent != null)
        {
            for (int i = 0; i < valueLists.Count; i++)
            {
                if (mCurText.text == valueLists[i])
                {
                    onItemEvent(i);
                    return;
                }
            }
        }
    }
}
