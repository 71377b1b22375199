/*
 * Holds one process-wide reference to the common logger for the class-select host, and formats
 * method names for log text. Instance stays null until SetLogger is called, which is why callers
 * write Logger.Instance?.
 */
using System.Reflection;
using QualaTo.xSyncClassroom.Common.Utility.Log;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.Utility.Log
{
    public class Logger
    {
        #region Field

        private static Common.Utility.Log.Logger _Log;

        #endregion

        #region PropertyStatic

        internal static Common.Utility.Log.Logger Instance => _Log;

        #endregion

        #region MethodStatic

        /// <summary>
        /// ロガーをセットする
        /// </summary>
        /// <param name="logger">Logger</param>
        static public void SetLogger(Common.Utility.Log.Logger logger)
        {
            // A later call replaces the logger for all callers, and passing null clears it.
            _Log = logger;
        }

        /// <summary>
        /// クラス名とメソッド名を取得する
        /// </summary>
        /// <param name="mBase">MethodBase</param>
        /// <returns></returns>
        static public string GetNameClassAndMethod(MethodBase mBase)
        {
            // Example: for Run(int, string) on A.B, this returns "A.B, Void Run(Int32 String)".
            // Removing commas leaves exactly one, between the type and the method.
            var type = mBase.DeclaringType.ToString();
            var method = mBase.ToString().Replace(",", "");
            return $"{type}, {method}";
        }
        #endregion
    }
}
