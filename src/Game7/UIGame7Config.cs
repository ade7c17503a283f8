using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>The roulette table's layout numbers and its short chip labels.</summary>
    public static class UIGame7Config
    {
        /// <summary>Seconds of every table and panel move.</summary>
        public static readonly float TweenTime = 0.3f;

        /// <summary>Where the tilted (3D) table stands, its tilt about the x axis and its size.</summary>
        public static readonly Vector2 Table3DPositionH = new Vector2(0f, 60f);
        public static readonly Vector2 Table3DPositionV = new Vector2(0f, 40f);
        public static readonly Vector2 Table3DRotationH = new Vector2(40f, 0f);
        public static readonly Vector3 Table3DScaleH = new Vector3(0.9f, 0.9f, 1f);
        public static readonly Vector3 Table3DScaleV = new Vector3(0.9f, 0.9f, 1f);

        /// <summary>The offsets the betting panel's parts hide at (H landscape, V upright).</summary>
        public static readonly float MoveBgYH = -200f;
        public static readonly float MoveBGYV = -300f;
        public static readonly float MoveBtnBetXV = 200f;
        public static readonly float MoveBtnBetYH = -200f;
        public static readonly float MoveBtnChips = -150f;

        /// <summary>The cells beside the numbers on every layout: thirds, columns, halves, colours, odd and even.</summary>
        public const int ExternCount = 12;

        /// <summary>The label's font size: maxSize up to four characters, smaller as the label grows.</summary>
        public static void AutoFixTextSize(Text text, int maxSize)
        {
            text.fontSize = Mathf.Min(maxSize, maxSize * 4 / Mathf.Max(1, text.text.Length));
        }

        /// <summary>A short amount: 500, 5K, 1.5K, 2M, 3B.</summary>
        public static string GetKg(long value)
        {
            if (value >= 1000000000L) return (value / 1000000000.0).ToString("0.#") + "B";
            if (value >= 1000000L) return (value / 1000000.0).ToString("0.#") + "M";
            if (value >= 1000L) return (value / 1000.0).ToString("0.#") + "K";
            return value.ToString();
        }
    }
}
