/*
 * Stand-in for the game engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems):
 * Image, Text, Button, Slider and Outline as data, the selected object and the pointer handlers
 * that the host calls on the object it presses.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Outline : Behaviour { }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                    call();
            }
        }
    }

    /// <summary>Keeps value within minValue and maxValue, also when a bound changes.</summary>
    public class Slider : Behaviour
    {
        float min, max = 1, current;

        public float value
        {
            get => current;
            set => current = Math.Max(min, Math.Min(max, value));
        }

        public float minValue
        {
            get => min;
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData { }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The button the host last clicked; cleared when it presses outside the UI.</summary>
        public GameObject currentSelectedGameObject;
    }
}
