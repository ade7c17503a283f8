using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LastAmountManager : MonoBehaviour
{
	[SerializeField]
	private LastAmountAni[] localBouns;
	[SerializeField]
	private TextAnimationtest[] localBounS;
	private int pos1;
	private int target = 12345;
	private bool isH = true;
	private int[] pos2 = { -37, 34 };
	private int[] pos3 = { -77, -2, 72 };
	private int[] pos4 = { -113, -40, 35, 110 };
	/// <summary>
	/// Pads both numbers to digitCount digits; example: NumTo(4, 37, 1205) compares "0037" with "1205"
	/// digit by digit.
	/// </summary>
	public void NumTo(int digitCount = 4, int fromNum = 0, int toNum = 9999)
	{
		target = toNum;
		// Equal start and end values skip the roll and close the panel at once through EndAni.
		if (fromNum == toNum)
		{
			EndAni();
			return;
		}


		char[] toDigits = toNum.ToString().PadLeft(digitCount, '0').ToCharArray();
		char[] fromDigits = fromNum.ToString().PadLeft(digitCount, '0').ToCharArray();
		for (int i = 0; i < localBouns.Length; i++)
		{
			localBouns[i].InitPos(false);
		}
		// Only 1 to 4 digits get positions; any other digitCount leaves every counter where InitPos put
		// it.
		switch (digitCount)
		{
			case 1:
				localBouns[0].SetPos(pos1);
				break;
			case 2:
				localBouns[0].SetPos(pos2[0]);
				localBouns[1].SetPos(pos2[1]);
				break;
			case 3:
				localBouns[0].SetPos(pos3[0]);
				localBouns[1].SetPos(pos3[1]);
				localBouns[2].SetPos(pos3[2]);
				break;
			case 4:
				localBouns[0].SetPos(pos4[0]);
				localBouns[1].SetPos(pos4[1]);
				localBouns[2].SetPos(pos4[2]);
				localBouns[3].SetPos(pos4[3]);
				break;
			default:
				break;
		}
		// Indexes localBouns and both digit arrays up to digitCount, so the array needs at least digitCount
		// counters and neither number may have more than digitCount digits.
		for (int i = 0; i < digitCount; i++)
		{
			if (fromDigits[i] != toDigits[i])
			{
				localBouns[i].PlayAni(int.Parse(fromDigits[i].ToString()), int.Parse(toDigits[i].ToString()));
			}
			else
			{
				localBouns[i].InitPos(true);
			}
		}
	}
	void EndAni()
	{
		UIGame40Root.GetInstance().CloseLastAmount();
	}
	public void NumToBaibeiCoin()
	{
		// Assumes at least four counters are assigned in the inspector.
		for (int i = 0; i < 4; i++)
		{
			localBouns[i].InitPos();
		}
		// Hands the last target from NumTo to the coin animation before this panel hides itself.
		UIGame40Root.GetInstance().PlayBaibeiCoin(target);
		gameObject.SetActive(false);
	}

	public void NumToCoin()
	{
		NumToBaibeiCoin();
	}

	private void OnEnable()
	{
		localBouns[0].InitPosBeseMax(EndAni);
	}
	void Start()
	{

	}
	void StartAnii()
	{
	}
	void OnDisable()
	{
		localBouns[0].InitNumhold(EndAni);
	}

	void StartAni()
	{
	}

	void Update()
	{
	}

	public void NumToDigits(int digitCount = 4, int fromNum = 0, int toNum = 9999)
	{
		NumTo(digitCount, fromNum, toNum);
	}

}
