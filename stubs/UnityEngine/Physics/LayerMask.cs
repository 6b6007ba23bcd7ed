// Stand-in for UnityEngine.LayerMask: a bit mask of layers.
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

        /// <summary>
        /// Unlike Unity's LayerMask, this stub has no static GetMask, NameToLayer or LayerToName.
        /// </summary>
        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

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
    }
}
