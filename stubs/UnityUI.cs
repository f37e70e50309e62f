// Stand-in for Unity's UI, EventSystems, SceneManagement and Purchasing parts (UnityEngine.*): the members the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }

    public class GraphicRaycaster : Behaviour { }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void RemoveListener(Action call) { listeners.Remove(call); }
            public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public class StandaloneInputModule : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Only prints the scene name to the console, whereas Unity actually loads the named scene.
        /// </summary>
        public static void LoadScene(string sceneName) { Console.WriteLine("SceneManager: load scene " + sceneName); }
    }
}

namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason { PurchasingUnavailable }

    public enum PurchaseFailureReason { PaymentDeclined }
}
