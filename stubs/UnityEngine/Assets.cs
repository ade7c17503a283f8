// Stand-in of the Unity engine (not Unity): art and media assets are blank placeholders; audio keeps state only.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; } = 2;
        public int height { get; protected set; } = 2;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Format and mipChain are ignored here; Unity creates the texture in that format, with
        /// mipmaps if asked.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public byte[] data { get; private set; } = new byte[0];
        /// <summary>Keeps the bytes; nothing is decoded (there is no renderer).</summary>
        public bool LoadImage(byte[] bytes) { data = bytes ?? new byte[0]; return data.Length > 0; }
        public void Apply() { }
        /// <summary>
        /// Returns the bytes last given to LoadImage unchanged; Unity encodes the texture's pixels
        /// as PNG.
        /// </summary>
        public byte[] EncodeToPNG() { return data; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        Texture2D textureValue;
        /// <summary>The sprite's texture; a blank one for a placeholder sprite.</summary>
        public Texture2D texture { get { return textureValue ?? (textureValue = new Texture2D { name = name }); } private set { textureValue = value; } }
        public Rect rect { get; private set; } = new Rect(0, 0, 2, 2);
        public Vector2 pivot { get; private set; }
        /// <summary>
        /// Centred on the origin and sized in pixels, unlike Unity, which uses the pivot and world
        /// units.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : string.Empty };
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only shader and color, not mainTexture or the named values; Unity copies every
        /// property.
        /// </summary>
        public Material(Material source) { shader = source.shader; color = source.color; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string n, float v) { values[n] = v; }
        public float GetFloat(string n) { object v; return values.TryGetValue(n, out v) ? (float)v : 0f; }
        public void SetColor(string n, Color v) { values[n] = v; }
        public void SetTexture(string n, Texture v) { values[n] = v; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Unknown names give a new shader too; Unity returns null for them.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Font : Object { }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int frequency { get; set; } = 44100;
    }

    /// <summary>Keeps what a player would play: clip, loop, mute, volume, playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;
        public bool playOnAwake;
        public float time;
        /// <summary>
        /// Stays true after a non-looping clip would end, until Stop or Pause; Unity clears it when
        /// the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        /// <summary>The clips given to PlayOneShot, in order (a stand-in's reading aid).</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play()
        {
            isPlaying = clip != null;
            isPaused = false;
            time = 0;
            if (isPlaying) Debug.Log("AudioSource " + name + ": play " + clip.name + (loop ? " (loop)" : string.Empty) + (mute ? " (muted)" : string.Empty));
        }
        public void Play(ulong delay) { Play(); }
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; isPaused = true; } }
        public void UnPause() { if (isPaused) { isPlaying = true; isPaused = false; } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic;
        public float fieldOfView = 60f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor;
        public CameraClearFlags clearFlags;
        public RenderTexture targetTexture;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                    if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                // Without an active MainCamera-tagged camera this falls back to any camera; Unity
                // returns null.
                return FindObjectOfType<Camera>();
            }
        }
        /// <summary>
        /// Returns the point unchanged; Unity projects it through the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToViewportPoint(Vector3 p) { return p; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
        public Camera worldCamera;
        public RenderMode renderMode;
        public float planeDistance = 100f;
        public string sortingLayerName = "Default";
        public float scaleFactor = 1f;
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    /// <summary>Keeps the state it was last told to play; there is no animation.</summary>
    public class Animator : Behaviour
    {
        public string playing { get; private set; }
        public float speed = 1f;
        public void Play(string stateName) { playing = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { playing = stateName; }
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
        public void SetFloat(string name, float value) { }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>No device: nothing is pressed unless a test or the host sets it.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> buttonsDown = new HashSet<int>();
        public static Touch GetTouch(int i) { return touches[i]; }
        /// <summary>
        /// True while the key is in keysDown, not only in the frame it went down as in Unity.
        /// </summary>
        public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return false; }
        public static bool GetKey(KeyCode k) { return keysDown.Contains(k); }
        public static bool GetMouseButtonDown(int b) { return buttonsDown.Contains(b); }
        public static bool GetMouseButtonUp(int b) { return false; }
        public static bool GetMouseButton(int b) { return buttonsDown.Contains(b); }
        public static float GetAxis(string axis) { return 0f; }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>An atlas whose sprites are blank placeholders, one per empty file in its folder under src/Resources.</summary>
    public class SpriteAtlas : Object
    {
        readonly List<string> names = new List<string>();
        readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        public SpriteAtlas() { }
        internal SpriteAtlas(string name, string[] files)
        {
            this.name = name;
            foreach (string f in files) names.Add(Path.GetFileNameWithoutExtension(f));
            names.Sort(StringComparer.Ordinal);
        }
        public int spriteCount { get { return names.Count; } }
        public Sprite GetSprite(string name)
        {
            if (!names.Contains(name)) return null;
            Sprite s;
            // Each call returns the same cached sprite; Unity's GetSprite gives a clone.
            if (!sprites.TryGetValue(name, out s)) { s = new Sprite { name = name }; sprites[name] = s; }
            return s;
        }
        public int GetSprites(Sprite[] result)
        {
            int n = Math.Min(result.Length, names.Count);
            for (int i = 0; i < n; i++) result[i] = GetSprite(names[i]);
            return n;
        }
    }
}
