// Stand-in for Unity's Resources, TextAsset and JsonUtility: data files under Resources/ beside the assembly, prefab files as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>The Resources folder; by default beside the assembly.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        static Resources() { Engine.OnReset += cache.Clear; }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            if (cache.TryGetValue((path, type), out var hit) && hit != null) return hit;
            var obj = LoadUncached(path, type);
            cache[(path, type)] = obj;
            return obj;
        }

        static string FilePath(string path, string ext)
        {
            var f = Path.Combine(Root, path + ext);
            return File.Exists(f) ? f : null;
        }

        static Object LoadUncached(string path, Type type)
        {
            var prefab = FilePath(path, ".prefab.json");
            bool wantsObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (prefab != null && (wantsObject || type == typeof(Object)))
            {
                var go = Prefabs.Load(prefab, Path.GetFileName(path));
                return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
            }
            // A missing component type gives a new blank object carrying that component here.
            // Unity's Resources.Load returns null when no asset is found at the path.
            if (wantsObject)
            {
                if (type == typeof(GameObject) || type.IsAbstract) return null;
                var blank = Prefabs.Blank(Path.GetFileName(path), type);
                return blank.GetComponent(type);
            }
            var json = FilePath(path, ".json");
            var txt = json ?? FilePath(path, ".txt");
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object) && json != null && JObject.Parse(File.ReadAllText(json))["$type"] != null)
            {
                if (json == null) return null;
                var text = File.ReadAllText(json);
                var t = type;
                if (t == typeof(Object)) t = Prefabs.FindType((string)JObject.Parse(text)["$type"]);
                var so = ScriptableObject.CreateInstance(t);
                JsonUtility.FromJsonOverwrite(text, so);
                so.name = Path.GetFileName(path);
                return so;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
                return txt == null ? null : new TextAsset(File.ReadAllText(txt)) { name = Path.GetFileName(path) };
            // Any other asset type with no file, such as a Sprite, comes back as a blank object
            // named after the path in this stub. Unity returns null for a missing asset.
            return Placeholder(path, type);
        }

        /// <summary>Missing art: a blank object of that type named after the path.</summary>
        internal static Object Placeholder(string path, Type type)
        {
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = Path.GetFileName(path);
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            var names = Directory.GetFiles(dir).Select(Path.GetFileName)
                .Select(f => f.EndsWith(".prefab.json") ? f.Substring(0, f.Length - 12) : Path.GetFileNameWithoutExtension(f))
                .Distinct().OrderBy(n => n, StringComparer.Ordinal);
            return names.Select(n => Load(path.TrimEnd('/') + "/" + n, type)).Where(o => o != null).ToArray();
        }
    }

    public static class JsonUtility
    {
        /// <summary>Writes and reads what Unity's serializer sees: public and [SerializeField] fields, no properties.</summary>
        class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                if (objectType.IsPrimitive || objectType == typeof(string)) return base.GetSerializableMembers(objectType);
                return Engine.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    c.DefaultCreator = () => Activator.CreateInstance(objectType, true);
                return c;
            }
        }

        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Converters = { new AssetReferenceConverter() },
        };
        // Enums are written as numbers, as Unity writes them; data files may give them by name or number.

        /// <summary>An asset reference in a data file (a ScriptableObject's field naming a prefab) is its Resources path, "res:Path".</summary>
        class AssetReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
            public override bool CanWrite { get { return false; } }
            /// <summary>
            /// A string in the data is taken as a Resources path and loaded. Unity's JsonUtility
            /// does not read asset references from a path string.
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var path = reader.Value as string;
                if (string.IsNullOrEmpty(path)) return null;
                return Resources.Load(path.StartsWith("res:") ? path.Substring(4) : path, objectType);
            }
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// ToJson here never calls OnBeforeSerialize. Unity's JsonUtility calls it on an
        /// ISerializationCallbackReceiver before writing.
        /// </summary>
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, Formatting.None, Settings); }

        public static T FromJson<T>(string json) { var obj = JsonConvert.DeserializeObject<T>(json, Settings); Deserialized(obj); return obj; }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) { JsonConvert.PopulateObject(json, objectToOverwrite, Settings); Deserialized(objectToOverwrite); }

        static object Deserialized(object obj)
        {
            (obj as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return obj;
        }
    }
}
