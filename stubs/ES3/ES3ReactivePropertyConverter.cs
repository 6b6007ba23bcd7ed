// Stand-in for Easy Save 3 (ES3): writes a UniRx ReactiveProperty (or a type derived from one) as its Value.
using System;
using Newtonsoft.Json;

internal class ES3ReactivePropertyConverter : JsonConverter
{
    private static Type ValueType(Type type)
    {
        for (Type t = type; t != null; t = t.BaseType)
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(UniRx.ReactiveProperty<>))
                return t.GetGenericArguments()[0];
        return null;
    }

    public override bool CanConvert(Type objectType) => ValueType(objectType) != null;

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        => serializer.Serialize(writer, value.GetType().GetProperty("Value").GetValue(value));

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        object property = existingValue ?? Activator.CreateInstance(objectType);
        objectType.GetProperty("Value").SetValue(property, serializer.Deserialize(reader, ValueType(objectType)));
        return property;
    }
}
