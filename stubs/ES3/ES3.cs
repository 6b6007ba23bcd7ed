// Stand-in for Easy Save 3 (ES3): keys saved for real as JSON values in one file under Application.persistentDataPath.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    private const string DefaultFile = "SaveFile.es3";

    private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
    {
        TypeNameHandling = TypeNameHandling.None,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
    });

    private static string FilePath => Path.Combine(Application.persistentDataPath, DefaultFile);

    private static JObject ReadFile()
    {
        string path = FilePath;
        if (!File.Exists(path)) return new JObject();
        // Dates stay strings in the tree, so a saved string is read back unchanged.
        using var reader = new JsonTextReader(new StringReader(File.ReadAllText(path))) { DateParseHandling = DateParseHandling.None };
        return JObject.Load(reader);
    }

    /// <summary>Stores the value under the key, rewriting the save file.</summary>
    public static void Save<T>(string key, T value)
    {
        JObject data = ReadFile();
        data[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value, Serializer);
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, data.ToString(Formatting.Indented));
    }

    /// <summary>Reads the key from the save file, or returns defaultValue when it is not there.</summary>
    public static T Load<T>(string key, T defaultValue)
    {
        JToken token = ReadFile()[key];
        return token == null ? defaultValue : token.ToObject<T>(Serializer);
    }
}
