// Stand-in for UnityEngine.UI (Unity 5) and UnityEngine.CanvasGroup: the UI components hold their values
// and fire their events as Unity's do; nothing is drawn. The console player reads and drives them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }

        // Unity's defaults for a new Selectable.
        public static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    normalColor = new Color(1f, 1f, 1f, 1f),
                    highlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f),
                    pressedColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1f),
                    disabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f),
                    colorMultiplier = 1f,
                    fadeDuration = 0.1f,
                };
            }
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        private Color _color = Color.white;
        public virtual Color color { get { return _color; } set { _color = value; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Text : MaskableGraphic
    {
        private string _text = "";
        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public class Selectable : UIBehaviour
    {
        private Graphic _targetGraphic;
        private bool _targetGraphicSet;

        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

        // Unity's editor assigns the Graphic on the same object when the component is added.
        public Graphic targetGraphic
        {
            get { return _targetGraphicSet ? _targetGraphic : GetComponent<Graphic>(); }
            set { _targetGraphic = value; _targetGraphicSet = true; }
        }

        // Interactable, and no CanvasGroup on this object or above it forbids interaction.
        internal bool IsInteractable()
        {
            // Every CanvasGroup up to the root counts here; Unity's Selectable stops climbing at a
            // group whose ignoreParentGroups is set, a property this stub's CanvasGroup lacks.
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return true;
        }

        // The next active, enabled, interactable Selectable after this one in scene hierarchy order.
        public virtual Selectable FindSelectableOnDown()
        {
            // Unity chooses by the navigation setting and, in automatic mode, by on-screen
            // position below this control; this stub ignores both, takes the next one in hierarchy
            // order and never wraps to the first.
            bool past = false;
            foreach (GameObject go in Engine.AllObjects(false))
                foreach (Component c in go.components.ToArray())
                {
                    Selectable s = c as Selectable;
                    if (s == null) continue;
                    if (s == this) past = true;
                    else if (past && s.enabled && s.IsInteractable()) return s;
                }
            return null;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent _onClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return _onClick; } set { _onClick = value; } }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        private bool _isOn;
        private ToggleGroup _group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                ToggleGroup old = _group;
                _group = value;
                if (value != null && value != old && _isOn && isActiveAndEnabled) value.NotifyToggleOn(this);
            }
        }

        // As Unity: in a group that does not allow switching off, the last toggle on stays on.
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (_group != null && isActiveAndEnabled)
                {
                    if (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff))
                    {
                        _isOn = true;
                        _group.NotifyToggleOn(this);
                    }
                }
                onValueChanged.Invoke(_isOn);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }

        // The active, enabled toggles of this group, in hierarchy order.
        private List<Toggle> Members()
        {
            return Engine.AllObjects(false).SelectMany(go => go.components).OfType<Toggle>()
                .Where(t => t.enabled && t.group == this).ToList();
        }

        public bool AnyTogglesOn() { return Members().Exists(t => t.isOn); }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in Members())
                if (t != toggle) t.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        private float _min = 0f, _max = 1f, _value;
        private bool _wholeNumbers;
        private SliderEvent _onValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }
        public RectTransform fillRect { get; set; }

        public float minValue { get { return _min; } set { if (_min == value) return; _min = value; Set(_value); } }
        public float maxValue { get { return _max; } set { if (_max == value) return; _max = value; Set(_value); } }
        public bool wholeNumbers { get { return _wholeNumbers; } set { if (_wholeNumbers == value) return; _wholeNumbers = value; Set(_value); } }
        public float value { get { return _value; } set { Set(value); } }

        private void Set(float input)
        {
            float v = Mathf.Clamp(input, _min, _max);
            if (_wholeNumbers) v = MathF.Round(v);
            if (_value == v) return;
            _value = v;
            _onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        private float _value;
        /// <summary>
        /// Setting value here only clamps it; Unity's Scrollbar also invokes its onValueChanged
        /// event, which this stub does not have.
        /// </summary>
        public float value { get { return _value; } set { _value = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }

        private string _text = "";
        private OnChangeEvent _onValueChanged = new OnChangeEvent();
        private SubmitEvent _onEndEdit = new SubmitEvent();

        public Text textComponent { get; set; }
        public OnChangeEvent onValueChanged { get { return _onValueChanged; } set { _onValueChanged = value; } }
        [Obsolete("onValueChange has been renamed to onValueChanged")]
        public OnChangeEvent onValueChange { get { return _onValueChanged; } set { _onValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return _onEndEdit; } set { _onEndEdit = value; } }

        // Fires onValueChanged on a change, then shows the text in the label, as Unity does.
        public string text
        {
            get { return _text; }
            set
            {
                value = value ?? "";
                if (_text == value) return;
                _text = value;
                _onValueChanged.Invoke(value);
                if (textComponent != null) textComponent.text = value;
            }
        }

        // A click starts editing: the field becomes the EventSystem's selection.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button is accepted here, while Unity's InputField responds only to the
            // left button.
            if (!isActiveAndEnabled || !IsInteractable()) return;
            EventSystem es = eventData != null && eventData.eventSystem != null ? eventData.eventSystem : EventSystem.current;
            if (es != null) es.SetSelectedGameObject(gameObject, eventData);
        }
    }
}
