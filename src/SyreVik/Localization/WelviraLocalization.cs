using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Localization
{
    /// <summary>
    /// The game's strings in each language, from the table Resources/Tables/Localization
    /// (tab-separated: a header row "Key", then one column a language; one row a key). The first
    /// language is used at start; ChangeToNextLanguage goes to the next, wrapping.
    /// </summary>
    public class WelviraLocalization
    {
        // The strings, once loaded.
        private static WelviraLocalization mInstance;

        // The texts of each key, one a language.
        private Dictionary<string, string[]> mTexts = new Dictionary<string, string[]>();
        // The number of language columns in the table.
        private int mLanguageCount = 1;
        // Index of the current language among the table's languages.
        private int mLanguage;

        /// <summary>
        /// The strings, loaded on first use.
        /// </summary>
        public static WelviraLocalization instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new WelviraLocalization();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Loads the table.
        /// </summary>
        private WelviraLocalization()
        {
            TextAsset table = Resources.Load("Tables/Localization") as TextAsset;
            if (table == null)
            {
                Debug.LogWarning("Tables/Localization not found");
                return;
            }
            bool isHeader = true;
            foreach (string line in table.text.TrimStart('\uFEFF').Split('\n'))
            {
                string[] cells = line.TrimEnd('\r').Split('\t');
                if (cells[0].Length == 0)
                {
                    continue;
                }
                if (isHeader)
                {
                    mLanguageCount = Mathf.Max(1, cells.Length - 1);
                    isHeader = false;
                    continue;
                }
                string[] texts = new string[cells.Length - 1];
                System.Array.Copy(cells, 1, texts, 0, texts.Length);
                mTexts[cells[0]] = texts;
            }
        }

        /// <summary>
        /// The text of inKey in the current language; inKey itself when it has none.
        /// </summary>
        public static string Localize(string inKey)
        {
            return instance.Get(inKey);
        }

        /// <summary>
        /// The text of inKey in the current language; inKey itself when it has none.
        /// </summary>
        public string Get(string inKey)
        {
            string[] texts;
            if (mTexts.TryGetValue(inKey, out texts) && mLanguage < texts.Length && texts[mLanguage].Length > 0)
            {
                return texts[mLanguage];
            }
            return inKey;
        }

        /// <summary>
        /// Switches to the next language of the table (after the last, the first) and tells every
        /// active WelviraLocalizeObject.
        /// </summary>
        public void ChangeToNextLanguage()
        {
            mLanguage = (mLanguage + 1) % mLanguageCount;
            WelviraLocalizeObject.SendLanguageChanged();
        }
    }
}
