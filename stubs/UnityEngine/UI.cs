// Stand-in for Unity's UnityEngine.UI components, written for this project. Graphics record their
// sprite, text, colour and faded alpha; the controls hold their values and raise their events.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        float fadeFrom, fadeTo, fadeTime, fadeLeft;
        public Color color { get; set; } = new Color(1, 1, 1, 1);
        public bool maskable { get; set; } = true;
        /// <summary>The alpha that CrossFadeAlpha sets, apart from the colour's own.</summary>
        public float alpha { get; private set; } = 1;

        /// <summary>Goes linearly from the current alpha to the target over the duration; at once when it is 0.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = this.alpha;
            fadeTo = alpha;
            fadeTime = fadeLeft = duration;
            if (duration <= 0) this.alpha = alpha;
        }

        internal void Fade(float deltaTime)
        {
            if (fadeLeft <= 0) return;
            fadeLeft -= deltaTime;
            alpha = fadeLeft <= 0 ? fadeTo : fadeTo + (fadeFrom - fadeTo) * fadeLeft / fadeTime;
        }

        internal override string State { get { return GetType().Name + " alpha " + F(alpha) + " color " + color; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        internal override string State { get { return base.State + " sprite " + (sprite == null ? "none" : sprite.name); } }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";

        internal override string State { get { return "Text \"" + text.Replace("\n", "\\n") + "\""; } }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public bool interactable { get; set; } = true;
        public SpriteState spriteState { get; set; }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        internal override string State
        {
            get
            {
                return "Button" + (interactable ? "" : " not interactable") + (spriteState.highlightedSprite == null ? "" : " highlight " + spriteState.highlightedSprite.name);
            }
        }
    }

    /// <summary>A control whose new value raises onValueChanged.</summary>
    public class ValueControl<T, TEvent> : Behaviour where TEvent : UnityEvent<T>, new()
    {
        protected T current;
        public TEvent onValueChanged { get; set; } = new TEvent();

        protected void Set(T value)
        {
            if (Equals(current, value)) return;
            current = value;
            onValueChanged.Invoke(value);
        }
    }

    public class Slider : ValueControl<float, Slider.SliderEvent>
    {
        public class SliderEvent : UnityEvent<float> { }

        /// <summary>
        /// Stored as given, with no range: Unity's Slider clamps to its minValue and maxValue, 0
        /// and 1 by default.
        /// </summary>
        public float value { get { return current; } set { Set(value); } }

        internal override string State { get { return "Slider " + F(current); } }
    }

    public class Toggle : ValueControl<bool, Toggle.ToggleEvent>
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public bool isOn { get { return current; } set { Set(value); } }

        internal override string State { get { return "Toggle " + (current ? "on" : "off"); } }
    }

    public class Dropdown : ValueControl<int, Dropdown.DropdownEvent>
    {
        public class DropdownEvent : UnityEvent<int> { }

        public int value { get { return current; } set { Set(value); } }

        internal override string State { get { return "Dropdown " + current; } }
    }

    public class Scrollbar : Behaviour
    {
        /// <summary>
        /// A plain value with no clamping and no onValueChanged, both of which Unity's Scrollbar
        /// has.
        /// </summary>
        public float value { get; set; }

        internal override string State { get { return "Scrollbar " + F(value); } }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public class GridLayoutGroup : Behaviour
    {
        /// <summary>
        /// Only holds its settings; unlike Unity's, it never sizes or places the children.
        /// </summary>
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public RectOffset padding { get; set; } = new RectOffset(0, 0, 0, 0);
    }
}
