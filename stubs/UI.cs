// Stand-in for UnityEngine.Events, Unity's UI package (Canvas, Image, Button, Slider) and
// TextMeshPro (TMPro): they keep the values the game sets; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToList()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [SerializeField] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in calls.ToList()) call(arg0); }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Behaviour
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value;

        /// <summary>Setting a new value fires onValueChanged.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                if (m_Value == value) return;
                // The new value is stored unclamped, unlike Unity's Slider, which keeps it within
                // its minimum and maximum, 0 to 1 by default.
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        public string text;
        public float alpha = 1;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
