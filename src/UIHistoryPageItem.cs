/*
 * Shows one history record as a date label and toggles its selection marker. UpdateUI reads the
 * record's time as seconds after 1970-01-01, adds seven hours and prints the result as
 * year-month-day hour:minute. The other two methods hide or show the selection image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIHistoryPageItem : MonoBehaviour
{
    [SerializeField]
    private Text mDateText;
    [SerializeField]
    private Image mSelectImage;

    private void OnDisable()
    {
    }
    
    private void OnEnable()
    {
    }

    void Start()
    {
    }

    private void OnDestroy()
    {
        mDateText = null;
        mSelectImage = null;
    }

    public void UpdateUI(string history)
    {
        TexaspokerProto.GameHistory data = JsonUtility.FromJson<TexaspokerProto.GameHistory>(history);
        int seconds = data.time;
        DateTime startTime = new DateTime(1970, 1, 1);
        startTime = startTime.AddSeconds(seconds);
        startTime = startTime.AddHours(7);
        mDateText.text = startTime.ToString("yyyy-MM-dd  HH:mm");
    }

    public void UpdateToNYesClick()
    {
        mSelectImage.gameObject.SetActive(false);
    }

    public void UpdateToYesClick()
    {
        mSelectImage.gameObject.SetActive(true);
    }
}
