/*
 * Fills the sibling UI Text component with a string fetched from the LocManager singleton,
 * refreshing it on enable, on start, when the key is set, and when either change handler runs.
 */
using UnityEngine.UI;
using UnityEngine;
public class UGUILocText : MonoBehaviour
{
    public int locID;
    public KEY locType;
    private void OnEnable()
    {
        UpdateText();
    }
    public void UpdateText()
    {
        string text = string.Empty;
        // A positive locID overrides locType, while zero or a negative id falls back to locType.
        if (locID > 0)
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText((KEY)locID);
        }
        else
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        if (text != null && text.Length > 0)
        {
            // The text's br tags become newlines, and a null or empty result clears the text.
            GetComponent<Text>().text = text.Replace("<br>", "\n");
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
    }
    private void OnChangeFontScale()
    {
        UpdateText();
    }
    private void OnChangeOpenSymbolForClassicMode()
    {
        UpdateText();
    }
    private void Start()
    {
        UpdateText();
    }
    public void Set(KEY key)
    {
        locID = (int)key;
        UpdateText();
    }
    public void SetLocID(int id)
    {
        locID = id;
        UpdateText();
    }
}
