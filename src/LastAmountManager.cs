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
	/// Pads both numbers to num1 digits; example: NumTo(4, 37, 1205) compares "0037" with "1205"
	/// digit by digit.
	/// </summary>
	public void NumTo(int num1 = 4, int num2 = 0, int num3 = 9999)
	{
		target = num3;
		// Equal start and end values skip the roll and close the panel at once through EndAni.
		if (num2 == num3)
		{
			EndAni();
			return;
		}


		char[] num3s = num3.ToString().PadLeft(num1, '0').ToCharArray();
		char[] num2s = num2.ToString().PadLeft(num1, '0').ToCharArray();
		for (int i = 0; i < localBouns.Length; i++)
		{
			localBouns[i].InitPos(false);
		}
		// Only 1 to 4 digits get positions; any other num1 leaves every counter where InitPos put
		// it.
		switch (num1)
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
		// Indexes localBouns and both digit arrays up to num1, so the array needs at least num1
		// counters and neither number may have more than num1 digits.
		for (int i = 0; i < num1; i++)
		{
			if (num2s[i] != num3s[i])
			{
				localBouns[i].PlayAni(int.Parse(num2s[i].ToString()), int.Parse(num3s[i].ToString()));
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
	void EndAni1()
	{
		UIGame40Root.GetInstance().CloseLastAmount();
	}
	void StartAnii()
	{
	}

	void FinshNum()
	{
		localBouns[0].InitNumhold(EndAni);
	}
	void OnFinish()
	{
		localBouns[0].InitPosBeseMax(EndAni);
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
