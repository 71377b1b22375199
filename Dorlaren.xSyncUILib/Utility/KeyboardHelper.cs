using System;
using System.Diagnostics;
using System.IO;

namespace Dorlaren.xSyncUILib.Utility
{
    /// <summary>
    /// キーボード用ヘルパー
    /// </summary>
    public static class KeyboardHelper
    {
        /// <summary>
        /// Opens Windows' on-screen keyboard; a failure to start it is only traced.
        /// </summary>
        public static void ShowSoftwareKeyboard()
        {
            try
            {
                Process.Start(new ProcessStartInfo(Path.Combine(Environment.SystemDirectory, "osk.exe")) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("ShowSoftwareKeyboard Error \n" + ex.ToString());
            }
        }
    }
}
