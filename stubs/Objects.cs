// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject): objects, components, prefabs, Instantiate and Destroy,
// coroutines and the scene queries. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        static readonly List<Object> pendingDestroys = new List<Object>();

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Copies the object with its children and components; references inside the copy point at the copy.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Serialization.CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform))
                    Serialization.CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.AttachTo(parent);
            else SceneManager.roots.Add(clone);
            GameObject.Awaken(clone);
            return (T)map[original];
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) pendingDestroys.Add(obj);
        }

        internal static void FlushDestroys()
        {
            var list = pendingDestroys.ToList();
            pendingDestroys.Clear();
            foreach (var obj in list) DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var component in go.components.ToList()) DestroyNow(component);
                go.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                SceneManager.roots.Remove(go);
                return;
            }
            var c = (Component)obj;
            if (c is MonoBehaviour mb && mb.awoken) Callbacks.Call(mb, "OnDestroy");
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        internal static void ClearPendingDestroys() => pendingDestroys.Clear();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Components of active objects of the loaded scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            SceneManager.roots.ToList().SelectMany(root => root.ActiveComponents()).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public Transform transform;
        public int layer;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;

        /// <summary>A new object is a root of the loaded scene; a Transform type among components replaces the Transform.</summary>
        public GameObject(string name, params Type[] components) : this(name, components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform))
        {
            SceneManager.roots.Add(this);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            transform = (Transform)Attach(transformType);
        }

        /// <summary>Host side: makes this object an asset, outside every scene, as a prefab is.</summary>
        public GameObject AsPrefab()
        {
            SceneManager.roots.Remove(this);
            isAsset = true;
            return this;
        }

        internal bool InScene => !destroyed && !transform.root.gameObject.isAsset;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Awaken(this);
            else foreach (var mb in GetComponentsInChildren<MonoBehaviour>(true)) mb.StopAllCoroutines();
        }

        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = Attach(type);
            Awaken(this);
            return component;
        }

        /// <summary>Calls Awake on components not yet awake of active scene objects, unless the scene is being built.</summary>
        internal static void Awaken(GameObject go)
        {
            if (SceneManager.building || !go.InScene || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Callbacks.Call(mb, "Awake");
                }
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal IEnumerable<Component> ActiveComponents()
        {
            if (!active || destroyed) yield break;
            foreach (var c in components.ToList()) yield return c;
            foreach (var child in transform.children.ToList())
                foreach (var c in child.gameObject.ActiveComponents()) yield return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            if (!includeInactive && !activeInHierarchy) return found.ToArray();
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public override string name { get => owner.name; set => owner.name = value; }
        public Transform transform => owner.transform;
        public string tag => owner.tag;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>Runs the routine to its first yield now; it resumes once a frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
            return new Coroutine();
        }

        public void StopAllCoroutines() => coroutines.Clear();

        internal void ResumeCoroutines()
        {
            foreach (var routine in coroutines.ToList())
            {
                if (!coroutines.Contains(routine) || destroyed || !gameObject.activeInHierarchy) continue;
                bool running;
                try { running = routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); running = false; }
                if (!running) coroutines.Remove(routine);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    /// <summary>Calls a component's message methods (Awake, Start, Update...) by name, as the engine does.</summary>
    internal static class Callbacks
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(MonoBehaviour target, string message)
        {
            var key = (target.GetType(), message);
            if (!cache.TryGetValue(key, out var method))
            {
                for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                cache[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    /// <summary>Copies serialized fields as Instantiate does: public or [SerializeField] fields, [Serializable] classes and arrays deeply.</summary>
    internal static class Serialization
    {
        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, source.transform.GetType()) { layer = source.layer, tag = source.tag, active = source.active };
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = clone.Attach(c.GetType());
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.AttachTo(clone.transform);
            return clone;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(source.GetType()))
                f.SetValue(target, Clone(f.GetValue(source), map));
        }

        static object Clone(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Clone(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Clone(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var instance = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, instance, map);
            return instance;
        }
    }
}
