using UnityEngine;
using UnityEngine.UI;

/// <summary>An emoji of the game-4 chat page; a tap sends its id.</summary>
public class UIGame4ChatEmotionItem : MonoBehaviour
{
    [SerializeField] private Image mImage;
    [SerializeField] private Button mButton;
    public UIGame4ChatPage mFather;
    private ChatEmojItem mItem;

    public void SetData(ChatEmojItem pItem, Sprite[] pSprites)
    {
        mItem = pItem;
        mImage.sprite = pItem.mID < pSprites.Length ? pSprites[pItem.mID] : null;
        mButton.onClick.AddListener(delegate { mFather.OnClickEmoItem(gameObject, mItem.mID.ToString()); });
    }
}

/// <summary>A quick phrase of the game-4 chat page; a tap sends its text.</summary>
public class UIGame4ChatShortMsgItem : MonoBehaviour
{
    [SerializeField] private Text mText;
    [SerializeField] private Button mButton;
    public UIGame4ChatPage mFather;

    public void SetData(ChatCommonItem pItem)
    {
        mText.text = LMMonoSingleton<LocManager>.GetInstance().GetText((KEY)pItem.mLocID);
        mButton.onClick.AddListener(delegate { mFather.OnClickConstantItem(gameObject, mText.text); });
    }
}
