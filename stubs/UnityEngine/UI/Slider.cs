// Stand-in for the game engine's Slider (not the engine itself).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// value stays within [minValue, maxValue] and is rounded when wholeNumbers is set; a change
    /// raises onValueChanged.
    /// </summary>
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float min = 0;
        [SerializeField] private float max = 1;
        [SerializeField] private bool whole;
        [SerializeField] private float current;

        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue
        {
            get { return min; }
            set { min = value; Set(current); }
        }

        public float maxValue
        {
            get { return max; }
            set { max = value; Set(current); }
        }

        public bool wholeNumbers
        {
            get { return whole; }
            set { whole = value; Set(current); }
        }

        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float newValue = Mathf.Clamp(input, min, max);
            if (whole)
            {
                newValue = Mathf.RoundToInt(newValue);
            }
            if (newValue != current)
            {
                current = newValue;
                onValueChanged.Invoke(newValue);
            }
        }
    }
}
