// Stand-in for Unity's prefab assets: a prefab file is plain JSON (name, components with field values, children).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Prefab file: {"name": "X", "active": true, "tag": "...", "layer": 0, "position": [x,y,z], "scale": [x,y,z],
    /// "components": ["TypeName", {"type": "TypeName", "enabled": true, "fields": {"field": value}}], "children": [ ... ]}.
    /// A field that holds an object takes a path inside the prefab ("" is the root, "A/B" a child), or "res:Path" for a resource;
    /// null keeps it empty.
    /// </summary>
    public static class Prefabs
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = Search(name);
            if (t == null)
            {
                // The game's assembly may not be loaded yet when a data file is read before any of its types is used.
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies().ToList())
                    foreach (var r in a.GetReferencedAssemblies())
                        try { System.Reflection.Assembly.Load(r); } catch { }
                t = Search(name);
            }
            if (t == null) throw new TypeLoadException("No type named " + name);
            return types[name] = t;
        }

        static Type Search(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .Where(x => x.FullName == name || x.Name == name).OrderBy(x => x.FullName == name ? 0 : typeof(Object).IsAssignableFrom(x) ? 1 : 2).FirstOrDefault();
        }

        internal static GameObject Load(string file, string name)
        {
            var json = JObject.Parse(File.ReadAllText(file));
            var fills = new List<(Component, JObject)>();
            return Engine.Building(() =>
            {
                var root = Build(json, null, fills);
                root.name = name;
                foreach (var (c, fields) in fills) Assign(c, fields, root);
                Engine.CompleteHierarchy(new[] { root }, new[] { root });
                return root;
            });
        }

        internal static GameObject Blank(string name, Type type)
        {
            return Engine.Building(() =>
            {
                var go = new GameObject(name) { isAsset = true };
                go.AddComponent(type);
                Engine.CompleteHierarchy(new[] { go }, new[] { go });
                return go;
            });
        }

        static Vector3 Vec(JToken t, Vector3 fallback)
        {
            if (t == null) return fallback;
            var a = t.Select(x => (float)x).ToArray();
            return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0);
        }

        static GameObject Build(JObject json, Transform parent, List<(Component, JObject)> fills)
        {
            var go = new GameObject((string)json["name"] ?? "GameObject") { isAsset = true };
            go.activeSelf_ = (bool?)json["active"] ?? true;
            go.tag = (string)json["tag"] ?? "Untagged";
            go.layer = (int?)json["layer"] ?? 0;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var ct in (JArray)json["components"] ?? new JArray())
            {
                // Unity loads a prefab whose script class no longer exists with a missing-script
                // placeholder and a warning, but here FindType throws TypeLoadException and the
                // whole load fails.
                var type = FindType(ct.Type == JTokenType.String ? (string)ct : (string)ct["type"]);
                Component c = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                if (ct is JObject o)
                {
                    if (o["enabled"] != null && c is Behaviour b) b.enabled = (bool)o["enabled"];
                    if (o["fields"] is JObject f) fills.Add((c, f));
                }
            }
            go.transform.localPosition = Vec(json["position"], Vector3.zero);
            go.transform.localScale = Vec(json["scale"], Vector3.one);
            if (json["rotation"] != null) go.transform.localEulerAngles = Vec(json["rotation"], Vector3.zero);
            foreach (JObject child in (JArray)json["children"] ?? new JArray()) Build(child, go.transform, fills);
            return go;
        }

        /// <summary>Sets the fields a prefab or host names on an object, resolving object references inside root.</summary>
        public static void Assign(object target, JObject fields, GameObject root)
        {
            foreach (var p in fields.Properties())
            {
                // A name that Engine.SerializedFields leaves out still falls back to any instance
                // field of that name, private ones included, while Unity restores only the fields
                // it serializes.
                var f = Engine.SerializedFields(target.GetType()).FirstOrDefault(x => x.Name == p.Name)
                    ?? target.GetType().GetField(p.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                // Unity silently drops serialized data for a field that no longer exists, while
                // this stub throws MissingFieldException and stops the load.
                if (f == null) throw new MissingFieldException(target.GetType().Name, p.Name);
                if (p.Value.Type == JTokenType.Null) Engine.keptNull.Add((target, f.Name));
                f.SetValue(target, Value(p.Value, f.FieldType, root, f.GetValue(target)));
            }
        }

        static object Value(JToken token, Type type, GameObject root, object existing)
        {
            if (token.Type == JTokenType.Null) return null;
            if (typeof(Object).IsAssignableFrom(type)) return Reference((string)token, type, root);
            if (type.IsArray)
            {
                var e = type.GetElementType();
                var items = token.Select(x => Value(x, e, root, null)).ToArray();
                var arr = Array.CreateInstance(e, items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in token) list.Add(Value(x, type.GetGenericArguments()[0], root, null));
                return list;
            }
            if (token is JObject o && !type.IsPrimitive && type != typeof(string) && type.GetCustomAttributes(typeof(SerializableAttribute), false).Length > 0)
            {
                var obj = existing ?? Engine.NewSerializable(type);
                Assign(obj, o, root);
                return obj;
            }
            return token.ToObject(type, JsonSerializer.Create(JsonUtility.Settings));
        }

        static Object Reference(string path, Type type, GameObject root)
        {
            if (path.StartsWith("res:")) return Resources.Load(path.Substring(4), type);
            var t = path == "" ? root.transform : root.transform.Find(path);
            if (t == null) throw new ArgumentException($"No object at {path} in {root.name}");
            return type == typeof(GameObject) ? t.gameObject : (Object)t.gameObject.GetComponent(type);
        }
    }
}
