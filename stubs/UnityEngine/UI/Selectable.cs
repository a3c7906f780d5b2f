// Stands in for UnityEngine.UI's controls (Selectable, Button, Slider): state plus their events.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        Image img;
        public bool interactable = true;
        /// <summary>
        /// Adds a missing Image, unlike Unity, where this is the target graphic as Image, possibly
        /// null.
        /// </summary>
        public Image image => img != null ? img : img = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float val;
        public float minValue = 0;
        public float maxValue = 1;
        public float value
        {
            get => val;
            set
            {
                var v = value < minValue ? minValue : value > maxValue ? maxValue : value;
                if (v == val) return;
                val = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
