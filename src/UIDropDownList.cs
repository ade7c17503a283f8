using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serialized references for a list with a close mask, a button template and a content parent.
/// </summary>
public class UIDropDownList : MonoBehaviour
{
    [SerializeField] Button mCloseMask;
    [SerializeField] GameObject mButtonTemplate;
    [SerializeField] Transform mButtonContent;

    void Init()
    {
        
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
