using System;
using System.IO;
using System.Windows;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.Log;
using QualaTo.xSyncClassroom.Host.ClassSelect;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;

namespace QualaTo.xSyncClassroom.ClassInfoCreateTool
{
    /// <summary>
    /// The Class Info Create Tool: the class select part's editor on its own, until it closes.
    /// </summary>
    public static class Program
    {
        private const string SettingRelativeFolderPath = @"QualaTo\xSync Classroom\Host";
        private const string LogPrefix = "ClassInfoCreateTool";

        [STAThread]
        public static void Main()
        {
            Application application = new Application();
            LoadStrings(application);

            Logger logger = Logger.CreateNewLogger();
            string logFolder = Path.Combine(CommonDefine.GetApplicationDataDirectory(), "Log");
            Directory.CreateDirectory(logFolder);
            logger.Create(logFolder, LogPrefix);
            Host.ClassSelect.Utility.Log.Logger.SetLogger(logger);

            ClassSelectManager.Manager.StartEdit(new LessonData(), true);

            logger.Dispose();
        }

        /// <summary>
        /// Reads the Japanese language file of the language folder (written there from the shipped
        /// file, and replaced when the shipped one has another version) into the application's
        /// resources.
        /// </summary>
        private static void LoadStrings(Application application)
        {
            CommonDefine.SettingRelativeFolderPath = SettingRelativeFolderPath;
            string shippedFile = Path.Combine(AppContext.BaseDirectory, "Languages", LanguageHelper.DEFAULT_JP_FILENAME);
            Language.UseJapanese = true;
            Language.FuncGetDefualtJP = () => new Language().Load(shippedFile);

            Language language = new Language();
            string folder = CommonDefine.LanguageFolderPath;
            string file = language.InitializeDirectory(folder, false, true)
                ? Path.Combine(folder, Language.DEFAULT_FILENAME)
                : shippedFile;
            LanguageModel model = language.Update(file, language.Load(file));

            foreach (LanguageModelSet resourceSet in model.Resources)
            {
                foreach (LanguageModelItem resource in resourceSet.Resource)
                {
                    application.Resources[resource.Key] = resource.Value;
                }
            }
            LanguageHelper.ChangeLanguage(model.TempFileName);
        }
    }
}
