/*
 * Rotates the object one degree about Z each frame in rotateSpace, so the speed follows the frame
 * rate.
 */
using UnityEngine;

/// <summary>
/// 自动旋转脚本
/// </summary>
public class UIRotate : MonoBehaviour
{
    public Space rotateSpace;

    private void Update()
    {
        transform.Rotate(new Vector3(0, 0, 1), rotateSpace);
    }
}
