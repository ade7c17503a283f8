/*
 * Fills the attached Text with LocManager's string for locID when locID is positive and for
 * locType otherwise. It turns "<br>" into newlines, clears the text when the string is null or
 * empty, and refreshes on Start, OnEnable and each UpdateLoc.
 */
using UnityEngine;

using UnityEngine.UI;

public class UGUIGame30LocText : MonoBehaviour
{
	public int locID;
	public KEY locType;

	public void UpdateText()
	{
		string text = string.Empty;
		if (locID > 0)
			text = LMMonoSingleton<LocManager>.GetInstance().GetText((KEY)locID);
		else
			text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);

		if (text != null && text.Length > 0)
			GetComponent<Text>().text = text.Replace("<br>", "\n"); 
		else
			GetComponent<Text>().text = string.Empty;
	}

	public void UpdateLoc(int id)
	{
		locID = id;
		UpdateText();
	}

	private void OnEnable()
	{
		UpdateText();
	}

    private void Start()
    {
        UpdateText();
    }

    public void UpdateLoc(KEY id)
    {
        locID = (int)id;
        UpdateText();
    }
}
