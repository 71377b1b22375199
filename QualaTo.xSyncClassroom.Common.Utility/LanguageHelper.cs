/*
 * Holds the current language name set through ChangeLanguage and tests it against a culture name,
 * accepting either a bare culture name or a language file name.
 */
using System;
using System.IO;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class LanguageHelper
    {
        public static readonly string DEFAULT_JP_FILENAME = "ja-jp.xml";
        public static readonly string DEFAULT_EN_FILENAME = "en-us.xml";
        public static readonly string EXT_LANG = ".xml";

        public static string CurrentLangage { get; private set; }


        public static bool IsJapanese
        {
            get
            {
                return IsLocale("ja-jp");             
            }
        }

        public static void ChangeLanguage(string lang)
        {
            CurrentLangage = lang;
        }

        /// <summary>
        /// 指定したカルチャー名の言語に設定されているかを判定する
        /// </summary>
        /// <param name="locale">カルチャー名</param>
        /// <returns>結果</returns>
        private static bool IsLocale(string locale)
        {
            try
            {
                string currentCulture = CurrentLangage;
                // Until ChangeLanguage is first called the value is null, so IsJapanese is false.
                if (string.IsNullOrEmpty(currentCulture)) return false;

                // EndsWith here is case-sensitive: "ja-jp.xml" becomes "ja-jp" and matches, while
                // "ja-jp.XML" keeps its extension and does not match.
                if (currentCulture.EndsWith(LanguageHelper.EXT_LANG))
                    currentCulture = Path.GetFileNameWithoutExtension(currentCulture);

                // Only the text before the first space is compared, so "ja-jp Japanese" matches
                // "ja-jp".
                string[] currentCultures = currentCulture?.Split(' ');

                if (currentCultures == null || currentCultures.Length == 0) return false;

                if (string.Compare(currentCultures[0], locale, true) == 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
            }

            return false;
        }
    }
}
