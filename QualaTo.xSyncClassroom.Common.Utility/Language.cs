/*
 * Loads and saves localized string tables as XML through SettingsBase, choosing between a Japanese
 * and an English default file. The static flags UseEnglish and UseJapanese and the two
 * default-model factories must be set before use, because file choice, directory initialization
 * and Update all reach the factories through GetDefualt(string).
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public class Language : SettingsBase<LanguageModel>
    {
        public static bool UseEnglish { get; set; }
        public static bool UseJapanese { get; set; }
        public static Func<LanguageModel> FuncGetDefualtJP { get; set; }
        public static Func<LanguageModel> FuncGetDefualtEN { get; set; }

        public static string DEFAULT_FILENAME
        {
            get
            {
                // With both languages enabled the UI culture decides: "ja-JP" gives the Japanese
                // file, "fr-FR" gives English. With neither flag set, Japanese is the fallback.
                if (UseEnglish && UseJapanese)
                {
                    if (string.Compare(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, "ja", true) == 0)
                    {
                        return LanguageHelper.DEFAULT_JP_FILENAME;
                    }

                    return LanguageHelper.DEFAULT_EN_FILENAME;
                }
                else if (UseJapanese)
                {
                    return LanguageHelper.DEFAULT_JP_FILENAME;
                }
                else if (UseEnglish)
                {
                    return LanguageHelper.DEFAULT_EN_FILENAME;
                }

                return LanguageHelper.DEFAULT_JP_FILENAME;
            }
        }

        protected override string GetDefautFilename()
        {
            return DEFAULT_FILENAME;
        }

        public override LanguageModel GetDefualt()
        {
            return GetDefualt(DEFAULT_FILENAME);
        }

        public override bool InitializeDirectory(string dirPath, bool initDefault, bool isEveryone)
        {
            // The base call writes DEFAULT_FILENAME; the two checks below add the other enabled
            // language file when it is missing. The base result is returned whatever these extra
            // saves do, and a Save failure here is not caught.
            bool isInitial =  base.InitializeDirectory(dirPath, initDefault, isEveryone);
            if (!File.Exists(Path.Combine(dirPath, LanguageHelper.DEFAULT_JP_FILENAME)) && UseJapanese)
            {
                LanguageModel model = GetDefualt(LanguageHelper.DEFAULT_JP_FILENAME);
                Save(Path.Combine(dirPath, LanguageHelper.DEFAULT_JP_FILENAME), model);
            }

            if (!File.Exists(Path.Combine(dirPath, LanguageHelper.DEFAULT_EN_FILENAME)) && UseEnglish)
            {
                LanguageModel model = GetDefualt(LanguageHelper.DEFAULT_EN_FILENAME);
                Save(Path.Combine(dirPath, LanguageHelper.DEFAULT_EN_FILENAME), model);
            }

            return isInitial;
        }

        protected override void LoadedProc(LanguageModel obj, string filePath)
        {
            // Stores only the file name, e.g. "ja-jp.xml", which GetDefualt and Update compare
            // against the default names.
            obj.TempFileName = Path.GetFileName(filePath);
        }

        public LanguageModel GetDefualt(string fileName)
        {
            // The comparison ignores case, so "JA-JP.xml" matches; any other name yields null
            // without calling a factory.
            if (string.Compare(fileName, LanguageHelper.DEFAULT_JP_FILENAME, true) == 0)
            {
                return FuncGetDefualtJP();
            }
            else if (string.Compare(fileName, LanguageHelper.DEFAULT_EN_FILENAME, true) == 0)
            {
                return FuncGetDefualtEN();
            }

            return null;
        }

        private void GetJPDefualt()
        {
        }

        public LanguageModel Update(string filePath, LanguageModel model)
        {
            // Only files named like a default have a reference model; any other file is returned
            // unchanged.
            LanguageModel defModel = GetDefualt(Path.GetFileName(filePath));

            if (defModel != null)
            {
                // Versions are compared as strings for equality only: a loaded "2" against a
                // default "3", or "3" against "2", both cause the file to be overwritten with the
                // default model.
                if (model.FileVersion == defModel.FileVersion)
                {
                    return model;
                }

                Save(filePath, defModel);
                return defModel;
            }
            else
            {
                return model;
            }
        }
    }
}
