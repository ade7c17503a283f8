/*
 * Holds shared Game6 UI settings (tween durations, tip strings and prefab paths) and static
 * helpers. The helpers turn card codes into suit-symbol text, format a period label and map a
 * sport-mode index to a number, symbol id and colour. Every member is static, so the MonoBehaviour
 * base adds no per-instance state.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Game6
{
	public class UIGame6Config : MonoBehaviour
	{
		public delegate void CountJumpDelegate();

        public static readonly float TWEEN_JPTEXT_TIME = 0.5f;

        public static readonly float TWEEN_JAPPY_TIME_ALL = 9;

		public static readonly float TWEEN_PLAY_TIME = 0.5f;

		public static readonly float TWEEN_COUNT_JUMP_TIME = 0.5f;

		public static readonly float TWEEN_FLASHING_TIME_IMG = 0.1f;
		public static readonly float TWEEN_FLASHING_TIME_TEXT = 0.2f;

		public static readonly float TWEEN_SHOWCARD_TIME = 0.15f;

		public static readonly float TWEEN_JAPPY_COUNT = 2;

		public static readonly float TWEEN_BUTTON_FLY_TIME = 1.0f;

		public static readonly float TWEEN_SELECT_WITE_TIME = 0.4f;

		public static readonly String TIPS_NO_LEAVE_CHIPS = "The game is not over yet or There are still chips not taken out";
		public static readonly String TIPS_DAY_FIRST_IN_ROOM = "Cash/Chips: 10/1 in this room";

		/// <summary>
		/// LoginManager.IsVerticalMode is read on every access, so callers get the vertical prefab
		/// path only while that mode is on.
		/// </summary>
		public static string S_GAME6_HISTORYPAGE
		{
			get
			{
				if (LoginManager.IsVerticalMode)
					return "Prefabs/Special/Game6HistoryPageVertical";
				return "Prefabs/Game6/Game6HistoryPage";
			}
		}
		public static readonly string S_GAME6_TIPSPAGE = "Prefabs/Game6/Game6TipsPage";
		public static readonly string S_GAME6_EDITFULPAGE = "Prefabs/Game6/Game6EditFULPage";
		public static readonly string S_GAME6_CHIPSPAGE = "Prefabs/Game6/Game6BuyChipsPage";
		public static readonly string S_GAME6_TISHIPAGE = "Prefabs/Game6/Game6TishiPage";
		public static readonly string S_GAME6_RULERPAGE = "Prefabs/Game6/Game6RulesPage";

		/// <summary>
		/// Static initializers run in textual order, so the path fields above must stay declared
		/// before this array. Its history entry is whatever the getter returned at type
		/// initialization and does not follow later mode changes.
		/// </summary>
		public static string[] S_GAME6_PREFABS = new string[]
		{
			S_GAME6_TIPSPAGE,
			S_GAME6_EDITFULPAGE,
			S_GAME6_CHIPSPAGE,
			S_GAME6_HISTORYPAGE,
			S_GAME6_TISHIPAGE,
			S_GAME6_RULERPAGE
		};

		public static string[] CARD_TYPE_SHOW = new string[]{ "♦", "♥", "♣", "♠" };

		/// <summary>
		/// Each non-empty code ending in H, C, D or S becomes that suit's symbol plus the code's
		/// first character, and other codes are kept whole. Entries are joined with '-', every '0'
		/// in the result becomes '10', and the trailing dash is trimmed. For example, {"AH", "0S",
		/// "KD"} builds "♥A-♠0-♦K-", then "♥A-♠10-♦K-", and returns "♥A-♠10-♦K". A null list
		/// returns an empty string.
		/// </summary>
		public static string GetPokerString(string[] datalist)
		{
			string colorString=string.Empty;
			if (datalist == null)
			{
				return string.Empty;
			}
			for (int i = 0; i < datalist.Length; i++)
			{
				if (string.IsNullOrEmpty(datalist[i]))
				{
					continue;
				}
				if (datalist[i].EndsWith("H"))
				{
					colorString = colorString + CARD_TYPE_SHOW[1] + datalist[i].Remove(1) + "-";
				}
				else if (datalist[i].EndsWith("C"))
				{
					colorString = colorString + CARD_TYPE_SHOW[2] + datalist[i].Remove(1) + "-";
				}
				else if (datalist[i].EndsWith("D"))
				{
					colorString = colorString + CARD_TYPE_SHOW[0] + datalist[i].Remove(1) + "-";
				}
				else if (datalist[i].EndsWith("S"))
				{
					colorString = colorString + CARD_TYPE_SHOW[3] + datalist[i].Remove(1) + "-";
				}
				else
				{
					colorString = colorString + datalist[i] + "-";
				}
			}
			colorString = colorString.Replace("0", "10");
			colorString = colorString.TrimEnd('-');
			return colorString;
		}

		/// <summary>
		/// 设置期号前缀
		/// </summary>
		/// <param name="num">Number.</param>
		internal static string GetPeriodeStr(int num)
		{
			// Zero yields an empty label, and any other value gives a label such as "P :12" for
			// 12.
			return num == 0 ? string.Empty : "P :" + num.ToString();
		}

		//Sport模式进行颜色设置

		public static void GetSportModeImage(int modelIndex, out int num, out int Symbol, out Color color)
		{

			// Four 13-wide bands start 16 apart (1, 17, 33, 49), and subtracting one less than the
			// band start leaves num in 1..13. For example, 20 gives num 4, Symbol 4 and red. Only
			// 65 and 66 give a symbol without a number, and any other index yields -1 for both
			// with white.
			if (1 <= modelIndex && modelIndex <= 13)
			{
				num = modelIndex;
				Symbol = 2;
				color = Color.red;
			}
			else if (17 <= modelIndex && modelIndex <= 29)
			{
				num = modelIndex - 16;
				Symbol = 4;
				color = Color.red;
			}
			else if (33 <= modelIndex && modelIndex <= 45)
			{
				num = modelIndex - 32;
				Symbol = 1;
				color = Color.blue;
			}
			else if (49 <= modelIndex && modelIndex <= 61)
			{
				num = modelIndex - 48;
				Symbol = 3;
				color = Color.blue;
			}
			else if (modelIndex == 65)
			{
				num = -1;
				Symbol = 6;
				color = Color.white;
			}
			else if (modelIndex == 66)
			{
				num = -1;
				Symbol = 5;
				color = Color.white;
			}
			else
			{
				num = -1;
				Symbol = -1;
				color = Color.white;
			}
		}
    }
}
