/*
 * Shows the logged-in account's nickname, coin balance and head sprite from LoginManager. Start
 * fills all three once. The listeners added in OnEnable refresh the name and icon on login success
 * and the balance on coin updates. OnDisable removes those same listeners, so they are registered
 * only while the component is enabled. Pressing the head button plays a click sound, opens the
 * profile page and asks it to refresh.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPlayerInfo : MonoBehaviour
{
    [SerializeField]
    private Button mHeadButton;

    [SerializeField]
    private Image mHeadImage;

    [SerializeField]
    private Text mNameText;

    [SerializeField]
    private Text mChipsText;

    [SerializeField]
    private int CurId;

    /// <summary>
    /// Event arguments are ignored; the current balance is read again from LoginManager.
    /// </summary>
    private void OnAccountCoinChangedHandler(int id, object data)
    {
        AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            long tempS = accountBaseInfo.coin;
            // When CurId is 6 the coin is divided by 100 using integer division, so 12345 is shown
            // as 123 before money formatting.
            if (CurId == 6)
            {
                tempS = tempS / 100;
            }
            mChipsText.text = UtilityMethodCollection.ToMoneyString((double)tempS);
        }
    }

    private void Start()
    {
        AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string name = accountBaseInfo.name;//昵称
            mNameText.text = name;
            long tempS = accountBaseInfo.coin;//余额
            if (CurId == 6)
            {
                tempS = tempS / 100;
            }
            mChipsText.text = UtilityMethodCollection.ToMoneyString((double)tempS);
            int spriteIndex = 0;
            string icon = accountBaseInfo.icon;//图标索引
            // A null or empty icon falls back to sprite 0; any other text goes through int.Parse,
            // which throws on non-numeric values.
            if (icon == null || (icon != null && icon.Length == 0))
            {
                spriteIndex = 0;
            }
            else
            {
                spriteIndex = int.Parse(icon);
            }
            var spriteBg = PageManager.GetHeadSprite(spriteIndex);
            // The head image changes only when a sprite is found for the index, otherwise the
            // current sprite stays.
            if (spriteBg != null)
            {
                mHeadImage.sprite = spriteBg;
            }
        }
    }

    private void OnDestroy()
    {
        mHeadButton = null;
        mHeadImage = null;
        mNameText = null;
        mChipsText = null;
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    private void OnHeadBtn()
    {
        Debug.Log("弹出用户详情");
        SoundManager.GetInstance().PlaySoundByKey(SoundManager.SoundTact.COMMON_BUTTON);
        var mProfileObj = PageManager.OpenPage(PageManager.GetProfilePagePath(), false);
        if (mProfileObj != null)
        {
            // UpdateProfile is called right after opening so the page shows current data; nothing
            // happens if the page or its UIProfilePage component is missing.
            var panel = mProfileObj.GetComponent<UIProfilePage>();
            if (panel != null)
            {
                panel.UpdateProfile();
            }
        }
    }

    /// <summary>
    /// 登录返回
    /// </summary>
    private void OnLoginReturn(int id, object data)
    {
        //头像显示
        int spriteIndex = 0;
        AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string icon = accountBaseInfo.icon;//图标索引
            if (icon == null || (icon != null && icon.Length == 0))
            {
                spriteIndex = 0;
            }
            else
            {
                spriteIndex = int.Parse(icon);
            }
            //昵称显示
            mNameText.text = accountBaseInfo.name;
        }
        // If the account info is null, spriteIndex stays 0 and the default head sprite is still
        // applied; mHeadImage is null-checked here, unlike in Start.
        var spriteBg = PageManager.GetHeadSprite(spriteIndex);
        if (spriteBg != null && mHeadImage != null)
        {
            mHeadImage.sprite = spriteBg;
        }
    }

    private void OnDisable()
    {
        // Listener removal runs only if GetInstanceWithoutCreate returns an instance, while
        // OnEnable adds listeners through GetInstance.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveListener((int)GlobalEvent.SC_LOGINSUCC, OnLoginReturn);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveListener((int)GlobalEvent.UpdataAccountCoin, OnAccountCoinChangedHandler);
        }
        mHeadButton.onClick.RemoveListener(OnHeadBtn);
    }

    private void OnEnable()
    {
        GlobalEventNotify.GetInstance().AddListener((int)GlobalEvent.SC_LOGINSUCC, OnLoginReturn);
        GlobalEventNotify.GetInstance().AddListener((int)GlobalEvent.UpdataAccountCoin, OnAccountCoinChangedHandler);
        // Paired with the RemoveListener in OnDisable so repeated enable/disable cycles do not
        // stack duplicate click handlers.
        mHeadButton.onClick.AddListener(OnHeadBtn);
    }
}
