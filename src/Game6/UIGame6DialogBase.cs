/*
 * Base for Game6 dialogs that keeps a child named "Root" rotated to 0 degrees when
 * UIGame6PositionChange reports the bottom position and to 90 degrees otherwise. Start sets the
 * rotation at once and subscribes to onWhirlEvent, whose later calls animate it over DotweenTime.
 * OnDestroy stops the animation and unsubscribes.
 */
using UnityEngine;
using DG.Tweening;

namespace Game6
{
    /// <summary>
    /// Ugui dialog.
    /// 
    /// 弹框基类需要处理 横竖屏 时的翻转，
    /// 横竖屏 只需要调用此类中提供的接口
    /// 横屏模式：竖屏旋转 90度显示
    /// 竖屏模式：横屏旋转 90度显示
    /// </summary>
    public class UIGame6DialogBase : MonoBehaviour
    {
        DG.Tweening.Tween mRotateTweenBase;
        void StopRotateTween()
        {
            if (mRotateTweenBase != null)
            {
                // Kill(true) completes the tween, so the root lands on its target angle before a
                // new rotation starts or the dialog goes away.
                mRotateTweenBase.Kill(true);
                mRotateTweenBase = null;
            }
        }

		void CallDotween()
		{
			WhirlRoot (true);
		}

		protected virtual void Start()
		{   
			WhirlRoot(false); 
			LMMonoSingleton<UIGame6PositionChange>.GetInstance().onWhirlEvent += CallDotween;  
		}

		protected void WhirlRoot(bool isTween)
		{ 
			StopRotateTween(); 
			// Unity's equality reports a destroyed component as null, so a late event returns here
			// before touching the transform.
			if(this == null)
				return; 
			GameObject root = transform.Find("Root").gameObject; 
			float rotation = LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == PositionType.PositionTypeBottom ? 0 : 90; 
			if(isTween == false){ 
				root.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, rotation); 
			}
			else{ 
				mRotateTweenBase = root.transform.DOLocalRotate(new Vector3(0, 0, rotation), LMMonoSingleton<UIGame6PositionChange>.GetInstance().DotweenTime); 
			}
		
		}

        /// <summary>
        /// The tween is stopped and the onWhirlEvent handler added in Start is removed.
        /// </summary>
        protected virtual void OnDestroy()
        {
            StopRotateTween();
            UIGame6PositionChange positionChange = LMMonoSingleton<UIGame6PositionChange>.GetInstanceWithoutCreate();
            if (positionChange != null)
                positionChange.onWhirlEvent -= CallDotween;
        }
    }
}
