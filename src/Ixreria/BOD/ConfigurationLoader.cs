/*
 * Loads configuration data from Unity Resources, either as JSON text assets deserialized with
 * Newtonsoft or as a list asset holding typed items. For text, a name table is read once. It maps
 * each model type name to the folder and asset name that hold its JSON.
 */
using System.Collections.Generic;
using Ixreria.BOD.Data.Configuration;
using UnityEngine;
using Newtonsoft.Json;

namespace Ixreria.BOD {
    public class ConfigMetaLoader {
        private const string                  CONFIG_PATH = "Configurations/FileNames/FileNames";

        public Dictionary<string, string>   __references = new Dictionary<string, string>();

        /// <summary>
        /// Reads the name table; a duplicate ID in it makes Add throw.
        /// </summary>
        public ConfigMetaLoader() {
            var jsonText = Resources.Load<TextAsset>(CONFIG_PATH).text;
            var list = JsonConvert.DeserializeObject<List<ConfigMeta>>(jsonText);

            __references = new Dictionary<string, string>();

            for(var i = 0; i < list.Count; i++) {
                __references.Add(list[i].G2U_ID, list[i].sheetName);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an ID missing from the table.
        /// </summary>
        public string GetFileName(string id) {
            return __references[id];
        }
    }

    public class ConfigMeta {
        public string G2U_ID;
        public string sheetName;
    }

    public class ConfigurationLoader {
        private static ConfigMetaLoader       metaLoader;

        public static List<T> LoadText<T>() where T : IDataModel {
            var text = GetText<T>();
            return JsonConvert.DeserializeObject<List<T>>(text);
        }

        public static T[] LoadFromScriptableObjects<T, U>() where T : IDataModel where U : UnityEngine.Object {
            var fileName = typeof(T).Name;
            // The path uses the type name twice, so a T named TutorialConfig loads
            // ScriptableObjects/TutorialConfig/TutorialConfig. If the asset is not an
            // IDataModelList, the cast yields null and reading Items throws. If Items is not a
            // T[], the result is null.
            return (Resources.Load<U>($"ScriptableObjects/{fileName}/{fileName}") as IDataModelList).Items as T[];
        }

        private static string GetText<T>() where T : IDataModel {
            // The name table is built lazily on the first text load and then shared by all later
            // calls.
            if (metaLoader == null) {
                metaLoader = new ConfigMetaLoader();
            }

            var type = typeof(T);
            var fileName = metaLoader.GetFileName(type.Name);

            return Resources.Load<TextAsset>($"Configurations/{fileName}/{fileName}").text;
        }
    }
}
