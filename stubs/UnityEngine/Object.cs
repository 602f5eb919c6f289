// Stand-in for the Unity engine (UnityEngine), which is not available here:
// objects, components, the GameObject/Transform hierarchy, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = string.Empty;

        public string name
        {
            get => this is Component c && c.owner != null ? c.owner.name : objectName;
            set { if (this is Component c && c.owner != null) c.owner.name = value; else objectName = value ?? string.Empty; }
        }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull == bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Instantiate(original, parent);
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (obj) Player.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type) => Player.FindObjectOfType(type);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        [NonSerialized] internal bool born;

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        /// <summary>
        /// A component keeps its own tag here, starting as Untagged and separate from
        /// gameObject.tag, unlike Unity, where Component.tag reads and writes the tag of the
        /// component's GameObject.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();

        public void SendMessage(string methodName) => Player.Send(owner, methodName, null, SendMessageOptions.RequireReceiver, false);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Player.Send(owner, methodName, null, options, true);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) Player.EnabledChanged(mb);
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnableCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Player.StopCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Player.StopCoroutine(routine);
        public void StopAllCoroutines() => Player.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Player.Invoke(this, methodName, time);

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool dontDestroy;
        [NonSerialized] Transform ownTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Bind(new Transform());
            Player.Created(this);
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform => ownTransform;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Player.ActiveChanged(this, was);
        }

        internal void Bind(Component component)
        {
            component.owner = this;
            if (component is Transform t)
            {
                if (ownTransform != null) components.Remove(ownTransform);
                ownTransform = t;
                components.Insert(0, t);
            }
            else components.Add(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            var component = (Component)Activator.CreateInstance(type, true);
            if (component is RectTransform rect) transform.MoveTo(rect);
            Bind(component);
            Player.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>
        /// Inactive objects, this one included, are searched too, unlike Unity, whose parameterless
        /// GetComponentInChildren returns a component only when it is found on an active
        /// GameObject.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            if (found != null) return found;
            foreach (var child in transform.children.ToArray())
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// Scale is applied per axis from lossyScale before one combined rotation, so under rotated
        /// parents with non-uniform scale the result can differ from Unity, which goes through each
        /// parent's full local matrix.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(rotation) * (p - position);
            var s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        /// <summary>
        /// The offset is added in world space, unlike Unity, whose Translate(Vector3) defaults to
        /// Space.Self and moves along the transform's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            bool wasActive = gameObject.activeInHierarchy;
            var worldPos = position; var worldRot = rotation; var worldScale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (newParent != null && newParent.gameObject.isAsset) Cloner.MarkAsset(gameObject);
            if (worldPositionStays)
            {
                position = worldPos; rotation = worldRot;
                var ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : worldScale.x / ps.x, ps.y == 0 ? 0 : worldScale.y / ps.y, ps.z == 0 ? 0 : worldScale.z / ps.z);
            }
            Player.ActiveChanged(gameObject, wasActive);
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToArray()) child.SetParent(null, true);
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform has no sibling order in this stub: SetSiblingIndex does nothing and
            // GetSiblingIndex gives 0, while Unity orders root objects within their scene.
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (current == null) return null;
            }
            return current;
        }

        // 同じオブジェクトの Transform を RectTransform に置き換える(Unity の AddComponent<RectTransform> と同じ)
        internal void MoveTo(Transform other)
        {
            other.localPosition = localPosition; other.localRotation = localRotation; other.localScale = localScale;
            other.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = other;
            foreach (var child in children) { child.parentTransform = other; other.children.Add(child); }
            children.Clear();
            destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 offsetMin;
        public Vector2 offsetMax;
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        /// <summary>
        /// rect is always sizeDelta centred on the origin, and offsetMin, offsetMax and
        /// anchoredPosition are not linked to it or to each other, unlike Unity, where anchors and
        /// pivot shape rect and these values are derived from one another.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    /// <summary>Instantiate: clones a hierarchy with its components, remapping references that point into it.</summary>
    static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        public static Object Instantiate(Object original, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneRoot(go, parent);
            // The result is the first component of that type on the clone, so if the original
            // object holds several components of one type, the result may not be the copy of the
            // given one, unlike Unity, which returns that exact copy.
            if (original is Component c) return CloneRoot(c.gameObject, parent).GetComponent(c.GetType());
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CloneRoot(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            Player.BeginLoad();
            GameObject clone;
            try
            {
                clone = CreateTree(original, map);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component from && pair.Key is not Transform) CopyFields(from, pair.Value, map);
                clone.name = original.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
            }
            finally { Player.EndLoad(false); }
            return clone;
        }

        static GameObject CreateTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { active = original.active, tag = original.tag };
            map[original] = copy;
            var ot = original.transform;
            Transform ct = copy.transform;
            if (ot is RectTransform ort)
            {
                var rt = copy.AddComponent<RectTransform>();
                rt.sizeDelta = ort.sizeDelta; rt.offsetMin = ort.offsetMin; rt.offsetMax = ort.offsetMax;
                ct = rt;
            }
            ct.localPosition = ot.localPosition; ct.localRotation = ot.localRotation; ct.localScale = ot.localScale;
            map[ot] = ct;
            foreach (var c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = copy.AddComponent(c.GetType());
                map[c] = cc;
            }
            foreach (var child in ot.children)
            {
                if (child.destroyed) continue;
                var cchild = CreateTree(child.gameObject, map);
                cchild.transform.parentTransform = ct;
                ct.children.Add(cchild.transform);
            }
            return copy;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (t.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                if (Serializable(f.FieldType)) f.SetValue(to, CloneValue(f.GetValue(from), map));
                else if (f.DeclaringType.Assembly == engine) f.SetValue(to, f.GetValue(from));
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.Assembly != typeof(object).Assembly && (t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Assembly == engine));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string: return value;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                    return copy;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum) return value;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CloneValue(item, map));
                return list;
            }
            if (type.IsValueType) return value;
            var clone = Activator.CreateInstance(type, true);
            CopyFields(value, clone, map);
            return clone;
        }

        internal static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            foreach (var child in go.transform.children) MarkAsset(child.gameObject);
        }
    }
}
