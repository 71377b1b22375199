/*
 * Builds trace lines prefixed with a millisecond timestamp and the calling method's class and
 * method names, or a timestamp followed by the caller's stack trace. The Trace* methods send their
 * text to System.Diagnostics.Trace; the other three carry Conditional("DEBUG"), so calls to them
 * are compiled only where DEBUG is defined.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class XSyncDebugHelper
    {
        /// <summary>
        /// The Conditional attribute depends on the caller's build symbols, not this library's:
        /// calls are dropped from callers compiled without DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public static void WriteLine(string format, params object[] para)
        {
            // Frame 1 is the method that called this helper.
            MethodBase m = new System.Diagnostics.StackFrame(1).GetMethod();

            string mName = m.Name;
            // ReflectedType.Name is the short class name; the prefix reads "<time> ,Class ,Method
            // : ".
            string cName = m.ReflectedType.Name;
            string wkTimes = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

            string str = string.Format("{0} ,{1} ,{2} : ", wkTimes, cName, mName);
        }

        [Conditional("DEBUG")]
        public static void WriteLineMethod()
        {
            MethodBase m = new System.Diagnostics.StackFrame(1).GetMethod();

            string mName = m.Name;
            string cName = m.ReflectedType.Name;
            string wkTimes = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

            string str = string.Format("{0} ,{1} ,{2}", wkTimes, cName, mName);
        }

        [Conditional("DEBUG")]
        public static void WriteStackTrace()
        {
            // Skipping one frame leaves this helper out of the printed trace.
            StackTrace st = new System.Diagnostics.StackTrace(1);
            string str = string.Format("{0} ", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff")) + System.Environment.NewLine + st.ToString();
        }

        public static void TraceWriteLine(string format, params object[] para)
        {
            MethodBase m = new System.Diagnostics.StackFrame(1).GetMethod();

            string mName = m.Name;
            string cName = m.ReflectedType.Name;
            string wkTimes = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

            string str = string.Format("{0} ,{1} ,{2} : ", wkTimes, cName, mName);

            // A malformed format string or too few arguments makes string.Format throw here, and
            // the exception reaches the caller.
            Trace.WriteLine(str + string.Format(format, para));
        }


        public static void TraceWriteLineMethod()
        {
            MethodBase m = new System.Diagnostics.StackFrame(1).GetMethod();

            string mName = m.Name;
            string cName = m.ReflectedType.Name;
            string wkTimes = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff");

            string str = string.Format("{0} ,{1} ,{2}", wkTimes, cName, mName);

            Trace.WriteLine(str);
        }

        public static void TraceWriteStackTrace()
        {
            StackTrace st = new System.Diagnostics.StackTrace(1);
            string str = string.Format("{0} ", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff")) + System.Environment.NewLine + st.ToString();

            Trace.WriteLine(str);
        }
    }

}
