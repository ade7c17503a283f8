/*
 * Picks a landscape or portrait layout when the object is enabled, using the "Screen" PlayerPrefs
 * value where 2 means portrait and anything else, including a missing key, means landscape.
 * SetScreen locks the device orientation and autorotation to the chosen side, saves the choice
 * back, and activates only the matching root. InitView fills empty root references by child path,
 * choosing between two hierarchy naming schemes depending on whether a "Canvas_H" child exists.
 */
using UnityEngine;

public class UIWhirlSet : MonoBehaviour
{
    #region 熒幕直屬區域
    /// <summary>
    /// 橫屏轉框區域
    /// </summary>
    [SerializeField]
    GameObject m_HorizontalGo;

    /// <summary>
    /// 豎屏區域
    /// </summary>
    [SerializeField]
    GameObject m_VerticalGo;

    /// <summary>
    /// Camera found with FindObjectOfType each time the component is enabled.
    /// </summary>
    Camera cam;
    #endregion

    void Start()
    {

    }

    void OnEnable()
    {
        cam = FindObjectOfType<Camera>();
        // GetInt returns 0 for an absent key, so a first launch falls into the landscape branch.
        if (PlayerPrefs.GetInt("Screen") == 2)
        {
            SetScreen(false);
        }
        else
        {
            SetScreen(true);
        }
    }

    public void SetScreen(bool isHorizontal)
    {
        // Resolves the roots first, because they are activated at the end of this method.
        InitView();
        if (isHorizontal)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            // Landscape allows both landscape rotations but no portrait ones, and is saved as 1.
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            PlayerPrefs.SetInt("Screen", 1);
        }
        else
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            PlayerPrefs.SetInt("Screen", 2);
        }   
        m_HorizontalGo.SetActive(isHorizontal);
        m_VerticalGo.SetActive(!isHorizontal);
    }

    void Update()
    {
    }

    void InitView()
    {
        // Fields are filled only when still null, so references set in the Inspector are kept.
        if (transform.Find("Canvas_H") == null)
        {
            if (m_HorizontalGo == null)
                m_HorizontalGo = transform.Find("CanvasH/Root_H").gameObject;
            if (m_VerticalGo == null)
                m_VerticalGo = transform.Find("CanvasV/Root_V").gameObject;
            return;
        }
        if (m_HorizontalGo == null)
            m_HorizontalGo = transform.Find("Canvas_H/Root_H").gameObject;
        if (m_VerticalGo == null)
            m_VerticalGo = transform.Find("Canvas_H (1)/Root_V").gameObject;
    }
}
