/*
 * Wraps a native Logger.dll through P/Invoke. CreateNewLogger gives an instance, Create opens a
 * native logger and stores its handle, Write and the level-named helpers send messages, SetLevel
 * and SetFiles send settings, and Dispose releases the handle. A handle of 0 means there is no
 * native logger, and Write, SetLevel and SetFiles then return -1 without calling into the DLL.
 * Write, SetLevel, SetFiles and Dispose share one lock, so the handle cannot be released while
 * another thread is using it. Create does not send the stored level or file count; only SetLevel
 * and SetFiles pass them to the native side.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using QualaTo.xSyncClassroom.Common.Utility;

namespace QualaTo.xSyncClassroom.Common.Utility.Log
{
    /*-*********************
	 *  ロガークラスです。 *
	 ***********************/
    /// <summary>
    /// Loggerクラス
    /// </summary>
    public class Logger
    {

        /// <summary>
        /// 障害情報
        /// </summary>
        public enum LOGLEVEL
        {
            /// <summary>
            /// Lower values are more severe; the numeric value is what reaches the native Write and
            /// Configure calls.
            /// </summary>
            Severe  = 0,
            Warning = 1,
            Info    = 2,
            Config  = 3,
            Fine    = 4,
            Finer   = 5,
            Finest  = 6,
        }

        /// <summary>
        /// Resolved by the DllImport declarations below; Create first checks that this file exists
        /// beside the entry executable.
        /// </summary>
        private const string LOGGER_DLL = "Logger.dll";

        /// <summary>
        /// ロガーのインスタンス用ハンドル
        /// </summary>
        private uint   m_Handle = 0;

		/// <summary>
		/// LoggerDLL 作成
		/// </summary>
		[DllImport(LOGGER_DLL, EntryPoint = "Create", CallingConvention=CallingConvention.Cdecl)]
        private static extern uint _LoggerCreate(string path, string prefix);

        /// <summary>
        /// LoggerDLL 廃棄
        /// </summary>
        [DllImport(LOGGER_DLL, EntryPoint = "Dispose", CallingConvention = CallingConvention.Cdecl)]
        private static extern void _LoggerDispose(uint handle);

        /// <summary>
        /// LoggerDLL レベル設定
        /// </summary>
        [DllImport(LOGGER_DLL, EntryPoint = "Configure", CallingConvention = CallingConvention.Cdecl)]
        private static extern int _LoggerConfigure(uint handle, string key, string param);

        /// <summary>
        /// LoggerDLL 書き込み
        /// </summary>
        [DllImport(LOGGER_DLL, EntryPoint = "Write", CallingConvention = CallingConvention.Cdecl)]
        private static extern int _LoggerWrite(uint handle, int level, string message);

        /// <summary>
        /// Starts as Info and changes only through SetLevel; Write does not compare messages
        /// against it, and every message goes to the native Write with its own level.
        /// </summary>
        private LOGLEVEL    m_level    = LOGLEVEL.Info;
        private string      m_fileName = string.Empty;
        private string      m_folderPath = string.Empty;
        /// <summary>
        /// Starts at 10 and changes only through SetFiles.
        /// </summary>
        private int		    m_files    = 10;
        private object loggerLock = new object();

        public LOGLEVEL Level {
            get { return m_level; }
        }
        public string FileName {
            get { return m_fileName; }
        }
        public string FolderPath {
            get { return m_folderPath; }
        }
        public int Files {
        	get { return m_files; }
        }

		/// <summary>
        ///  新規要因子を作成する
        /// </summary>
        /// <returns>Loggerインスタンス</returns>
        public static Logger CreateNewLogger() 
		{
      		// The constructor is private, so this factory is the only way to get an instance; the
      		// instance has no native handle until Create succeeds.
      		return new Logger();
		}


        /// <summary>
        ///  コンストラクタ
        /// </summary>
        private Logger()
        {
            
        }

        public bool IsCreated
        {
            get
            {
                // True after a Create whose native call returned a nonzero handle, and false again
                // after Dispose.
                if (m_Handle != 0) return true;
                else return false;
            }
        }

        /// <summary>
        /// ログ生成
        /// </summary>
        /// <param name="folder">親フォルダパス</param>
        /// <param name="filename">ファイル名</param>
        /// <returns>成否</returns>
        public bool Create(string folder, string filename)
        {
            bool isSuccess = false;

            try
            {
                // The DLL lookup uses the entry executable's folder; if the file is not there,
                // false is returned without touching the native library.
                string exeDir = CommonDefine.GetExecutableDir();
                if (File.Exists(Path.Combine(exeDir, LOGGER_DLL)))
                {
                    if (String.IsNullOrEmpty(folder))
                        folder = exeDir + @"\";

                    // Runs outside the lock. The file name and folder are recorded and true is
                    // returned even when the native call returns 0, in which case IsCreated stays
                    // false. Load or export failures from the DLL throw here and land in the
                    // catch, leaving false.
                    m_Handle = _LoggerCreate(folder, filename);
                    m_fileName = filename;
                    m_folderPath = folder;
                    isSuccess = true;
                }
            }
            catch (Exception)
            {
                //デザイナで開いた場合や、欠落の場合はここに来る
            }

            return isSuccess;
        }

        /// <summary>
        /// 廃棄する
        /// </summary>
        public void Dispose()
        {
            lock (this.loggerLock)
            {
                if (m_Handle != 0)
                {
                    // The handle is copied and the field cleared before the native release, so a
                    // second Dispose, or a Write that takes the lock afterwards, sees 0 and does
                    // not use the freed handle.
                    uint handle = m_Handle;
                    m_Handle = 0;
                    _LoggerDispose(handle);
                }
            }
        }

        /// <summary>
        /// ロギングログ文字列の書き込み
        /// </summary>
        /// <param name="level">障害要因</param>
        /// <param name="message">文字列</param>
        /// <returns>成否</returns>
        public int Write(LOGLEVEL level, string message)
        {
            lock (this.loggerLock)
            {
                // -1 signals that there is no native logger; otherwise the native return code is
                // passed through unchanged.
                if (m_Handle == 0)
                    return -1;
                    
                return _LoggerWrite(m_Handle, (int)level, message); 
            }
        }

        /// <summary>
        ///  ロギングログの書き込み
        /// </summary>
        /// <param name="level">障害要因</param>
        /// <param name="format">フォーマット</param>
        /// <param name="param">パラメータ</param>
        /// <returns>成否</returns>
        public int Write(LOGLEVEL level, string format, params object[] param)
        {
            string str = string.Empty;

            try
            {
                // A null format or a placeholder index beyond the arguments throws here, e.g.
                // "{1}" with one argument.
                str = String.Format(format, param);
            }
            catch (Exception ex)
            {
                // The failure is logged at Warning, whatever level was asked for, as
                // "caller,format,array,exception"; the argument array appears as its type name
                // "System.Object[]". The fixed format and four arguments let this recursive call
                // format without failing, and the original message is not written.
                return Write(LOGLEVEL.Warning, "{0},{1},{2},{3}", GetNameClassAndMethod(MethodBase.GetCurrentMethod()), format,  param, ex  );
            }

            return this.Write(level, str);
        }


        /// <summary>
        /// ロギングレベルの書き込み
        /// </summary>
        /// <param name="level">障害要因</param>
        /// <returns>成否</returns>
        public int SetLevel(LOGLEVEL level)
        {
            // Under the lock, as Write, so Dispose cannot free the handle in between.
            lock (this.loggerLock)
            {
                // Stored before the handle check, so Level reflects the request even when no
                // native logger exists.
                m_level = level;
                if (m_Handle == 0)
                    return -1;
                else
                    return _LoggerConfigure(m_Handle, "Level", ((int)(level)).ToString());
            }
        }

        /// <summary>
        /// ロギングレベルの書き込み
        /// </summary>
        /// <param name="level">障害要因</param>
        /// <returns>成否</returns>
        public int SetLevel(int level)
        {
            // The cast does no range check: 9 is stored and sent as "9", though no LOGLEVEL member
            // has that value.
            return SetLevel((LOGLEVEL)level);
        }

        /// <summary>
        /// ロギングファイル数の書き込み
        /// </summary>
        /// <param name="files">ファイル数</param>
        /// <returns>成否</returns>
        public int SetFiles(int files)
        {
            lock (this.loggerLock)
            {
                // Stored even without a handle, so Files reflects the request even though nothing
                // reached the native logger.
                m_files = files;
                if (m_Handle == 0)
                    return -1;
                else
                    return _LoggerConfigure(m_Handle, "Files", files.ToString());
            }
        }

        /// <summary>
        /// 呼び出し元の名前空間・クラス名・関数を取得
        /// </summary>
        /// <param name="mBase">呼び出し元のメソッド</param>
        /// <returns>の名前空間.クラス名.関数</returns>
        private static string GetNameClassAndMethod(MethodBase mBase)
        {
            string className     = mBase.DeclaringType.ToString();
            // Commas in the parameter list are removed so the signature does not add fields to the
            // comma-separated entry built in Write.
            string methodNameArgs = mBase.ToString().Replace(",", ""); 

            // Produces "full declaring type name, method signature".
            return string.Format("{0}, {1}", className, methodNameArgs);
        }


        
        //--------------- ロギング拡張メソッド群　ここから　-----------------------------
        /// <summary>
        ///  重大レベルのロギングログ書き込み処理
        /// </summary>
        /// <param name="message">文字列</param>
        /// <returns>成否</returns>
        public int Severe(string message)
        {
            // When one of these helpers gets a single string, the non-params overload wins, so
            // braces in the text are written literally; Info("{0}") logs "{0}".
            return this.Write(LOGLEVEL.Severe, message);
        }

        /// <summary>
        ///  重大レベルのロギングログ書き込み処理
        /// </summary>
        /// <param name="format">フォーマット</param>
        /// <param name="param">パラメータ</param>
        /// <returns>成否</returns>
        public int Severe(string format, params object[] param)
        {
            return Write(LOGLEVEL.Severe, format, param);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="message">文字列</param>
        /// <returns>成否</returns>
        public int Warning(string message)
        {
            return Write(LOGLEVEL.Warning, message);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="format">フォーマット</param>
        /// <param name="param">パラメータ</param>
        /// <returns>成否</returns>
        public int Warning(string format, params object[] param)
        {
            return Write(LOGLEVEL.Warning, format, param);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="message">文字列</param>
        /// <returns>成否</returns>
        public int Info(string message)
        {
            return Write(LOGLEVEL.Info, message);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="format">フォーマット</param>
        /// <param name="param">パラメータ</param>
        /// <returns>成否</returns>
        public int Info(string format, params object[] param)
        {
            return Write(LOGLEVEL.Info, format, param);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="message">文字列</param>
        /// <returns>成否</returns>
        public int Config(string message)
        {
            return Write(LOGLEVEL.Config, message);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="format">フォーマット</param>
        /// <param name="param">パラメータ</param>
        /// <returns>成否</returns>
        public int Config(string format, params object[] param)
        {
            return Write(LOGLEVEL.Config, format, param);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="message">文字列</param>
        /// <returns>成否</returns>
        public int Fine(string message)
        {
            return Write(LOGLEVEL.Fine, message);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="format">フォーマット</param>
        /// <param name="param">パラメータ</param>
        /// <returns>成否</returns>
        public int Fine(string format, params object[] param)
        {
            return Write(LOGLEVEL.Fine, format, param);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="message">文字列</param>
        /// <returns>成否</returns>
        public int Finer(string message)
        {
            return Write(LOGLEVEL.Finer, message);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="format">フォーマット</param>
        /// <param name="param">パラメータ</param>
        /// <returns>成否</returns>
        public int Finer(string format, params object[] param)
        {
            return Write(LOGLEVEL.Finer, format, param);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="message">文字列</param>
        /// <returns>成否</returns>
        public int Finest(string message)
        {
            return Write(LOGLEVEL.Finest, message);
        }

        /// <summary>
        /// ロギングログ書き込み処理
        /// </summary>
        /// <param name="format">フォーマット</param>
        /// <param name="param">パラメータ</param>
        /// <returns>成否</returns>
        public int Finest(string format, params object[] param)
        {
            return Write(LOGLEVEL.Finest, format, param);
        }

        /// <summary>
        /// 例外ログ書き込み処理　※Warning で。　そのためにメソッドを設けています。
        /// </summary>
        /// <param name="exception">例外情報。　Exception exception;を指定して下さい</param>
        /// <returns>成否</returns>
        public int WarningException(Exception exception)
        {

            // Three separate Warning entries are written. The returned result is that of the last
            // one, which holds the full exception text including the stack trace.
            Warning("Exception, Message    , " + exception.Message);
            Warning("Exception, Environment, " + GetEnvironmentString());

            string str = string.Format("{0}", exception);
            int result = Warning(str);
            // The full text also goes to System.Diagnostics.Trace, so it is visible even when no
            // native logger exists.
            System.Diagnostics.Trace.WriteLine(str);
            return result;
        }

        /// <summary>
        /// システムの環境情報の取得
        /// </summary>
        /// <returns>System.Environmentのワーキングセット数等を文字列にしたもの</returns>
        public string GetEnvironmentString() 
		{
            try
            {
                // The leading comma gives entries such as "Exception, Environment, ,
                // WorkingSet=123456"; WorkingSet is in bytes.
                return string.Format(", WorkingSet={0}", System.Environment.WorkingSet);
            }
            catch (Exception e)
            {
                return string.Format("GetEnvironmentString() Failed, {0}", e.Message);
            }
		}

    }
}
