// Stand-in for UnityEngine.LayerMask: a bit mask of layers, with a fixed table of layer names.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    // In data files a mask is a number (256) or {"m_Mask": 256}.
    [Serializable, JsonConverter(typeof(LayerMask.Json))]
    public struct LayerMask
    {
        [SerializeField] int m_Mask;

        // Unity's built-in layers; src/ names no layer of its own.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

        public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(names, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] ?? "" : "";

        sealed class Json : JsonConverter
        {
            public override bool CanConvert(Type t) => t == typeof(LayerMask);
            public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => w.WriteValue(((LayerMask)v).m_Mask);
            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                var token = JToken.Load(r);
                return (LayerMask)(int)(token is JObject o ? o["m_Mask"] : token);
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }
}
