/*
 * Builds the folder and file paths the program uses, rooted in one of three locations: the
 * all-users program data folder, the current user's roaming application data folder, or the user's
 * documents folder. The settable relative names (SettingRelativeFolderPath,
 * DocumentRelativeFolderPath and the Default*DirName values) are shared state that the path
 * properties read on each access, so they must be assigned at startup before any path is
 * requested. Paths are recomputed on every get, so a later change to a relative name shows up in
 * the next read.
 */
using System;
using System.IO;
using System.Reflection;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class CommonDefine
    {
        /// <summary>
        /// Appended to both the program data root and the application data root; if it is an
        /// absolute path, Path.Combine discards the root and returns it alone.
        /// </summary>
        public static string SettingRelativeFolderPath { get; set; }
        public static string DocumentRelativeFolderPath { get; set; }
        public static string DefaultCollectDirName { get; set; }
        public static string DefaultDeliveryDirName { get; set; }
        public static string DefaultSubmissionDirName { get; set; }
        public static string DefaultReceiveDirName { get; set; }

        /// <summary>
        /// Names ending in a backslash make the combined path end in a separator, e.g.
        /// "&lt;root&gt;\Languages\"; DataCacheDirName has none, so CacheDataFolderPath ends in
        /// "Data Cache".
        /// </summary>
        public const string LanguageDirName = @"Languages\";
        public const string DataCacheDirName = @"Data Cache";
        public const string PatrolDirName = @"Patrol\";
        public const string TabletLearningDirName = @"TabletLearnig\";
        public const string EnqueteRegistDirName = @"TabletLearnig\Enquete\Regist\";
        public const string EnqueteSaveDirName = @"TabletLearnig\Enquete\Save\";

        public const string ProfileSettingName = @"ProfileSetting.xml";

        /// <summary>
        /// Relative path that includes a subfolder, resolved against the per-user root or the
        /// all-users root by the two Fixed* properties below.
        /// </summary>
        public const string FixedProfileSettingName = @"Settings\ProfileSetting.xml";

        public const string SendProfileSettingName = @"Data Cache\SendProfile\ProfileSetting.xml";

        public const string MessageWindowTitle = "xSyncClassroom MessageWindow";

        public static string LanguageFolderPath
        {
            get
            {
                return Path.Combine(GetProgramDataDirectory(), LanguageDirName);
            }
        }

        public static string CacheDataFolderPath
        {
            get
            {
                return Path.Combine(GetApplicationDataDirectory(), DataCacheDirName);
            }
        }

        public static string PatrolFolderPath
        {
            get
            {
                // Nested under the per-user cache folder, giving
                // "<AppData>\<SettingRelativeFolderPath>\Data Cache\Patrol\".
                return Path.Combine(CacheDataFolderPath, PatrolDirName);
            }
        }

        public static string EnqueteFolderPath
        {
            get
            {
                return Path.Combine(GetApplicationDataDirectory(), EnqueteRegistDirName);
            }
        }

        public static string EnqueteSaveFolderPath
        {
            get
            {
                return Path.Combine(GetApplicationDataDirectory(), EnqueteSaveDirName);
            }
        }

        public static string CollectFolderPath
        {
            get
            {
                // Path.Combine throws ArgumentNullException while DefaultCollectDirName or
                // DocumentRelativeFolderPath is still null.
                return Path.Combine(GetDocumentDirectory(), DefaultCollectDirName);
            }
        }

        public static string FixedTabletProfileSettingPath
        {
            get
            {
                return Path.Combine(GetApplicationDataDirectory(), FixedProfileSettingName);
            }
        }

        public static string FixedTabletProfileCommonSettingPath
        {
            get
            {
                // Same relative file as FixedTabletProfileSettingPath, but under the all-users
                // program data root instead of the per-user one.
                return Path.Combine(GetProgramDataDirectory(), FixedProfileSettingName);
            }
        }

        public static string SendTabletProfileSettingPath
        {
            get
            {
                return Path.Combine(GetApplicationDataDirectory(), SendProfileSettingName);
            }
        }

        private static string GetExecutablePath()
        {
            // GetEntryAssembly can return null when the process was not started from a managed
            // executable, and then this line throws.
            return Assembly.GetEntryAssembly().Location;
        }

        public static string GetExecutableDir()
        {
            return Path.GetDirectoryName(GetExecutablePath());
        }

        public static string GetProgramDataDirectory()
        {
            // SpecialFolder.CommonApplicationData is the machine-wide folder shared by all users;
            // ApplicationData below is the current user's roaming folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CommonDefine.SettingRelativeFolderPath);
        }

        public static string GetApplicationDataDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CommonDefine.SettingRelativeFolderPath);
        }

        public static string GetDocumentDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CommonDefine.DocumentRelativeFolderPath);
        }
    }
}
