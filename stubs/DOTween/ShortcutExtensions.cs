// Part of the plain stand-in of DOTween (not DOTween): the DO… shortcuts on engine objects that the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Tweens of Transform, RectTransform and Image values; the component is the tween's target.</summary>
    public static class ShortcutExtensions
    {
        static Vector3 LerpAngles(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + Mathf.DeltaAngle(a.x, b.x) * t, a.y + Mathf.DeltaAngle(a.y, b.y) * t, a.z + Mathf.DeltaAngle(a.z, b.z) * t);
        }

        public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration)
        {
            return DOTween.Make(tr, () => tr.position, v => tr.position = v, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener DOLocalMove(this Transform tr, Vector3 endValue, float duration)
        {
            return DOTween.Make(tr, () => tr.localPosition, v => tr.localPosition = v, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration)
        {
            return DOTween.Make(tr, () => tr.localPosition.x, v => tr.localPosition.x = v, endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener DOLocalMoveY(this Transform tr, float endValue, float duration)
        {
            return DOTween.Make(tr, () => tr.localPosition.y, v => tr.localPosition.y = v, endValue, duration, Mathf.LerpUnclamped);
        }

        /// <summary>Turns the world euler angles to endValue, each axis the shortest way.</summary>
        public static Tweener DORotate(this Transform tr, Vector3 endValue, float duration)
        {
            return DOTween.Make(tr, () => tr.eulerAngles, v => tr.eulerAngles = v, endValue, duration, LerpAngles);
        }

        /// <summary>Turns the local euler angles to endValue, each axis the shortest way.</summary>
        public static Tweener DOLocalRotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored in this stub, and every mode turns each axis the
            // shortest way. DOTween differs: FastBeyond360 can turn past 360 degrees, and the
            // axis-add modes add to the current rotation.
            return DOTween.Make(tr, () => tr.localEulerAngles, v => tr.localEulerAngles = v, endValue, duration, LerpAngles);
        }

        public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration)
        {
            return DOTween.Make(tr, () => tr.localScale, v => tr.localScale = v, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener DOScaleY(this Transform tr, float endValue, float duration)
        {
            return DOTween.Make(tr, () => tr.localScale.y, v => tr.localScale.y = v, endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener DOAnchorPos(this RectTransform rt, Vector2 endValue, float duration)
        {
            return DOTween.Make(rt, () => rt.anchoredPosition, v => rt.anchoredPosition = v, endValue, duration, Vector2.LerpUnclamped);
        }

        public static Tweener DOAnchorPosX(this RectTransform rt, float endValue, float duration)
        {
            return DOTween.Make(rt, () => rt.anchoredPosition.x, v => rt.anchoredPosition = new Vector2(v, rt.anchoredPosition.y), endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener DOAnchorPosY(this RectTransform rt, float endValue, float duration)
        {
            return DOTween.Make(rt, () => rt.anchoredPosition.y, v => rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, v), endValue, duration, Mathf.LerpUnclamped);
        }

        public static Tweener DOColor(this Image image, Color endValue, float duration)
        {
            return DOTween.Make(image, () => image.color, c => image.color = c, endValue, duration, (a, b, t) => a + (b - a) * t);
        }
    }
}
