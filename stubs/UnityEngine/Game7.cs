// Part of the stand-in of the Unity engine (not Unity): what the roulette table (game 7) calls.
namespace UnityEngine
{
    public static partial class RectTransformUtility
    {
        /// <summary>The screen point on the rectangle's plane; with no camera (an overlay canvas) screen and world agree.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
