// Stand-in for the Unity engine: attributes, logging, saved preferences, level loading, gizmos,
// the UI types and the event system that the scripts touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception); }
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; }

        /// <summary>At the end of the frame, every object not kept by DontDestroyOnLoad is gone.</summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.LoadLevel();
        }
    }

    /// <summary>Records what was drawn, as the editor's scene view would show it.</summary>
    public static class Gizmos
    {
        public static readonly List<string> drawn = new List<string>();
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { drawn.Add("WireCube " + center + " " + size); }
        public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add("WireSphere " + center); }
        public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add("Line " + from + " " + to); }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { drawn.Add("Icon " + name + " " + center); }
    }

    public sealed class Sprite : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static readonly EventSystem current = new EventSystem();
        /// <summary>Set by the host: whether the mouse pointer (id -1) is over a UI element.</summary>
        public bool pointerOverUI;
        public bool IsPointerOverGameObject(int pointerId = -1) { return pointerOverUI && pointerId == -1; }
    }
}

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Stand-in for the app store's billing: every purchase is answered unpaid. Only a test's own
    /// call to AnswerPaidForTests makes it answer paid.
    /// </summary>
    public static class Store
    {
        internal static bool answerPaid;
        public static void AnswerPaidForTests(bool paid) { answerPaid = paid; }
        public static bool Purchase(string productId) { return answerPaid; }
    }
}

namespace UnityStandardAssets.Effects
{
    // Unity's standard assets hold effect scripts here; the game's scripts only import the namespace.
    class Placeholder { }
}
