// Stand-in for Unity's UnityEngine.Object (engine not rebuilt): names, destruction with Unity's "fake null",
// DontDestroyOnLoad, Instantiate (a clone of the hierarchy with references inside it remapped) and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId = 1;
        internal int m_Id = s_NextId++;
        string m_Name;
        internal bool m_Destroyed;

        public string name { get { return m_Name ?? ""; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return m_Id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override int GetHashCode() { return m_Id; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed, bNull = (object)b == null || b.m_Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (obj is GameObject || obj is Component) EngineLoop.ScheduleDestroy(obj, t);
            else obj.m_Destroyed = true;
        }
        public static void DestroyImmediate(Object obj) { if (obj != null) EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Clone(original, parent, t => { t.position = position; t.rotation = rotation; });
        }
        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, null); }

        static Object Clone(Object original, Transform parent, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // An object that is neither GameObject nor Component is copied shallowly here,
                // sharing its reference fields with the original, unlike Unity, which copies its
                // serialized data.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Id = s_NextId++;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = EngineLoop.Build(() => CloneHierarchy(source, map));
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map, new HashSet<object>(ReferenceEqualityComparer.Instance));
            if (parent != null) clone.transform.SetParent(parent, false);
            place?.Invoke(clone.transform);
            EngineLoop.Activate(clone);
            return original is GameObject ? clone : (Object)map[original];
        }

        static GameObject CloneHierarchy(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            Transform st = src.transform;
            Transform t = go.transform;
            if (st.GetType() != t.GetType()) t = go.ReplaceTransform((Transform)Activator.CreateInstance(st.GetType()));
            st.CopyTo(t);
            map[st] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones too, while
                // Unity's Instantiate carries over only serialized fields and leaves the rest at
                // their initial values.
                Component copy = (Component)c.MemberwiseClone();
                copy.m_Id = s_NextId++;
                copy.m_Destroyed = false;
                copy.ResetEngineState(go);
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children.ToList())
                CloneHierarchy(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static void RemapFields(object target, Dictionary<object, object> map, HashSet<object> seen)
        {
            if (!seen.Add(target)) return;
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType && !f.FieldType.IsGenericType) continue;
                    object v = f.GetValue(target);
                    object r = Remap(v, map, seen);
                    if (!ReferenceEquals(v, r)) f.SetValue(target, r);
                }
        }

        static object Remap(object v, Dictionary<object, object> map, HashSet<object> seen)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v is Type) return v;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object) return v;
            if (v is Delegate d)
            {
                Delegate result = null;
                foreach (Delegate part in d.GetInvocationList())
                    result = Delegate.Combine(result, part.Target != null && map.TryGetValue(part.Target, out object nt)
                        ? Delegate.CreateDelegate(part.GetType(), nt, part.Method) : part);
                return result;
            }
            Type type = v.GetType();
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map, seen), i);
                return copy;
            }
            if (v is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object e in list) copy.Add(Remap(e, map, seen));
                return copy;
            }
            bool data = type.IsSerializable || (type.Namespace ?? "").StartsWith("UnityEngine");
            if (!data || type.IsValueType || v is IEnumerator) return v;
            object c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            map[v] = c;
            RemapFields(c, map, seen);
            return c;
        }
    }
}
