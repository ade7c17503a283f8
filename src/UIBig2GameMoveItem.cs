/*
 * Fills one row of a game move list from a slash-separated string: a "*" entry shows only a
 * heading text, and any other entry shows a head sprite and move text, keeping the row number and
 * raw string on the component.
 */
using System;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 游戏走势的item
/// </summary>
public class UIBig2GameMoveItem : MonoBehaviour
{
    [SerializeField]
    private Text gameStart, playMove;
    [SerializeField]
    private Image head;
    [SerializeField]
    private GameObject infoParent;
    [HideInInspector]
    public string mFixPlayInfo;
    [HideInInspector]
    public int mCurNum;

    /// <summary>
    /// 刷新item
    /// </summary>
    public void UpdateItem(string mInfo, int num)
    {
        name = num.ToString();
        this.mCurNum = num;
        this.mFixPlayInfo = mInfo;
        string[] partMsg = mInfo.Split('/');
        if (partMsg[0] == "*")
        {
            infoParent.SetActive(false);
            gameStart.gameObject.SetActive(true);
            gameStart.text = partMsg[1];
        }
        else
        {
            infoParent.SetActive(true);
            gameStart.gameObject.SetActive(false);
            // "*1/3/pass" and "3/pass" both show head index 3 with the text "pass". The head field
            // must parse as an int, or int.Parse throws.
            if (partMsg[0] == "*1")
            {
                head.sprite = PageManager.GetHeadSprite(int.Parse(partMsg[1]));
                playMove.text = partMsg[2];
            }
            else
            {
                head.sprite = PageManager.GetHeadSprite(int.Parse(partMsg[0]));
                playMove.text = partMsg[1];
            }
        }
    }

}
