// Stand-in of the Unity engine (not Unity): a colour gradient as plain values.
namespace UnityEngine
{
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    /// <summary>Colour keys in time order (white to white at first); Evaluate blends the two around t.</summary>
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public Color Evaluate(float t)
        {
            GradientColorKey[] k = colorKeys;
            if (t <= k[0].time) return k[0].color;
            for (int i = 1; i < k.Length; i++)
                if (t <= k[i].time) return Color.Lerp(k[i - 1].color, k[i].color, (t - k[i - 1].time) / (k[i].time - k[i - 1].time));
            return k[k.Length - 1].color;
        }
    }
}
