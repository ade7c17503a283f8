/*
 * Static helpers shared by the games: number formatting and truncation extensions, DOTween tweens
 * that count a text between two values or spin a transform, a game-speed flag stored in
 * PlayerPrefs, a bank page opener, and timing constants. SetGameFixSpeed writes the flag and tells
 * SoundManager, and IsNormalSpeed reads it back.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game18;

static class UtilityMethodCollection
{
	
  internal static bool IsNormalSpeed()
		{
			//if 'gameFixSpeed' value is not exist
			int gameFixSpeed = PlayerPrefs.GetInt(GameConst.GAME_FIX_SPEED_KEY, 0);
			// A missing key reads as 0, so normal speed is the default. Any stored value of 1 or
			// more means fixed speed.
			return gameFixSpeed <= 0;
		}

  internal static DG.Tweening.Tweener DoTextNumber(this UnityEngine.UI.Text target, long from, long to, bool isLong = false)
		{
			float _time = isLong ? UtilityMethodCollection.BIG_WIN_TIME_LONG : UtilityMethodCollection.BIG_WIN_TIME_FAST;
			// Tweens a long from 'from' to 'to' and writes each step as money text. For example, 0
			// to 1000 takes 0.25 s, or 3 s when isLong is true.
			return DOTween.To(() => from, x => {
				target.text = UtilityMethodCollection.ToMoneyString((double)x);
			}, to, _time);
		}

		
internal static void OpenBankPage(bool IsCashType)
{
    // Both branches open the same vertical bank page. They differ only in that the first passes a
    // fourth argument, false, while the second calls OpenBankPage with three arguments.
    if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
    {
        GameObject bank = PageManager.OpenPage(PageManager.BankPageVerticalPath, false);
        if (bank != null)
        {
            UIBankPageForVertical bankview = bank.GetComponent<UIBankPageForVertical>();
            if (bankview != null)
            {
                bankview.OpenBankPage(IsCashType, true, string.Empty, false);
            }
        }
    }
    else
    {
        GameObject bank = PageManager.OpenPage(PageManager.BankPageVerticalPath, false);
        if (bank != null)
        {
            UIBankPageForVertical bankview = bank.GetComponent<UIBankPageForVertical>();
            if (bankview != null)
            {
                bankview.OpenBankPage(IsCashType, true, string.Empty);
            }
        }
    }
}

		internal static long ToLong(this float value)
		{
			// The cast truncates toward zero, so 2.9f gives 2 and -2.9f gives -2.
			return (long)value;
		}

  internal static void SetGameFixSpeed(bool isFixSpeed)
		{
			//save local value
			int gameFixSpeed =  0 ;
            if (isFixSpeed){ gameFixSpeed = 1; } else { gameFixSpeed = 0; }
			PlayerPrefs.SetInt(GameConst.GAME_FIX_SPEED_KEY, gameFixSpeed);
            //change game speed
            LMMonoSingleton<SoundManager>.GetInstance().UpdateGameSpeed();
		}

		internal static string ToMoneyString(this float value)
		{
			// N2 adds group separators and two decimals in the current culture. For example,
			// 1234.5 becomes 1,234.50 under an English culture.
			return value.ToString("N2");
		}

		internal static int GetCountByType(int type)
		{
			// Type 1 maps to 4 and type 2 maps to 5. Every other value, including 0 and negatives,
			// gives 6.
			if(type == 1)
			{
				return 4;
			}
			else if(type == 2)
			{
				return 5;
			}
			else
			{
				return 6;
			}
		}

		
	  internal static DG.Tweening.Tweener DoImageNumber(this Game17.UIGame17ImageNumberText target, long from, long to, float duration)
		{
			return DOTween.To(() => from, x => {
				target.text = x.ToString();
			}, to, duration);
		}

	  /// <summary>One linear turn of the target, 360 degrees in a second; onComplete runs when it ends.</summary>
	  internal static DG.Tweening.Tweener ToAngle360Tween(RectTransform target, TweenCallback onComplete)
		{
			return target.DOLocalRotate(new Vector3(0f, 0f, -360f), 1f).SetEase(Ease.Linear).OnComplete(onComplete);
		}

		internal static string ToMoneyString(this double value)
		{
			return value.ToString("N2");
		}

		internal static long ToLong(this double value)
		{
			return (long)value;
		}

	  internal static readonly int DEFAULT_COUNT = 3;
	  internal static readonly float BIG_WIN_TIME_FAST = 0.25f;
	  internal static readonly float BIG_WIN_TIME_LONG = 3f;
	  internal static readonly float BIG_WIN_TIME_SHORT = 0.5f;

	  internal static readonly long DEFAULT_AMOUNT = 80L;
	  internal static readonly float WAIT_TIME_LONG = 3f;
	  internal static readonly float WAIT_TIME_NORMAL = 1f;
	  internal static readonly float FADE_IN_TIME = 0.5f;
	  internal static readonly float FADE_OUT_TIME = 0.5f;
	  internal static readonly float SHOW_TIME = 1f;
	  internal static readonly float HIDE_TIME = 0.5f;
}
