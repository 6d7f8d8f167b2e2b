// Stands in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events) and TextMesh Pro: the
// text they show and the button's click listeners; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        [System.NonSerialized] List<UnityAction> listeners;

        public void AddListener(UnityAction call) { (listeners = listeners ?? new List<UnityAction>()).Add(call); }
        public void RemoveAllListeners() { listeners = null; }
        public void Invoke()
        {
            if (listeners == null) return;
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>The host clicks it with onClick.Invoke().</summary>
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text;
    }
}
