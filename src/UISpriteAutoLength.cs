/*
 * Each frame, sets the Y scale to the X scale times the screen height/width ratio: X scale 1 on a
 * 1920x1080 screen gives Y 0.5625; Z is kept.
 */
using UnityEngine;

public class UISpriteAutoLength : MonoBehaviour
{
    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        var canvas = transform.parent.GetComponent<Canvas>();
        if (canvas)
        {
        }
        transform.localScale = new Vector3(transform.localScale.x, ((float)Screen.height / (float)Screen.width) * transform.localScale.x, transform.localScale.z);
    }

    private void Start()
    {
    }
}
