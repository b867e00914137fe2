// Stand-in for Unity's UnityEngine.UI controls: their values and events, with no layout and no drawing.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : UIBehaviour
    {
        public string text;
    }

    public class Image : UIBehaviour
    {
        public Sprite sprite;
    }

    public class Button : UIBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Toggle : UIBehaviour
    {
        private bool isOnValue;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        /// <summary>
        /// A change calls onValueChanged.
        /// </summary>
        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue != value)
                {
                    isOnValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : UIBehaviour
    {
        private float sliderValue;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        /// <summary>
        /// A change calls onValueChanged.
        /// </summary>
        public float value
        {
            get { return sliderValue; }
            set
            {
                // Nothing is clamped here. Unity's Slider keeps value between minValue and
                // maxValue (0 to 1 by default) and rounds it when wholeNumbers is set.
                if (sliderValue != value)
                {
                    sliderValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public class InputField : UIBehaviour
    {
    }
}
