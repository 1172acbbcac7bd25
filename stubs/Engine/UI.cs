// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): the controls hold their state,
// fire their events as Unity's do, and the start's typed commands click, toggle, select and type through them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) => calls.Add(a);
        public void RemoveListener(UnityAction a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToList()) Call(() => c()); }
        internal static void Call(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => calls.Add(a);
        public void RemoveListener(UnityAction<T0> a) => calls.Remove(a);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg) { foreach (var c in calls.ToList()) UnityEvent.Call(() => c(arg)); }
    }
}

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour { }
    public class Graphic : UIBehaviour { public Color color = Color.white; }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { public string text = ""; }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public void SetNativeSize() { }
    }
    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Selectable : UIBehaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        internal override Component CloneFor(GameObject go) { var b = (Button)base.CloneFor(go); b.onClick = new ButtonClickedEvent(); return b; }
    }
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup _group;
        bool _isOn;
        public ToggleGroup group
        {
            get => _group;
            set { _group?.toggles.Remove(this); _group = value; _group?.Register(this); }
        }
        /// <summary>Setting isOn from code fires onValueChanged, as Unity's does; a group keeps one on.</summary>
        public bool isOn { get => _isOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool v) => Set(v, false);
        void Set(bool v, bool notify)
        {
            if (_isOn == v) return;
            _isOn = v;
            if (_group != null && _group.isActiveAndEnabled && isActiveAndEnabled && (_isOn || !_group.AnyTogglesOn() && !_group.allowSwitchOff))
            {
                _isOn = true;
                foreach (var t in _group.toggles.Where(t => t != this && t._isOn).ToList()) t.Set(false, notify);
            }
            if (notify) onValueChanged.Invoke(_isOn);
        }
        internal override Component CloneFor(GameObject go) { var t = (Toggle)base.CloneFor(go); t.onValueChanged = new ToggleEvent(); t._group = null; return t; }
        void Awake() { if (_group != null) _group.Register(this); }
    }
    public class ToggleGroup : UIBehaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff;
        internal void Register(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
        internal override Component CloneFor(GameObject go) { var g = (ToggleGroup)base.CloneFor(go); g.toggles = new List<Toggle>(); return g; }
    }
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        public bool wholeNumbers;
        float _value;
        public float value
        {
            get => _value;
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.RoundToInt(v);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
        internal override Component CloneFor(GameObject go) { var s = (Slider)base.CloneFor(go); s.onValueChanged = new SliderEvent(); return s; }
    }
    public class Dropdown : Selectable
    {
        public class OptionData { public string text; public OptionData() { } public OptionData(string text) { this.text = text; } }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int _value;
        public int value
        {
            get => _value;
            set { var v = Math.Clamp(value, 0, Math.Max(0, options.Count - 1)); if (v == _value) return; _value = v; onValueChanged.Invoke(v); }
        }
        public void AddOptions(List<string> o) => options.AddRange(o.Select(s => new OptionData(s)));
        internal override Component CloneFor(GameObject go) { var d = (Dropdown)base.CloneFor(go); d.onValueChanged = new DropdownEvent(); return d; }
    }
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string _text = "";
        public string text { get => _text; set { _text = value ?? ""; onValueChanged.Invoke(_text); } }
        internal override Component CloneFor(GameObject go) { var i = (InputField)base.CloneFor(go); i.onEndEdit = new SubmitEvent(); i.onValueChanged = new OnChangeEvent(); return i; }
    }
    public static class LayoutRebuilder { public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { } }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var r = child as RectTransform;
            var size = r != null ? r.sizeDelta : Vector2.zero;
            return new Bounds(child.position - root.position, new Vector3(size.x, size.y));
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
