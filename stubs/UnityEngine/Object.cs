// Stand-in for Unity's Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and
// RectTransform: live objects, their components and hierarchy, run by Engine. Not Unity's code;
// written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool IsDead => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.IsDead;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copies = new List<GameObject>();
            CopyTree(root, map, copies);
            foreach (GameObject copy in copies)
            {
                foreach (Component c in copy.components) Remap(c, map);
            }
            GameObject rootCopy = (GameObject)map[root];
            rootCopy.name = root.name + "(Clone)";
            rootCopy.transform.parent = null;
            Engine.Sync(rootCopy);
            return (T)map[original];
        }

        static void CopyTree(GameObject go, Dictionary<Object, Object> map, List<GameObject> copies)
        {
            var copy = new GameObject(go.name, false) { tag = go.tag, activeSelf = go.activeSelf };
            map[go] = copy;
            copies.Add(copy);
            foreach (Component c in go.components)
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // while Unity's Instantiate copies only serialized fields and leaves the rest at
                // their initial values.
                var cc = (Component)c.MemberwiseClone();
                if (cc is MonoBehaviour b) b.ResetLifecycle();
                map[c] = cc;
                copy.components.Add(cc);
                if (cc is Transform t) copy.transform = t;
            }
            foreach (Transform child in go.transform.children) CopyTree(child.gameObject, map, copies);
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            if (!fieldCache.TryGetValue(c.GetType(), out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fieldCache[c.GetType()] = fields = list.ToArray();
            }
            // arrays and lists are copied too, with their references remapped
            foreach (FieldInfo f in fields)
            {
                object v = f.GetValue(c);
                if (v is Object o)
                {
                    if (map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                }
                else if (v is Array a)
                {
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++)
                        if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) na.SetValue(m, i);
                    f.SetValue(c, na);
                }
                else if (v is IList l && v.GetType().IsGenericType)
                {
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                    f.SetValue(c, nl);
                }
            }
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.DestroyObject(go);
            else if (obj is Component c && !(c is Transform)) Engine.DestroyComponent(c);
            else if (!ReferenceEquals(obj, null)) obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child marks its root as kept here, while Unity's DontDestroyOnLoad acts only on
            // root objects and only warns when given a child.
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        string objectName;

        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when setting or searching for a tag
        /// that is not defined, while FindGameObjectWithTag in this stub just gives null.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; internal set; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            objectName = name;
            if (withTransform)
            {
                transform = new Transform { go = this };
                components.Add(transform);
            }
            Engine.Register(this);
        }

        public override string name { get => objectName; set => objectName = value; }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Sync(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null) AddComponent(r.type);
            }
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            if (c is Transform t)
            {
                // a RectTransform takes the place of the plain Transform
                Transform old = transform;
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.localScale = old.localScale;
                t.parentT = old.parentT;
                t.children = old.children;
                foreach (Transform child in t.children) child.parentT = t;
                if (t.parentT != null) t.parentT.children[t.parentT.children.IndexOf(old)] = t;
                components[components.IndexOf(old)] = t;
                transform = t;
                old.destroyed = true;
                return t;
            }
            components.Add(c);
            Engine.Sync(this, false);
            return c;
        }

        /// <summary>
        /// The name is matched whole, so a name with slashes is not read as a path, unlike Unity's
        /// GameObject.Find.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false);

        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true);

        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        internal override bool IsDead => destroyed || (!ReferenceEquals(go, null) && go.destroyed);

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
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
                if (this is MonoBehaviour && go != null) Engine.Sync(go, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;

        internal void ResetLifecycle() => awoken = isOn = started = false;

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);

        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentT;
            set => SetParent(value, true);
        }

        public Transform root => parentT == null ? this : parentT.root;

        public int childCount => children.Count;

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
        /// a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.Sync(go);
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentT == null ? p : parentT.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentT == null ? point : parentT.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            Vector3 s = localScale;
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
    }

    public class RectTransform : Transform { }
}
