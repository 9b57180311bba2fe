// A stand-in for Unity (not the engine): UI buttons and texts, the selected object, and the
// immediate-mode GUI driven by the host. Nothing is drawn. See shared/ENGINE.md, section 7.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ForEach(call => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; internal set; } = new EventSystem();
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        /// <summary>Wired by the host to a script's method, as the inspector does.</summary>
        public Events.UnityEvent onClick { get; set; } = new Events.UnityEvent();

        public void Select()
        {
            EventSystems.EventSystem.current.currentSelectedGameObject = gameObject;
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine
{
    public static class GUI
    {
        public static void Box(Rect position, string text)
        {
            Engine.GuiTexts.Add(text);
        }

        public static void Label(Rect position, string text)
        {
            Engine.GuiTexts.Add(text);
        }

        public static bool Button(Rect position, string text)
        {
            return Engine.guiClicks.Contains(text);
        }

        public static string TextField(Rect position, string text)
        {
            return Engine.guiTyped ?? text;
        }

        // Sliders are told apart by their order on the panel.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return Engine.guiSlides.TryGetValue(Engine.guiSlider++, out float dragged) ? Mathf.Clamp(dragged, leftValue, rightValue) : value;
        }
    }
}
