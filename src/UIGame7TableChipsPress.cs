/*
 * Pointer handler on a table chip that reports its chip value on press and release and shows a
 * floating box while the chip is held. The press callback fires once per down/up cycle because
 * _NowDown stays set until OnPointerUp clears it. The float box is opened on each down and closed
 * on each up through UIGame7Root, but only when that root exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game7;

public class UIGame7TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
   
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    int _Num;//碼值

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    bool _isSuperNumber;





    /// <summary>
    /// true 點在記錄下個包下注金額
    /// false 點實際桌上的籌碼
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    bool _isPressForAdditional;



    public Delegate_QuickChips onTableChipsPress;
    public Delegate_QuickChips onTableChipsExit;
    bool _NowDown;


    public void OnPointerDown(PointerEventData eventData)
    {
        // Guards against a second press callback before the matching release.
        if (!_NowDown)
        {
            if (onTableChipsPress != null)
                onTableChipsPress(nNum);
            _NowDown = true;
        }

     



        if (UIGame7Root.Instance)
        {
            //getPosition
            Vector3 worldPosition = new Vector3();

            // Projects the pointer onto the plane of the parent RectTransform; if the ray misses
            // that plane, the call returns false and no float box opens.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out worldPosition))
            {
                UIGame7Root.Instance.OpenFLoatBoxWillChipsPressDown(nNum, isPressForAdditional, isSuperNumber, worldPosition);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Cleared before the exit callback so that the next press is reported again.
        _NowDown = false;
        if (onTableChipsExit != null)
            onTableChipsExit(nNum);

        if (UIGame7Root.Instance)
        {
            UIGame7Root.Instance.CloseFLoatBoxWillChipsPressUp();
        }
    }




    public int nNum
    {
        set
        {
            _Num = value;
        }

        get
        {
            return _Num;
        }
    }
    /// <summary>
    /// Callback signature for both press and release, receiving the chip value held in nNum.
    /// </summary>
    public delegate void Delegate_QuickChips(int num);
    /// <summary>
    /// true 點在記錄下個包下注金額
    /// false 點實際桌上的籌碼
    /// </summary>
    internal bool isPressForAdditional
    {
        get 
        {
            return _isPressForAdditional;
        }
        set
        { 
            _isPressForAdditional = value;
        }
    }

    internal bool isSuperNumber
    {
        set
        {
            _isSuperNumber = value;
        }
        get
        {
            return _isSuperNumber;
        }
    }
}
