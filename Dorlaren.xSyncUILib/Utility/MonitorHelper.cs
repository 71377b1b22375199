using System;
using System.Runtime.InteropServices;
using System.Windows;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.Native;

namespace Dorlaren.xSyncUILib.Utility
{
    /// <summary>
    /// One monitor, with its bounds in device pixels (Native) and in WPF units (WPF).
    /// </summary>
    public class MonitorHelper
    {
        /// <summary>
        /// The content size that the adjustment scale fits to the monitor.
        /// </summary>
        public const double BASE_WIDTH = 1280;
        public const double BASE_HEIGHT = 720;

        private const int MONITOR_DEFAULTTONEAREST = 2;
        private const int MONITOR_DEFAULTTOPRIMARY = 1;
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        /// <summary>
        /// The monitor's bounds in one coordinate space.
        /// </summary>
        public class CoordinateSpace
        {
            public Rect Bounds { get; private set; }

            public CoordinateSpace(Rect bounds)
            {
                Bounds = bounds;
            }

            /// <summary>
            /// Takes a point given in the source space into this space.
            /// </summary>
            public Point TransformToPoint(CoordinateSpace source, Point point)
            {
                return new Point(
                    Bounds.X + (point.X - source.Bounds.X) * Bounds.Width / source.Bounds.Width,
                    Bounds.Y + (point.Y - source.Bounds.Y) * Bounds.Height / source.Bounds.Height);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public uint dwFlags;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromPoint(POINT pt, int dwFlags);

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int dwFlags);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out POINT lpPoint);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// The monitor's bounds in device pixels.
        /// </summary>
        public CoordinateSpace Native { get; private set; }

        /// <summary>
        /// The monitor's bounds in WPF units (1/96 inch at the system DPI that WPF uses).
        /// </summary>
        public CoordinateSpace WPF { get; private set; }

        private MonitorHelper(IntPtr hMonitor)
        {
            MONITORINFO info = new MONITORINFO();
            info.cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            GetMonitorInfo(hMonitor, ref info);
            Rect native = info.rcMonitor.ToRect();

            double dpiX = 96;
            double dpiY = 96;
            IntPtr hdc = GetDC(IntPtr.Zero);
            if (hdc != IntPtr.Zero)
            {
                dpiX = GetDeviceCaps(hdc, LOGPIXELSX);
                dpiY = GetDeviceCaps(hdc, LOGPIXELSY);
                ReleaseDC(IntPtr.Zero, hdc);
            }

            Native = new CoordinateSpace(native);
            WPF = new CoordinateSpace(new Rect(native.X * 96 / dpiX, native.Y * 96 / dpiY, native.Width * 96 / dpiX, native.Height * 96 / dpiY));
        }

        /// <summary>
        /// The primary monitor, read anew on each call.
        /// </summary>
        public static MonitorHelper Primary
        {
            get
            {
                return new MonitorHelper(MonitorFromPoint(new POINT(), MONITOR_DEFAULTTOPRIMARY));
            }
        }

        /// <summary>
        /// The scale that fits content of BASE_WIDTH x BASE_HEIGHT to the monitor, e.g. 1.5 on a
        /// 1920 x 1080 monitor; 0 when the monitor has no size.
        /// </summary>
        public double GetAdjustmentScale()
        {
            Rect bounds = WPF.Bounds;
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return 0;
            }

            return Math.Min(bounds.Width / BASE_WIDTH, bounds.Height / BASE_HEIGHT);
        }

        /// <summary>
        /// The monitor that holds most of the window (the nearest one when none does).
        /// </summary>
        public static MonitorHelper FindMonitor(Window window)
        {
            return new MonitorHelper(MonitorFromWindow(WPFHelper.GetHWND(window), MONITOR_DEFAULTTONEAREST));
        }

        /// <summary>
        /// The cursor position on the screen, in the WPF units of the window's monitor.
        /// </summary>
        public static Point GetCursorPointForWpfWindow(Window window)
        {
            POINT cursor;
            GetCursorPos(out cursor);
            MonitorHelper monitor = FindMonitor(window);
            return monitor.WPF.TransformToPoint(monitor.Native, new Point(cursor.X, cursor.Y));
        }
    }
}
