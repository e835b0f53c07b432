// Stand-in for Unity's API: UnityEvent, the UI components and AudioMixer. Not Unity: they keep
// the state that the scripts set and read; the host clicks a button by invoking onClick.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        UnityAction m_Calls;
        public void AddListener(UnityAction call) => m_Calls += call;
        public void Invoke() => m_Calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        float m_FillAmount = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
        public float minValue { get; set; }
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}

namespace UnityEngine.Audio
{
    using System.Collections.Generic;

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true returned here, unlike Unity, which returns false for a name
        /// that is not an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
