// Stand-in for I2 Localization (I2.Loc): terms are looked up in Resources/I2Languages (JSON object of
// term -> { language -> text }); a missing term or language gives the term itself.
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string DefaultLanguage = "English";
        static string currentLanguage = DefaultLanguage;
        static Dictionary<string, Dictionary<string, string>> terms;
        static HashSet<string> languages;

        static LocalizationManager()
        {
            Engine.OnReset += () => { currentLanguage = DefaultLanguage; terms = null; languages = null; };
        }

        /// <summary>Setting a language the terms file has relocalizes every enabled Localize.</summary>
        public static string CurrentLanguage
        {
            get => currentLanguage;
            set
            {
                if (value == currentLanguage || !HasLanguage(value)) return;
                currentLanguage = value;
                foreach (Localize localize in Object.FindObjectsOfType<Localize>())
                    localize.OnLocalize();
            }
        }

        /// <summary>Whether the terms file has text in this language ("English" when there is no file).</summary>
        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            Load();
            return Language != null && languages.Contains(Language);
        }

        public static string GetTranslation(string Term)
        {
            Load();
            if (Term != null && terms.TryGetValue(Term, out var texts) && texts.TryGetValue(currentLanguage, out string text))
                return text;
            return Term;
        }

        static void Load()
        {
            if (terms != null) return;
            TextAsset file = Resources.Load<TextAsset>("I2Languages");
            terms = file != null
                ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(file.text) ?? new Dictionary<string, Dictionary<string, string>>()
                : new Dictionary<string, Dictionary<string, string>>();
            languages = new HashSet<string>();
            foreach (var texts in terms.Values) languages.UnionWith(texts.Keys);
            if (languages.Count == 0) languages.Add(DefaultLanguage);
        }
    }

    /// <summary>Puts its term's translation into the TextMeshPro or Text component beside it.</summary>
    public class Localize : MonoBehaviour
    {
        public string mTerm = "";

        public string Term { get => mTerm; set => SetTerm(value); }

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize();
        }

        void OnEnable() => OnLocalize();

        public void OnLocalize(bool Force = false)
        {
            if (string.IsNullOrEmpty(mTerm)) return;
            string translation = LocalizationManager.GetTranslation(mTerm);
            TMP_Text tmp = GetComponent<TMP_Text>();
            if (tmp != null) { tmp.text = translation; return; }
            Text text = GetComponent<Text>();
            if (text != null) text.text = translation;
        }
    }
}
