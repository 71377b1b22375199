/*
 * File-system helpers: creating a folder open to everyone, testing whether a folder is writable,
 * checking and sanitizing file names, making a folder path end in a backslash, and reading a file
 * size with -1 on failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.AccessControl;
using System.Security.Principal;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class StorageHelper
    {
        /// <summary>
        /// Temporary file written into the target folder to test writability; a file already
        /// present under this name is truncated by the test and then deleted.
        /// </summary>
        private readonly static string CreateDirectoryWithAccessCheck_TestFile = "___access_test___";

        /// <summary>
        /// フォルダをすべてのアクセスで作成する
        /// </summary>
        /// <param name="path">作成するパス</param>
        public static void CreateDirectory(string path)
        {
            // Does nothing if the folder exists, so the rule below is also applied to existing
            // folders.
            Directory.CreateDirectory(path);
            // ContainerInherit and ObjectInherit pass the Everyone full-control entry on to
            // subfolders and files created later.
            FileSystemAccessRule accessRule1 =
                new FileSystemAccessRule(
                    new SecurityIdentifier(WellKnownSidType.WorldSid, null), //// アカウント作成
                    FileSystemRights.FullControl, //// アクセスフラグの設定
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, //// アクセス権の継承の設定
                    PropagationFlags.None,  //// アクセス制御エントリの継承のされ方
                    AccessControlType.Allow); //// Allowで受け入れ
            DirectorySecurity security = new DirectoryInfo(path).GetAccessControl();
            // SetAccessRule replaces any existing allow rule for the same account instead of
            // adding a second one.
            security.SetAccessRule(accessRule1);
            new DirectoryInfo(path).SetAccessControl(security);
        }

        /// <summary>
        /// 指定したフォルダが書き込み可能かを判定し、フォルダが無い場合はフォルダの作成を行う
        /// </summary>
        /// <param name="path">判定対象のフォルダ名</param>
        /// <returns>フォルダが書き込み可能かどうか</returns>
        public static bool CreateDirectoryWithAccessCheck(string path)
        {
            bool ret = false;
            string testPath = Path.Combine(path, CreateDirectoryWithAccessCheck_TestFile);
            try
            {
                // An existing folder is tested by creating the file; a missing folder is only
                // created, and a successful creation counts as writable without a write test.
                if (Directory.Exists(path))
                {
                    //ディレクトリが存在していたら、テストファイルを作成する
                    using (FileStream fs = File.Create(testPath))
                    { }
                }
                else
                {
                    //ディレクトリが存在していなかったら、ディレクトリを作成する
                    Directory.CreateDirectory(path);
                }
                // Reached only if no earlier step threw; any exception leaves false.
                ret = true;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                //作成したテストファイルを削除する
                if (File.Exists(testPath))
                {
                    try
                    {
                        File.Delete(testPath);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }

            return ret;
        }

        public static bool IsInvalidFileName(string fileName)
        {
            char[] invalidStrs = Path.GetInvalidFileNameChars();

            // A null name throws here; an empty name returns false.
            if (fileName.IndexOfAny(invalidStrs) < 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 引数に指定された文字列中の不正なファイル名文字を'_'に置き換えます.
        /// </summary>
        /// <param name="fileName">置き換え対象の文字列</param>
        /// <returns>文字列中の不正なファイル名文字を'_'に置き換えた文字列</returns>
        public static string ValidFileName(string fileName)
        {
            string validFileName = fileName;

            foreach (char ic in Path.GetInvalidFileNameChars())
            {
                // Each invalid character is replaced separately, e.g. "a/b:c" becomes "a_b_c" on
                // Windows.
                validFileName = validFileName.Replace(ic, '_');
            }

            return validFileName;
        }

        public static string GetDirectoryPath(string dir)
        {
            if (dir == null)
            {
                return null;
            }

            // Uses a backslash only: "C:\data" becomes "C:\data\", and an empty string becomes
            // "\".
            string sep = @"\";
            if (dir.EndsWith(sep))
            {
                return dir;
            }

            return dir + sep;
        }

        /// <summary>
        /// ファイルサイズを取得する.
        /// ファイルが存在しない場合は -1
        /// </summary>
        /// <param name="filePath">対象のファイルパス</param>
        /// <returns>ファイルサイズ</returns>
        public static long GetFileSize(string filePath)
        {
            long size = -1;
            try
            {
                // Length throws for a missing file or for a folder path, which yields -1 after the
                // exception is traced.
                FileInfo fInfo = new FileInfo(filePath);
                size = fInfo.Length;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            return size;
        }
    }
}
