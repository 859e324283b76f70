// Replacement for I2 Localization: translations read from Languages.csv beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static List<string> languages;
        private static Dictionary<string, string[]> terms;
        private static string current;

        /// <summary>
        /// The first language of the file until set; a language not in the file is ignored.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return current;
            }
            set
            {
                if (!HasLanguage(value))
                    return;
                current = value;
                foreach (Localize localize in UnityEngine.Object.FindObjectsOfType<Localize>())
                    localize.OnLocalize();
            }
        }

        public static bool HasLanguage(string language)
        {
            Load();
            return languages.Contains(language);
        }

        public static string GetTranslation(string term)
        {
            Load();
            return terms.TryGetValue(term, out string[] row) ? row[languages.IndexOf(current) + 1] : null;
        }

        private static void Load()
        {
            if (terms != null)
                return;
            string[][] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Languages.csv"))
                .Where(line => line != "").Select(line => line.Split(',')).ToArray();
            languages = rows[0].Skip(1).ToList();
            terms = rows.Skip(1).ToDictionary(row => row[0]);
            current = languages[0];
        }
    }

    public static class ScriptLocalization
    {
        public static string Get(string term)
        {
            return LocalizationManager.GetTranslation(term);
        }
    }

    /// <summary>
    /// Shows its term's translation, after the callback has had its say on MainTranslation.
    /// </summary>
    public class Localize : MonoBehaviour
    {
        public static string MainTranslation;
        public string Term;
        public Action LocalizeCallBack;

        private void OnEnable()
        {
            OnLocalize();
        }

        public void OnLocalize()
        {
            MainTranslation = LocalizationManager.GetTranslation(Term);
            LocalizeCallBack?.Invoke();
            // Only a TextMeshProUGUI on the same object is updated in this stub, whereas the
            // library's Localize component can also drive other text and image targets.
            GetComponent<TextMeshProUGUI>().SetText(MainTranslation);
        }
    }
}
