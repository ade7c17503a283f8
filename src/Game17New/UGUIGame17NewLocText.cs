/*
 * Fills the Text component on the same GameObject with a localized string from the
 * SymbolPoolLocManager table, refreshing each time the object is enabled. The id is locID when it
 * is positive, otherwise locType; ChangeLangArry and ChangeLangType set locID and then refresh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	public class UGUIGame17NewLocText : MonoBehaviour
	{		
		public int locID;

		public KEY locType;
		
		void Start()
		{
		}

		void OnEnable()
		{
			ChangeLanguage();
		}

		public void ChangeLanguage()
		{
			string text = string.Empty;
			// A positive id is looked up, otherwise the id of locType.
			if(locID > 0)
			{
				text = LMMonoSingleton<LocManager>.GetInstance().GetText<SymbolPoolLocManager>(locID);
			}
			else
			{
				text = LMMonoSingleton<LocManager>.GetInstance().GetText<SymbolPoolLocManager>((int)locType);
			}
			if(text != null && text.Length > 0)
			{
				// Table text marks line breaks as <br> and commas as <cm>, so both are turned into
				// real characters before display.
				text = text.Replace("<br>", "\n");
				text = text.Replace("<cm>", ",");
				if(this.GetComponent<Text>() != null)
				{
					this.GetComponent<Text>().text = text;
				}
				else
				{
					Debug.Log("-------------loc error---------"+this.gameObject.name);
				}
			}
			else
			{
				this.GetComponent<Text>().text = string.Empty;
			}
		}
		
		public void ChangeLangArry(int _id)
		{
			locID = _id;
			ChangeLanguage();
		}

		public void ChangeLangType(KEY key)
		{
			locID = (int)key;
			ChangeLanguage();
		}
	}
}
