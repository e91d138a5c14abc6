// A stand-in for the Unity engine: the UI controls and events that src/ uses.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        float current;
        public float minValue = 0, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept between minValue and maxValue; a value that differs calls onValueChanged with it.</summary>
        public float value
        {
            get => current;
            set
            {
                float next = Math.Clamp(value, minValue, maxValue);
                if (next == current) return;
                current = next;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class Dropdown : Selectable
    {
        int current;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        /// <summary>A value that differs calls onValueChanged with it.</summary>
        public int value
        {
            get => current;
            set
            {
                // There is no clamping here. Unity's Dropdown clamps the value to its option
                // indices, and this stub has no options.
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class InputField : Selectable
    {
        /// <summary>
        /// A plain field, so setting it calls no listeners, unlike Unity's InputField.text, which
        /// fires onValueChanged.
        /// </summary>
        public string text = "";
    }

    public class Toggle : Selectable { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}
