// Stand-in of the Unity engine (not Unity): UI components that keep state only; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0, uv1;
        public static UIVertex simpleVert { get { return new UIVertex { color = new Color32(255, 255, 255, 255) }; } }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; colors = new Color[0]; triangles = new int[0]; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        /// <summary>
        /// These do nothing in this stub. In Unity they mark the graphic for a vertex or layout
        /// rebuild.
        /// </summary>
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetNativeSize() { }
        /// <summary>
        /// The new colour or alpha is written to color at once, and duration, ignoreTimeScale and
        /// useAlpha are ignored. Unity's cross-fades tween the CanvasRenderer colour over time and
        /// leave color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
        public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { color = target; }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool supportRichText = true;
        public bool resizeTextForBestFit;
        public float lineSpacing = 1f;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        /// <summary>No font is measured: a character is taken as half the font size wide.</summary>
        public float preferredWidth { get { return m_Text.Length * fontSize * 0.5f; } }
        /// <summary>
        /// Height is the font size times the number of newline-separated lines, so "a\nb" at size
        /// 14 gives 28. lineSpacing and wrapping are ignored, while Unity measures with the font.
        /// </summary>
        public float preferredHeight { get { return fontSize * (1 + m_Text.Split('\n').Length - 1); } }
    }

    public enum ImageType { Simple, Sliced, Tiled, Filled }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1f;
        public bool fillClockwise = true;
        public int fillOrigin;
        public bool preserveAspect;
        public Texture mainTexture { get { return sprite != null ? sprite.texture : null; } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public bool IsInteractable() { return interactable; }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        /// <summary>
        /// No null check here. Unity's Select returns when there is no current EventSystem or it is
        /// already selecting.
        /// </summary>
        public virtual void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here, whereas Unity's Button reacts only to the left
            // button.
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; if (value != null) value.Register(this); }
        }
        public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
        /// <summary>As in Unity, an enabled toggle joins its group (so does a copy that Instantiate made).</summary>
        void OnEnable() { group = m_Group; }
        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }
        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (value && m_Group != null) m_Group.TurnOthersOff(this);
            if (notify) onValueChanged.Invoke(value);
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !interactable) return;
            if (m_IsOn && m_Group != null && !m_Group.allowSwitchOff) return;
            isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        readonly List<Toggle> toggles = new List<Toggle>();
        internal void Register(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        internal void TurnOthersOff(Toggle on) { foreach (Toggle t in toggles) if (t != on) t.isOn = false; }
        public void SetAllTogglesOff() { foreach (Toggle t in toggles.ToArray()) t.isOn = false; }
        public bool AnyTogglesOn() { return toggles.Exists(t => t.isOn); }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        public class EndEditEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public SubmitEvent onSubmit = new SubmitEvent();
        public Text textComponent;
        public Graphic placeholder;
        public ContentType contentType;
        public InputType inputType;
        public LineType lineType;
        public int characterLimit;
        public bool readOnly;
        public bool isFocused { get; private set; }
        [SerializeField] string m_Text = string.Empty;
        public string text { get { return m_Text; } set { Set(value, true); } }
        public void SetTextWithoutNotify(string value) { Set(value, false); }
        void Set(string value, bool notify)
        {
            value = value ?? string.Empty;
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string('*', value.Length) : value;
            if (notify) onValueChanged.Invoke(value);
        }
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
        public void OnPointerClick(PointerEventData eventData) { if (interactable) isFocused = true; }
        /// <summary>What typing into the field and leaving it does: the new text, then the end of the edit.</summary>
        public void Type(string value)
        {
            isFocused = true;
            text = value;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public Image captionImage;
        public RectTransform template;
        [SerializeField] int m_Value;
        public int value { get { return m_Value; } set { Set(value, true); } }
        public void SetValueWithoutNotify(int v) { Set(v, false); }
        void Set(int v, bool notify)
        {
            // With no options, v is stored unclamped. Unity's setter returns without a change when
            // the list is empty.
            if (options.Count > 0) v = Mathf.Clamp(v, 0, options.Count - 1);
            if (m_Value == v) return;
            m_Value = v;
            RefreshShownValue();
            if (notify) onValueChanged.Invoke(v);
        }
        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = m_Value < options.Count ? options[m_Value].text : string.Empty;
        }
        public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }
        public void AddOptions(List<OptionData> o) { options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) { foreach (string s in o) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { foreach (Sprite s in o) options.Add(new OptionData(s)); RefreshShownValue(); }
        /// <summary>
        /// Show, Hide and OnPointerClick are empty, so no list ever opens. In Unity a click shows a
        /// list built from template.
        /// </summary>
        public void Show() { }
        public void Hide() { }
        public void OnPointerClick(PointerEventData eventData) { }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float> { }
        public ScrollEvent onValueChanged = new ScrollEvent();
        [SerializeField] float m_Value;
        /// <summary>
        /// numberOfSteps is ignored here, whereas Unity snaps the value to that many steps.
        /// </summary>
        public float value { get { return m_Value; } set { float v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
        public float size = 0.2f;
        public int numberOfSteps;
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        [SerializeField] float m_Value;
        public float value { get { return m_Value; } set { float v = Mathf.Clamp(value, minValue, maxValue); if (wholeNumbers) v = Mathf.Round(v); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(v); } }
        public float normalizedValue { get { return maxValue == minValue ? 0 : (m_Value - minValue) / (maxValue - minValue); } set { this.value = minValue + (maxValue - minValue) * value; } }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public bool inertia = true;
        public float decelerationRate = 0.135f;
        public float scrollSensitivity = 1f;
        public MovementType movementType = MovementType.Elastic;
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public Vector2 velocity;
        [SerializeField] Vector2 m_Normalized = new Vector2(0, 1);
        /// <summary>
        /// The position is a stored value and setting it moves no content. Unity derives it from
        /// the content and viewport bounds and moves the content.
        /// </summary>
        public Vector2 normalizedPosition { get { return m_Normalized; } set { if (m_Normalized == value) return; m_Normalized = value; onValueChanged.Invoke(value); } }
        public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { normalizedPosition = new Vector2(value, m_Normalized.y); } }
        public float verticalNormalizedPosition { get { return m_Normalized.y; } set { normalizedPosition = new Vector2(m_Normalized.x, value); } }
        public void StopMovement() { velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData)
        {
            // Content moves by the raw delta for any button, with no movementType limits, unlike
            // Unity.
            if (content != null) content.anchoredPosition += new Vector2(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0);
            // Content wider than the view scrolls: a drag by the width it overhangs is the whole range.
            float overhang = content == null ? 0 : content.sizeDelta.x - (viewport != null ? viewport : (RectTransform)transform).sizeDelta.x;
            if (horizontal && overhang > 0) m_Normalized.x -= eventData.delta.x / overhang;
            onValueChanged.Invoke(m_Normalized);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
        public float scaleFactor = 1f;
    }

    public class GraphicRaycaster : UIBehaviour { }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;
        public bool childControlWidth;
        public bool childControlHeight;
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit;
        public FitMode verticalFit;
        public void SetLayoutHorizontal() { }
        public void SetLayoutVertical() { }
    }
    public class LayoutElement : UIBehaviour
    {
        public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
        public bool ignoreLayout;
    }
    public static class LayoutRebuilder
    {
        /// <summary>
        /// Both are empty here. Unity recomputes the layout under the root at once or at the next
        /// rebuild.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
    public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
    public class RectMask2D : UIBehaviour { }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount { get { return verts.Count; } }
        public int currentIndexCount { get { return indices.Count; } }
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }
        public void AddVert(UIVertex v) { verts.Add(v); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (int i in indices) stream.Add(verts[i]); }
        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            for (int i = 0; i < stream.Count; i++) { verts.Add(stream[i]); indices.Add(verts.Count - 1); }
        }
        public void Dispose() { }
    }

    public interface IMeshModifier { void ModifyMesh(VertexHelper vh); }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
        public virtual void ModifyMesh(Mesh mesh) { }
    }
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
        /// <summary>
        /// Adds no vertices, while Unity's Shadow adds an offset, tinted copy of the mesh.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }
    public class Outline : Shadow { }
}
