/*
 * In landscape, scales the camera's field of view down from 60 as the screen gets wider than 16:9.
 * For example, 1920x1080 gives 60 and 2400x1080 gives 48, with the fraction truncated.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UICameraScale : MonoBehaviour {
    [SerializeField]
    private Camera mCamera;
    private float fW = 16;
    private float fH = 9;
    // Use this for initialization
    void Start () {
        if (Screen.width > Screen.height)
        {
            float fValue = 60 * (Screen.height * 1.0f / Screen.width) / (fH / fW);
            mCamera.fieldOfView = (int)fValue;
        }
    }
}
