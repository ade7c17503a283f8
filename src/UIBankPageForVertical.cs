using UnityEngine;
using UnityEngine.UI;

/// <summary>The bank page: the account's balance, as cash or as coins.</summary>
public class UIBankPageForVertical : MonoBehaviour
{
    [SerializeField] private Text mTitleText;
    [SerializeField] private Text mBalanceText;
    [SerializeField] private Text mNoticeText;
    [SerializeField] private Button mCloseButton;

    private void Awake()
    {
        mCloseButton.onClick.AddListener(OnCloseClick);
    }

    /// <summary>Shows the balance of the cash or the coin account, with a notice when there is one.</summary>
    public void OpenBankPage(bool isCashType, bool showBalance, string notice, bool fromGame = false)
    {
        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(isCashType ? KEY.KEY_BANK_CASH : KEY.KEY_BANK_COIN);
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        mBalanceText.text = showBalance && account != null ? UtilityMethodCollection.ToMoneyString((double)account.coin) : string.Empty;
        mNoticeText.text = notice;
    }

    private void OnCloseClick()
    {
        PageManager.ClosePage(gameObject.name);
    }
}
