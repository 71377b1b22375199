using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace QualaTo.xSyncClassroom.Common.Utility.Native
{
    /// <summary>
    /// Win32 window messages and calls used by the window bases.
    /// </summary>
    public static class NativeMethod
    {
        /// <summary>
        /// Window messages, with their Win32 values.
        /// </summary>
        public enum WM
        {
            MOUSEMOVE = 0x0200,
            LBUTTONDOWN = 0x0201,
            LBUTTONUP = 0x0202,
            LBUTTONDBLCLK = 0x0203,
            RBUTTONDOWN = 0x0204,
            RBUTTONUP = 0x0205,
            RBUTTONDBLCLK = 0x0206,
            MBUTTONDOWN = 0x0207,
            MBUTTONUP = 0x0208,
            MBUTTONDBLCLK = 0x0209,
            MOUSEWHEEL = 0x020A,
            TOUCH = 0x0240,
        }

        /// <summary>
        /// The extra info of a mouse message made from pen or touch carries this signature in its
        /// upper 24 bits.
        /// </summary>
        private const uint MI_WP_SIGNATURE = 0xFF515700;
        private const uint SIGNATURE_MASK = 0xFFFFFF00;

        [DllImport("user32.dll")]
        private static extern IntPtr GetMessageExtraInfo();

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// True when the mouse message being handled was made from touch or pen.
        /// </summary>
        public static bool IsTouchMessage()
        {
            uint extraInfo = unchecked((uint)GetMessageExtraInfo().ToInt64());
            return (extraInfo & SIGNATURE_MASK) == MI_WP_SIGNATURE;
        }
    }

    /// <summary>
    /// Win32 RECT, in device pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect ToRect()
        {
            return new Rect(Left, Top, Right - Left, Bottom - Top);
        }
    }
}
