// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour), written from what the game's scripts call. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool a_null = ReferenceEquals(a, null) || a.destroyed;
            bool b_null = ReferenceEquals(b, null) || b.destroyed;
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : false; }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Copies a GameObject with its children and components; references that pointed inside
        // the original point inside the copy.
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied in this stub, as the cast fails for anything else,
            // while Unity also instantiates components and other assets; the copy also keeps the
            // original's name instead of gaining Unity's "(Clone)" suffix.
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = source.copy_tree(map, null);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Value is Component c) Serializer.remap(c, map);
            copy.transform.localPosition = source.transform.position;
            copy.transform.localScale = source.transform.lossyScale;
            copy.wake_tree();
            return copy;
        }

        public static void Destroy(Object o)
        {
            // Destruction happens at once in this stub, whereas Unity's Destroy waits until the
            // end of the current frame, so there the object still answers as live until then.
            if (o == null) return;
            if (o is GameObject go) go.destroy_tree();
            else if (o is Component c) c.gameObject.remove_component(c);
        }

        public static void DestroyImmediate(Object o) { Destroy(o); }

        // The first live component of type T on an active object of the scene.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.scene.ToArray())
                if (go.in_scene && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool is_asset;
        bool active_self = true;

        public int layer;
        public Transform transform;

        public GameObject()
        {
            transform = new Transform();
            transform.attach(this);
            components.Add(transform);
            scene.Add(this);
        }

        public GameObject(string name) : this() { this.name = name; }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active_self; } }
        public bool activeInHierarchy
        {
            get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // A prefab: an asset that the player loop, the ray and the finders pass over.
        public bool isAsset { get { return is_asset || (transform.parent != null && transform.parent.gameObject.isAsset); } set { is_asset = value; } }
        internal bool in_scene { get { return !destroyed && !isAsset; } }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.attach(this);
            Serializer.fill_empty(c);
            components.Add(c);
            if (activeInHierarchy && !isAsset) c.wake();
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        public void SetActive(bool value)
        {
            if (active_self == value) return;
            List<GameObject> tree = new List<GameObject>();
            collect(tree);
            List<bool> before = tree.ConvertAll(go => go.activeInHierarchy);
            active_self = value;
            for (int i = 0; i < tree.Count; i++)
                if (tree[i].activeInHierarchy != before[i] && tree[i].in_scene)
                    foreach (Component c in tree[i].components.ToArray())
                        if (before[i]) c.sleep(); else c.wake();
        }

        void collect(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in transform.children) child.gameObject.collect(list);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in scene.ToArray())
                if (go.in_scene && go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        public void SendMessage(string method_name) { SendMessage(method_name, null); }

        public void SendMessage(string method_name, object value)
        {
            // A message that no component handles is dropped silently here, whereas Unity's
            // SendMessage by default logs an error when there is no receiver.
            foreach (Component c in components.ToArray())
                if (!c.destroyed && !destroyed) Messages.send(c, method_name, value);
        }

        internal void remove_component(Component c)
        {
            if (c.destroyed) return;
            if (activeInHierarchy && !isAsset) c.sleep();
            // OnDestroy is sent here even to a component that never awoke, while Unity calls it
            // only on scripts whose object was once active.
            Messages.send(c, "OnDestroy", null);
            c.destroyed = true;
            components.Remove(c);
        }

        internal void destroy_tree()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.destroy_tree();
            bool live = activeInHierarchy && !isAsset;
            foreach (Component c in components.ToArray())
            {
                if (live) c.sleep();
                if (c.awoken) Messages.send(c, "OnDestroy", null);
                c.destroyed = true;
            }
            destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            scene.Remove(this);
        }

        internal GameObject copy_tree(Dictionary<Object, Object> map, Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.active_self = active_self;
            copy.layer = layer;
            map[this] = copy;
            map[transform] = copy.transform;
            if (parent != null) { copy.transform.parent_raw(parent); }
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = Serializer.clone(c);
                cc.attach(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.copy_tree(map, copy.transform);
            return copy;
        }

        internal void wake_tree()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray()) c.wake();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.wake_tree();
        }
    }

    public class Component : Object
    {
        GameObject game_object;
        internal bool awoken;
        internal bool started;

        internal void attach(GameObject go) { game_object = go; }

        public GameObject gameObject { get { return game_object; } }
        public Transform transform { get { return game_object.transform; } }
        public override string name { get { return game_object.name; } set { game_object.name = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : class { return game_object.GetComponent<T>(); }

        internal virtual bool is_enabled { get { return true; } }

        // The object became active: Awake once, then OnEnable while enabled.
        internal void wake()
        {
            if (destroyed) return;
            if (!awoken) { awoken = true; Messages.send(this, "Awake", null); }
            if (is_enabled && !destroyed) Messages.send(this, "OnEnable", null);
        }

        internal void sleep()
        {
            if (awoken && is_enabled) Messages.send(this, "OnDisable", null);
        }
    }

    public class Behaviour : Component
    {
        bool enabled_value = true;

        public bool enabled
        {
            get { return enabled_value; }
            set
            {
                if (enabled_value == value) return;
                bool live = gameObject != null && gameObject.activeInHierarchy && !gameObject.isAsset;
                if (live && !value) sleep();
                enabled_value = value;
                if (live && value) wake();
            }
        }

        internal override bool is_enabled { get { return enabled_value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
    }

    // Calls a script's message method (Awake, Start, Update, OnPress, ...) by name, as the engine does.
    internal static class Messages
    {
        static Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo find(Type type, string method_name)
        {
            MethodInfo m;
            if (cache.TryGetValue((type, method_name), out m)) return m;
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == method_name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                if (m != null) break;
            }
            cache[(type, method_name)] = m;
            return m;
        }

        internal static void send(Component c, string method_name, object value)
        {
            MethodInfo m = find(c.GetType(), method_name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            // An exception thrown by the called method reaches the caller here, whereas Unity logs
            // exceptions from engine callbacks such as Awake and OnEnable and carries on.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    // What the engine's serializer does to a script: empty lists, arrays and strings instead of
    // null, and field copies for Instantiate.
    internal static class Serializer
    {
        static IEnumerable<FieldInfo> fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static bool serialized(FieldInfo f)
        {
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        internal static void fill_empty(Component c)
        {
            foreach (FieldInfo f in fields(c.GetType()))
            {
                if (!serialized(f) || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static Component clone(Component c)
        {
            Component copy = (Component)Activator.CreateInstance(c.GetType());
            // Every field is copied, private and unserialized ones included, while Unity's
            // Instantiate copies only serialized fields and leaves the others at their defaults.
            foreach (FieldInfo f in fields(c.GetType())) f.SetValue(copy, f.GetValue(c));
            if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
            return copy;
        }

        static object map_value(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            return value;
        }

        internal static void remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in fields(c.GetType()))
            {
                object value = f.GetValue(c);
                if (value is Array array)
                {
                    Array copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(map_value(copy.GetValue(i), map), i);
                    f.SetValue(c, copy);
                }
                else if (value is IList list && value.GetType().IsGenericType)
                {
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(map_value(item, map));
                    f.SetValue(c, copy);
                }
                else f.SetValue(c, map_value(value, map));
            }
        }
    }
}
