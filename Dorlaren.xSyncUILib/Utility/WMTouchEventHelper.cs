/*
 * Handles one WM_TOUCH message given to WMTouchProc. It reads every touch point of the message.
 * For each touch-down, PointerDown converts the point to WPF units of the window's monitor and
 * hit-tests the window there. It then calls PointerDownProc on the first IWMPointerProc found from
 * the hit element up to the root.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.Utility
{
    /// <summary>
    /// Reads WM_TOUCH input and hands each touch-down to the nearest IWMPointerProc up the tree
    /// from the element under it. The window is not registered for WM_TOUCH here.
    /// </summary>
    public class WMTouchEventHelper
    {
        /// <summary>
        /// Bit in TOUCHINPUT.dwFlags marking a point that has just touched down; points without it,
        /// such as moves and lifts, are skipped.
        /// </summary>
        private const int TOUCHEVENTF_DOWN = 0x0002;

        /// <summary>
        /// Laid out in the same order as the Win32 TOUCHINPUT structure, so that GetTouchInputInfo
        /// can fill an array of them; its marshalled size is passed as cbSize.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct TOUCHINPUT
        {
            public int x;
            public int y;
            public IntPtr hSource;
            public uint dwID;
            public uint dwFlags;
            public uint dwMask;
            public uint dwTime;
            public IntPtr dwExtraInfo;
            public uint cxContact;
            public uint cyContact;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetTouchInputInfo(IntPtr hTouchInput, int cInputs, [Out] TOUCHINPUT[] pInputs, int cbSize);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool CloseTouchInputHandle(IntPtr hTouchInput);

        private Window window;

        public WMTouchEventHelper(Window window)
        {
            this.window = window;
        }

        /// <summary>
        /// Handles one WM_TOUCH: wParam holds the number of touch points, lParam the touch input
        /// handle, which is closed afterwards.
        /// </summary>
        public void WMTouchProc(IntPtr wParam, IntPtr lParam, Window window)
        {
            // A null window argument falls back to the window given to the constructor.
            Window target = window ?? this.window;
            // Only the low 16 bits of wParam hold the point count; for example, wParam 0x0003
            // gives 3 points.
            int count = (int)(wParam.ToInt64() & 0xFFFF);
            try
            {
                TOUCHINPUT[] inputs = new TOUCHINPUT[count];
                // With no points, or when the read fails, nothing is handed on, but the finally
                // block still closes the handle.
                if (count == 0 || !GetTouchInputInfo(lParam, count, inputs, Marshal.SizeOf(typeof(TOUCHINPUT))))
                {
                    return;
                }

                foreach (TOUCHINPUT input in inputs)
                {
                    if ((input.dwFlags & TOUCHEVENTF_DOWN) != 0)
                    {
                        // Touch coordinates are hundredths of a screen pixel.
                        PointerDown(target, new Point(input.x / 100.0, input.y / 100.0));
                    }
                }
            }
            finally
            {
                // Runs on every path, including the early return and any exception from a pointer
                // proc.
                CloseTouchInputHandle(lParam);
            }
        }

        private static void PointerDown(Window window, Point screenPoint)
        {
            MonitorHelper monitor = MonitorHelper.FindMonitor(window);
            // The pointer proc receives coordinates in WPF units of the monitor, not screen
            // pixels.
            Point wpfPoint = monitor.WPF.TransformToPoint(monitor.Native, screenPoint);

            // PointFromScreen turns screen pixels into the window's own coordinates for the hit
            // test; a miss gives null, and then no one is called.
            HitTestResult hit = VisualTreeHelper.HitTest(window, window.PointFromScreen(screenPoint));
            DependencyObject hitObject = hit != null ? hit.VisualHit : null;

            // Walks up the visual tree, so an element under the touch that does not take pointers
            // passes the touch to its nearest ancestor that does. Only that first match is called,
            // and it receives the element actually hit.
            for (DependencyObject element = hitObject; element != null; element = VisualTreeHelper.GetParent(element))
            {
                IWMPointerProc pointerProc = element as IWMPointerProc;
                if (pointerProc != null)
                {
                    pointerProc.PointerDownProc(wpfPoint.X, wpfPoint.Y, hitObject);
                    return;
                }
            }
        }
    }
}
