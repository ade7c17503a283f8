/*
 * Drives a two-button lottery chooser on the UILotteryPage: each button shows its own ImageCheck
 * child, hides the other's, and tells the page its index, 0 for cn1 and 1 for cn2. Listeners are
 * added in OnEnable and removed in OnDisable, so enabling the object again does not stack them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILotteryLiveInit : MonoBehaviour {

    private bool isStart;

    [SerializeField]
    private UILotteryPage lp;

    [SerializeField]
    private Button cn1;
    [SerializeField]
    private Button cn2;
    [SerializeField]
    private Button close;


    void Update () {
		// isStart is reset in OnEnable, so each enabling selects cn1 and sets the button labels
		// once, on the first frame after it.
		if (!isStart)
        {
            isStart = true;
            lp.LotteryClickClolor(0);
            cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
            cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
            ChangeLanguage();
        }
        
    }
    void OnEnable()
    {
        isStart = false;

        cn1.onClick.AddListener(Cn1Btn);
        cn2.onClick.AddListener(Cn2Btn);

        close.onClick.AddListener(CloseBtn);
    }

    void CloseBtn()
    {
        lp.OnClose();
    }

    void Cn2Btn()
    {
        cn1.transform.Find("ImageCheck").gameObject.SetActive(false);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(true);
        lp.LotteryClickClolor(1);
    }

    void Cn1Btn()
    {
        cn1.transform.Find("ImageCheck").gameObject.SetActive(true);
        cn2.transform.Find("ImageCheck").gameObject.SetActive(false);
        lp.LotteryClickClolor(0);
    }

    void Start () {
		
	}

    void OnDisable()
    {
        cn1.onClick.RemoveListener(Cn1Btn);
        cn2.onClick.RemoveListener(Cn2Btn);
        close.onClick.RemoveListener(CloseBtn);
    }
    /// <summary>
    /// Hands both button labels to the page to fill.
    /// </summary>
    void ChangeLanguage()
    {
        lp.LotteryIDLanguage(cn1.transform.Find("Text").GetComponent<Text>(), cn2.transform.Find("Text").GetComponent<Text>());
    }

}
