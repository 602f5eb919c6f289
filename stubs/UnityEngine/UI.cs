// Stand-in for the Unity engine's UI, events, event system and scene manager (UnityEngine.UI, .Events,
// .EventSystems, .SceneManagement), which are not available here. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates Unity's UI, event, event-system and scene-loading types as plain data: UnityEvent
    /// calls its wired methods by reflection, then its runtime listeners, and pointer hits come
    /// from a list the host fills.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call wired in the scene (target, method and argument), kept when the object is cloned.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>Scene stand-in: wires target.methodName(argument), as a scene file wires a button.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        /// <summary>What this event calls: (target object, method name, argument), for a host to find a button by its handler.</summary>
        public IEnumerable<(object target, string method, object argument)> Calls =>
            persistentCalls.Select(c => ((object)c.target, c.methodName, c.argument))
                .Concat(listeners.Select(l => (l.Target, l.Method.Name, (object)null)));

        public void Invoke()
        {
            foreach (var call in persistentCalls.ToArray())
            {
                if (!call.target) continue;
                var m = call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == call.methodName && x.GetParameters().Length == (call.argument == null ? 0 : 1));
                if (m == null) throw new MissingMethodException(call.target.GetType().Name, call.methodName);
                var args = call.argument == null ? null : new[] { Convert(call.argument, m.GetParameters()[0].ParameterType) };
                try { m.Invoke(call.target, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            foreach (var l in listeners.ToArray()) l();
        }

        static object Convert(object value, Type type)
        {
            if (type.IsInstanceOfType(value)) return value;
            if (type.IsEnum) return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        Material graphicMaterial;
        public Material material { get => graphicMaterial ??= new Material(Shader.Find("UI/Default")); set => graphicMaterial = value; }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }
        public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
        public enum Origin180 { Bottom, Left, Top, Right }
        public enum Origin360 { Bottom, Right, Top, Left }

        public Sprite sprite;
        public Type type;
        public FillMethod fillMethod;
        public int fillOrigin;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Font font;
    }

    public class Slider : Behaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        float sliderValue;
        /// <summary>
        /// Clamps to the range as Unity does, but raises no value-changed event, and later changes
        /// to minValue or maxValue do not re-clamp it, unlike Unity.
        /// </summary>
        public float value { get => sliderValue; set => sliderValue = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
        public float horizontalNormalizedPosition;
    }

    public class VerticalLayoutGroup : Behaviour { }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// Never null here, while Unity gives null when no event system is active.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>Host: the UI objects under the pointer, top first, as a device's raycast would find them.</summary>
        public static readonly List<GameObject> UnderPointer = new List<GameObject>();

        /// <summary>
        /// Ignores the position in eventData and returns the active objects in UnderPointer,
        /// whereas Unity raycasts at that position.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var go in UnderPointer)
                if (go && go.activeInHierarchy) raycastResults.Add(new RaycastResult { gameObject = go });
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Player.LoadSceneAsync(sceneName);
    }
}
