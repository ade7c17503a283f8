// Part of the stand-in of the Unity engine (not Unity): 3D text, mesh filter, particles, and the screen-to-rect point the domino table uses.
namespace UnityEngine
{
    /// <summary>Text drawn in the 3D scene; it keeps its text only.</summary>
    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    /// <summary>The mesh a 3D object shows.</summary>
    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public static partial class RectTransformUtility
    {
        /// <summary>A screen point in the rectangle's plane: its offset from the rectangle's position (nothing is projected).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect == null ? screenPoint : screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}
