using UnityEngine;

namespace Game6
{
    /// <summary>Where the screen's bottom edge is: portrait keeps it at the bottom, landscape turns it to a side.</summary>
    public enum PositionType
    {
        PositionTypeBottom,
        PositionTypeLeft,
        PositionTypeRight,
    }

    /// <summary>
    /// Follows the screen's orientation; a change raises onWhirlEvent, on which the game's dialogs
    /// turn their Root over DotweenTime seconds.
    /// </summary>
    public class UIGame6PositionChange : LMMonoSingleton<UIGame6PositionChange>
    {
        public float DotweenTime = 0.3f;

        public event System.Action onWhirlEvent;

        public PositionType CurPositionType { get; private set; }

        private void Update()
        {
            PositionType now = Screen.orientation == ScreenOrientation.LandscapeLeft ? PositionType.PositionTypeLeft
                : Screen.orientation == ScreenOrientation.LandscapeRight ? PositionType.PositionTypeRight : PositionType.PositionTypeBottom;
            if (now != CurPositionType)
            {
                CurPositionType = now;
                if (onWhirlEvent != null)
                {
                    onWhirlEvent();
                }
            }
        }
    }
}
