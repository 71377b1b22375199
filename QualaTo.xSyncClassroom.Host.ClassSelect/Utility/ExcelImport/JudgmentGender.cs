/*
 * Maps a free-text gender entry to Define.MALE, Define.FEMALE or Define.UNSPECIFIED by comparing
 * it, culture-aware, with fixed lists of accepted spellings.
 */
using System.Collections.Generic;
using System.Globalization;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.Utility.ExcelImport
{
    public class JudgmentGender
    {
        #region privateField
        /// <summary>
        /// Each list needs only one spelling per word, since the comparison ignores case, kana type
        /// and character width.
        /// </summary>
        private static List<string> MaleList = new List<string>() { "男", "男性", "おとこ", "M", "MALE" };
        private static List<string> FemaleList = new List<string>() { "女", "女性", "おんな", "f", "Ｆｅｍａｌｅ" };
        #endregion

        #region publicMethod
        public static int JudgmentGenderProc(string gender)
        {
            CultureInfo ci = new CultureInfo("ja-JP");
            // Under ja-JP with these options, hiragana matches katakana and full-width matches
            // half-width, so "ｍａｌｅ" matches "MALE" and "オンナ" matches "おんな".
            CompareOptions options = CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth;
            // Male spellings are checked first, so a value matching both lists counts as male.
            foreach (var maleItem in MaleList)
            {
                if (string.Compare(gender, maleItem, ci, options) == 0)
                {
                    return Define.MALE;
                }
            }

            foreach (var femaleList in FemaleList)
            {
                if (string.Compare(gender, femaleList, ci, options) == 0)
                {
                    return Define.FEMALE;
                }
            }

            // Null, empty and unrecognised input ends here, and so do values with surrounding
            // spaces, because nothing is trimmed.
            return Define.UNSPECIFIED;
        }
        #endregion
    }
}
