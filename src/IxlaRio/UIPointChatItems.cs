using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>An emoji of the domino chat page; a tap sends its id.</summary>
    public class UIPointChatEmotionItem : MonoBehaviour
    {
        [SerializeField] private Image mImage;
        [SerializeField] private Button mButton;
        public UIPointChatPage mFather;

        public void SetItemData(ChatEmojItem pItem, Sprite[] pSprites)
        {
            mImage.sprite = pItem.mID < pSprites.Length ? pSprites[pItem.mID] : null;
            mButton.onClick.AddListener(delegate { mFather.OnClickEmotionItem(gameObject, pItem.mID.ToString()); });
        }
    }

    /// <summary>A quick phrase of the domino chat page; a tap sends its text.</summary>
    public class UIPointChatShortMsgItem : MonoBehaviour
    {
        [SerializeField] private Text mText;
        [SerializeField] private Button mButton;
        public UIPointChatPage mFather;

        public void SetItemData(ChatCommonItem pItem)
        {
            mText.text = LMMonoSingleton<LocManager>.GetInstance().GetText((KEY)pItem.mLocID);
            mButton.onClick.AddListener(delegate { mFather.OnClickShortMsgItem(gameObject, mText.text); });
        }
    }
}
