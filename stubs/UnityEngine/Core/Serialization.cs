// Stand-in for Unity's serialized data: the fields a scene or prefab saves, Instantiate's deep copy, the completion of unset fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly stubAssembly = typeof(Engine).Assembly;

        /// <summary>The fields Unity would serialize: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
        public static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.Name.Contains("k__BackingField")) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            return fieldCache[type] = list.ToArray();
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Jagged arrays and nested lists such as List<int[]> pass this check here, though
            // Unity does not serialize nested container types.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            // Any struct counts as serializable here. Unity serializes a user struct only when it
            // is marked [Serializable].
            return t.IsValueType || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        /// <summary>A new instance of a [Serializable] class; as Unity's serializer, one without a parameterless constructor is made without running one.</summary>
        internal static object NewSerializable(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        static bool IsOwn(Type t) { return t.Assembly != stubAssembly && !t.Assembly.FullName.StartsWith("System"); }

        // ---------- Instantiate ----------

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = Building(() =>
            {
                var made = CloneHierarchy(srcGo, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                made.name = srcGo.name + "(Clone)";
                if (parent != null) made.transform.SetParent(parent, false);
                if (position.HasValue) made.transform.position = position.Value;
                if (rotation.HasValue) made.transform.rotation = rotation.Value;
                return made;
            });
            if (!building) WakeAll(new[] { root });
            return original is GameObject ? (Object)root : map[original];
        }

        static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelf_ = src.activeSelf_;
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                Component copy;
                if (c is Transform && !(c is RectTransform)) copy = go.transform;
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                }
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                if (c is Transform t)
                {
                    var ct = (Transform)copy;
                    ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
                }
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
            {
                if (child.destroyed) continue;
                var cc = CloneHierarchy(child.go, map);
                cc.transform.parent_ = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
                if (keptNull.Contains((src, f.Name))) keptNull.Add((dst, f.Name));
            }
        }


        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (!IsSerializable(t)) return v;
            var clone = t.IsValueType ? v : NewSerializable(t);
            CopyFields(v, clone, map);
            return clone;
        }

        // ---------- completion of unset fields ----------

        /// <summary>Fields a prefab sets to null: completion leaves them empty, as the saved prefab has them.</summary>
        internal static readonly HashSet<(object, string)> keptNull = new HashSet<(object, string)>();

        /// <summary>
        /// Fills each serialized field still null the way a saved scene or prefab has it: a [Serializable]
        /// class a new instance, an array or List an empty one, a string "", an art asset a blank
        /// placeholder, a component or GameObject the object the scene would hold.
        /// </summary>
        public static void CompleteFields(object target, GameObject owner, IList<GameObject> scope, int depth)
        {
            // Completion stops below four nested levels, leaving deeper fields null. Unity's
            // serializer fills nested classes down to its depth limit of ten.
            if (depth > 4) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                var v = f.GetValue(target);
                var ft = f.FieldType;
                if (v is Object uo ? uo != null : v != null)
                {
                    if (!(v is Object) && !ft.IsValueType && !(v is string) && !(v is IList) && IsSerializable(ft) && ft.GetCustomAttribute<SerializableAttribute>() != null)
                        CompleteFields(v, owner, scope, depth + 1);
                    continue;
                }
                if (keptNull.Contains((target, f.Name))) continue;
                // Unity leaves an unassigned reference field null. Here a null GameObject,
                // component, ScriptableObject or other asset field is filled below with an object
                // found or made, unless a prefab marked it in keptNull.
                object value = null;
                if (ft == typeof(string)) value = "";
                else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                else if (ft == typeof(GameObject)) value = owner == null ? null : FindOrMakeChild(owner, f.Name, null, scope, depth);
                else if (typeof(Component).IsAssignableFrom(ft)) value = owner == null ? null : FindComponent(owner, f.Name, ft, scope, depth);
                else if (typeof(ScriptableObject).IsAssignableFrom(ft)) value = ft.IsAbstract ? null : Resources.Load(ft.Name, ft) ?? ScriptableObject.CreateInstance(ft);
                else if (typeof(Object).IsAssignableFrom(ft)) value = ft.IsAbstract ? null : Resources.Placeholder(f.Name, ft);
                else if (!ft.IsValueType && !ft.IsAbstract && ft.GetCustomAttribute<SerializableAttribute>() != null)
                {
                    value = NewSerializable(ft);
                    if (value != null) CompleteFields(value, owner, scope, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        static bool NameIs(GameObject g, string field)
        {
            return string.Equals(g.name.Replace(" ", ""), field, StringComparison.OrdinalIgnoreCase);
        }

        static GameObject FindOrMakeChild(GameObject owner, string field, Type component, IList<GameObject> scope, int depth)
        {
            var found = owner.transform.SelfAndDescendants(true).Skip(1).FirstOrDefault(t => NameIs(t.go, field) && (component == null || t.go.GetComponent(component) != null));
            if (found != null) return found.go;
            if (component != null && component.IsAbstract) return null;
            var child = new GameObject(field);
            child.isAsset = owner.isAsset;
            child.transform.SetParent(owner.transform, false);
            if (component != null && !typeof(Transform).IsAssignableFrom(component) || component == typeof(RectTransform)) child.AddComponent(component);
            foreach (var c in child.components) if (!(c is Transform)) CompleteFields(c, child, scope, depth + 1);
            return child;
        }

        static Component FindComponent(GameObject owner, string field, Type type, IList<GameObject> scope, int depth)
        {
            var named = owner.transform.SelfAndDescendants(true).Skip(1).FirstOrDefault(t => NameIs(t.go, field) && t.go.GetComponent(type) != null);
            if (named != null) return named.go.GetComponent(type);
            if (!typeof(Transform).IsAssignableFrom(type))
            {
                var c = owner.GetComponent(type) ?? owner.transform.GetComponentsInChildren<Component>(true).FirstOrDefault(type.IsInstanceOfType);
                if (c != null) return c;
                if (IsOwn(type))
                {
                    var pool = scope ?? (IList<GameObject>)Live().ToList();
                    foreach (var g in pool)
                        foreach (var t in g.transform.SelfAndDescendants(true))
                        {
                            var x = t.go.GetComponent(type);
                            if (x != null) return x;
                        }
                }
            }
            return FindOrMakeChild(owner, field, type, scope, depth)?.GetComponent(type);
        }

        /// <summary>Completes the fields of every component under these roots, then of the objects that completion made.</summary>
        public static void CompleteHierarchy(IList<GameObject> roots, IList<GameObject> scope)
        {
            foreach (var root in roots.ToList())
                foreach (var t in root.transform.SelfAndDescendants(true).ToList())
                    foreach (var c in t.go.components.ToList())
                        if (!(c is Transform)) CompleteFields(c, t.go, scope, 0);
        }
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>Keeps a renamed field's saved value; nothing to do here.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
