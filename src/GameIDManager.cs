using UnityEngine;
using UnityEngine.UI;


public class GameIDManager : MonoBehaviour
{


	[HideInInspector]
	public int curRoomType;

	public Text ctry;

	public Text dTimee;

	public Text pId;
	/// <summary>
	/// Both setters overwrite win text, player ID and time, and pin the time label to x = -50.
	/// </summary>
	public virtual void SetSpinData(int winScore, string pid, string dtTxt)
	{
		// Shows the win score formatted by WriteAllCoinData.GetThousandStr.
		ctry.text = WriteAllCoinData.GetThousandStr(winScore);
		pId.text = pid;
		dTimee.text = dtTxt;
		dTimee.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
	}
	public virtual void UpDateNetData(int winS, string pid, string stimetr)
	{
		ctry.text = WriteAllCoinData.GetThousandStr(winS);
		pId.text = pid;
		dTimee.text = stimetr;
		dTimee.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
	}

	/// <summary>
	/// Base hooks below do nothing; subclasses override the ones their game uses.
	/// </summary>
	public virtual void SetRoomType(int type)
	{
		curRoomType = type;
	}

	public virtual void ChangeRoomType(int type)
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






}
