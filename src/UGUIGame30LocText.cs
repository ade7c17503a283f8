using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Sets the sibling Text from a localization key, turning "&lt;br&gt;" into line breaks.
/// </summary>
public class UGUIGame30LocText : MonoBehaviour
{
	public int locID;
	public KEY locType;

	public void UpdateText()
	{
		string color = string.Empty;
		// A positive locID takes priority over locType; zero or negative falls back to the enum
		// set in the inspector.
		if (locID > 0)
			color = LMMonoSingleton<LocManager>.GetInstance().GetText((KEY)locID);
		else
			color = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);

		// A null or empty lookup clears the label instead of leaving old text.
		if (color != null && color.Length > 0)
			GetComponent<Text>().text = color.Replace("<br>", "\n"); 
		else
			GetComponent<Text>().text = string.Empty;
	}

	public void UpdateLoc(int id)
	{
		locID = id;
		UpdateText();
	}

	/// <summary>
	/// Refreshes on every enable so a language change made while hidden shows up.
	/// </summary>
	private void OnEnable()
	{
		UpdateText();
	}

	/// <summary>
	/// Same lookup as UpdateText.
	/// </summary>
	public void UpdateConfig()
    {
        string color = string.Empty;
        if (locID > 0)
        {
            color = LMMonoSingleton<LocManager>.GetInstance().GetText((KEY)locID);

        }
        else
        {
            color = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        if (color != null && color.Length > 0)
        {
            GetComponent<Text>().text = color.Replace("<br>", "\n");
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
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

    public void registerLoc(int id)
    {
        locID = id;
        UpdateText();
    }

    public void registerLoc(KEY id)
    {
        locID = (int)id;
        UpdateText();
    }
}
