using UnityEngine;
using UnityEngine.UI;


public class GameIDManager : MonoBehaviour
{


	[HideInInspector]
	public int curRoomType;

	public Text ctry;

	public Text dTimee;

	public Text pId;

	//键盘输入的号码与金额、赔率、折扣
	[SerializeField]
	private Text numText;
	[SerializeField]
	private Text betText;
	[SerializeField]
	private Text oddsText;
	[SerializeField]
	private Text discText;

	const int SUBCMD_SEND_BET = 1;

	private int betNum;
	private int betMoney;
	private int curBet;
	private int countryType;
	private string gameUniqueId;
	private string dateStr;
	/// <summary>
	/// Overwrites win text, player ID and time, and pins the time label to x = -50.
	/// </summary>
	public virtual void SetSpinData(int winScore, string pid, string dtTxt)
	{
		// Shows the win score formatted by the money formatter.
		ctry.text = UtilityMethodCollection.ToMoneyString((double)winScore);
		pId.text = pid;
		dTimee.text = dtTxt;
		dTimee.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
	}
	/// <summary>
	/// Base hooks below do nothing; subclasses override the ones their game uses.
	/// </summary>
	public virtual void SetRoomType(int type)
	{
		curRoomType = type;
	}

	public virtual void UpdateBottonBet(int betMul)
	{

	}

	public virtual void SetUpView(bool isSpin)
	{

	}

	public virtual void WinBet()
	{

	}

	public virtual void SetLotteryInfo(LotteryProto.oneRoom ol)
	{

	}

	public virtual void ResImage()
	{

	}


	public virtual void OnGetBackBet(int mul)
	{

	}

	public virtual void ResetRes()
	{
	}
	public virtual void UpDateWinData()
	{
	}


	public virtual void ResetGobackPPlay(LotteryProto.oneRoom betres)
	{

	}

	public virtual void HideKapan()
	{

	}


	public virtual void OnPreBtn(int num)
	{

	}
	public virtual void IncreaseBetMul(int num)
	{

	}

	public virtual void DecreaseBet(int num)
	{

	}


	public virtual void DisPlayColok(int type)
	{

	}
	public virtual void SpinSkipBack()
	{
	}

	public virtual void SpinClick()
	{

	}

	public virtual void SpinBeginning(bool isSkip)
	{

	}



	public virtual void LeftBeginning()
	{

	}

	public virtual void HideAll()
	{

	}

	public virtual void ShowAll()
	{

	}


	public virtual void IncreaseBet(int num)
	{
	}


	public virtual void SetResMoRD()
	{

	}


	public virtual void UpdateTimestote(int game_id)
	{

	}

	public virtual void OnJIami()
	{


	}
	public virtual void OneBegin()
	{

	}


	public virtual void BackGameUpdate()
	{


	}

	/// <summary>
	/// The bet game this panel is (its room type); its option panels get their row ids.
	/// </summary>
	public virtual void setMultpleChoiceInterface(int type)
	{
		curRoomType = type;
		ISelectGame[] items = GetComponentsInChildren<ISelectGame>(true);
		for (int i = 0; i < items.Length; i++)
		{
			items[i].SetCurId(i);
		}
	}

	/// <summary>
	/// The period the bets are for: the lottery, the period id and its date.
	/// </summary>
	public virtual void Live_NextLogic(int country, string uniqueId, string date)
	{
		countryType = country;
		gameUniqueId = uniqueId;
		dateStr = date;
		ctry.text = WriteAllCoinData.getLotteryType(country);
		pId.text = uniqueId;
		dTimee.text = date;
	}

	/// <summary>
	/// A room of the game: when its bets close; the option panels show its odds.
	/// </summary>
	public virtual void LiveGameTime(LotteryProto.oneRoom room)
	{
		dTimee.text = dateStr + " " + room.closeTime;
		foreach (ISelectGame item in GetComponentsInChildren<ISelectGame>(true))
		{
			item.OnOpenResult(room);
		}
	}

	/// <summary>
	/// The number typed on the keypad, with the room's odds for the game's type.
	/// </summary>
	public virtual void SetNum(int num)
	{
		betNum = num;
		numText.text = num.ToString();
		WriteAllCoinData.writeRespOdds(oddsText, UIGame40Root.GetInstance().GetOdds(curRoomType, curRoomType).odds);
	}

	/// <summary>
	/// The amount typed on the keypad, with the room's discount on it.
	/// </summary>
	public virtual void SetBetCount(int money)
	{
		betMoney = money;
		WriteAllCoinData.writeMoney(betText, money);
		int coin = (int)LoginManager.GetInstance().GetAccountBaseInfo().coin;
		WriteAllCoinData.writeMoney(discText, (long)UIGame40Root.GetInstance().calcDiscount(coin, money));
	}

	/// <summary>
	/// The option row touched is the bet; the other rows are cleared.
	/// </summary>
	public virtual void SetCurrentBet(int index)
	{
		curBet = index;
		ISelectGame[] items = GetComponentsInChildren<ISelectGame>(true);
		for (int i = 0; i < items.Length; i++)
		{
			if (i != index)
			{
				items[i].ClearBets();
			}
		}
	}

	/// <summary>
	/// Sends the bet made: the number with the game's type, or the option chosen, and the amount.
	/// </summary>
	public virtual void SubmitAllBets()
	{
		ISelectGame[] items = GetComponentsInChildren<ISelectGame>(true);
		LotteryProto.CS_SUBS_SEND_BET bet = new LotteryProto.CS_SUBS_SEND_BET();
		bet.roomType = curRoomType;
		bet.countryType = countryType;
		bet.gameUniqueId = gameUniqueId;
		bet.betType = curBet < items.Length ? items[curBet].GetBetType() : curRoomType;
		bet.betNum = betNum;
		bet.money = betMoney;
		if (bet.money <= 0 || bet.betType == 0 && items.Length > 0)
		{
			UIGame40Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(KEY.KEY_LOTTERY_BET_EMPTY));
			return;
		}
		PageManager.SendGameMessage(CommandId.CMD_GAME_MESSAGE, "40", SUBCMD_SEND_BET, JsonUtility.ToJson(bet));
	}

	/// <summary>
	/// Drops the bet being made: number, amount and the options chosen.
	/// </summary>
	public virtual void CancelCurrentBet()
	{
		betNum = 0;
		betMoney = 0;
		numText.text = string.Empty;
		betText.text = string.Empty;
		oddsText.text = string.Empty;
		discText.text = string.Empty;
		foreach (ISelectGame item in GetComponentsInChildren<ISelectGame>(true))
		{
			item.ClearBets();
		}
	}

	public virtual void OnMaskClosed()
	{

	}

	public virtual void BetHash(int id)
	{

	}

	public virtual void setBetHash()
	{

	}

	public virtual void AutoBet(bool isAuto)
	{

	}
}
