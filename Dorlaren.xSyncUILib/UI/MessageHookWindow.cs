/*
 * Base window that hooks its own Win32 messages once loaded. Each message goes first to an
 * optional static mouse callback, for the 0x200 to 0x20A range only, and then to the virtual
 * WndProc. WndProc swallows Alt+F4 and, while LockWindow has set a rectangle, forces every move or
 * resize back to it. Giving a window a TopmostLevel puts it in a static list shared by all
 * instances, kept sorted by level, and the window leaves that list when it closes.
 */
#region References

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.Native;

#endregion
namespace Dorlaren.xSyncUILib.UI {
	/// <summary>
	/// Windows のメッセージをフックして、
	/// 処理する機能を設けたメッセージハンドラです。
	/// </summary>
	public class MessageHookWindow : Window, IExclusionKeySendWindow {

        #region definition Enum

        /// <summary>
        /// Mirrors the Win32 SetWindowPos flags; only SWP_NOMOVE is tested here, and some names
        /// share a value as they do in Win32.
        /// </summary>
        [Flags()]
        private enum SetWindowPosFlags : uint {
            SWP_ASYNCWINDOWPOS = 0x4000,   
            SWP_DEFERERASE = 0x2000,    
            SWP_DRAWFRAME = 0x0020,    
            SWP_FRAMECHANGED = 0x0020,    
            SWP_HIDEWINDOW = 0x0080,    
            SWP_NOACTIVATE = 0x0010,    
            SWP_NOCOPYBITS = 0x0100,    
            SWP_NOMOVE = 0x0002,           
            SWP_NOOWNERZORDER = 0x0200,    
            SWP_NOREDRAW = 0x0008,    
            SWP_NOREPOSITION = 0x0200,    
            SWP_NOSENDCHANGING = 0x0400,    
            SWP_NOSIZE = 0x0001,   
            SWP_NOZORDER = 0x0004,   
            SWP_SHOWWINDOW = 0x0040,                    
        }

        #endregion

        #region definition consts

        //--- WM_eg
        private const int WM_WINDOWPOSCHANGED = 0x0047;
        private const int WM_WINDOWPOSCHANGING = 0x0046;

        private const int WM_SYSKEYDOWN = 0x0104;

        //--- VWrtualKeyCodes

        private const int VK_F4 = 0x73;

        #endregion

        public static List<MessageHookWindow> TopmostWindows {
			get { return topmostWindows; }
			set { topmostWindows = value; }
		}
        /// <summary>
        /// Shared by every instance; the TopmostLevel setter keeps this window in it exactly while
        /// its level has a value.
        /// </summary>
        private static List<MessageHookWindow> topmostWindows = new List<MessageHookWindow>();

		static void SortTopmostLevelWindows() {
			// Sorts by descending level, e.g. levels 1, 1000, 5 become 1000, 5, 1.
			TopmostWindows.Sort((w1, w2) => w2.TopmostLevel.Value - w1.TopmostLevel.Value);
		}

		private IntPtr hwnd;

		public bool EnabledAltSpace { get; protected set; } = true;
		public bool ExclusionKeySend { get; protected set; }

        /// <summary>
        /// Looked up on first read and cached while it stays non-zero.
        /// </summary>
        public IntPtr Hwnd {
			get {
				if(this.hwnd == IntPtr.Zero) {
					this.hwnd = WPFHelper.GetHWND(this);
				}
				return this.hwnd;
			}
		}

        /// <summary>
        /// Field order follows the Win32 WINDOWPOS layout, which PtrToStructure and StructureToPtr
        /// rely on.
        /// </summary>
        private struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            public int flags;
        }

		private int? topmostLevel;
		/// <summary>
		/// Windows を常に前面にフラッシュする
		/// Windows のメッセージを監視して処理する。
		/// 1 は 確認用ダイアログ等
		/// 1～1024
		/// 1000～1024 は急ぐもの
		/// </summary>
		public int? TopmostLevel {
			get { return topmostLevel; }
			// A value registers the window once, null removes it, and the shared list is re-sorted
			// after either.
			set {
				this.topmostLevel = value;
				if(topmostLevel.HasValue) {
					if(!TopmostWindows.Contains(this))
						TopmostWindows.Add(this);
				} else {
					if(TopmostWindows.Contains(this))
						TopmostWindows.Remove(this);
				}
				SortTopmostLevelWindows();
			}
		}

		public MessageHookWindow()
        {
            Loaded += MessageHookWindow_FirstLoaded;
		}

		/// <summary>
		/// The hook needs the HwndSource, which exists by Loaded; unsubscribing keeps a later
		/// Loaded from adding the hook twice.
		/// </summary>
		private void MessageHookWindow_FirstLoaded(object sender, RoutedEventArgs e) {
			this.Loaded -= MessageHookWindow_FirstLoaded;
			((HwndSource) PresentationSource.FromVisual(this)).AddHook(OnWndProc);
		}

        protected override void OnClosed(EventArgs e)
        {
            // Clearing the level drops the closed window from the shared list.
            TopmostLevel = null;
            base.OnClosed(e);
        }

        /// <summary>
        /// The mouse callback sees the message even when WndProc then marks it handled.
        /// </summary>
        private IntPtr OnWndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
			CallMouseWindowMessageProc(hwnd, msg, wParam, lParam);
			return WndProc(hwnd, msg, wParam, lParam, ref handled);
		}

        private Rect LockWindowRect = Rect.Empty;

        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {

            // A message already handled by an earlier hook is left alone.
            if(handled)
                return IntPtr.Zero;

            switch (msg)
            {
                // With wParam VK_F4 this is Alt+F4, and marking it handled keeps the default close
                // from running.
                case WM_SYSKEYDOWN:
                    //--- 指定したキー入力の無視 (Win7以前用)
                    if (  wParam.ToInt32() == VK_F4 )
                        handled = true;      //--- Alt + F4
                    break;

                case WM_WINDOWPOSCHANGING:
                    if (!LockWindowRect.IsEmpty) {
                        var windowPos = (WINDOWPOS)Marshal.PtrToStructure(lParam, typeof(WINDOWPOS));

                        // Calls that do not move the window pass unchanged, even if they change
                        // size or z-order.
                        if ((windowPos.flags & (int)SetWindowPosFlags.SWP_NOMOVE) != 0) {
                            return IntPtr.Zero;
                        }

                        Trace.WriteLine("WM_WINDOWPOSCHANGING"+LockWindowRect.ToString());

                        // Overwrites position and size in the caller's WINDOWPOS with the locked
                        // rectangle, truncating to whole pixels, e.g. X 10.7 becomes 10.
                        windowPos.x = (int)LockWindowRect.X;
                        windowPos.y = (int)LockWindowRect.Y;
                        windowPos.cx = (int)LockWindowRect.Width;
                        windowPos.cy = (int)LockWindowRect.Height;
                        Marshal.StructureToPtr(windowPos, lParam, true);
                        handled = true;
                    }
                    break;
            }

            return IntPtr.Zero;
        }

        protected void LockWindow(bool isLock) {
            if (isLock) {
                RECT currentWindowRect;
                // Takes the current outer window rectangle in screen coordinates, which
                // WM_WINDOWPOSCHANGING then enforces until LockWindow(false).
                NativeMethod.GetWindowRect(Hwnd, out currentWindowRect);

                
                Trace.WriteLine("LockWindow" + currentWindowRect.ToRect());

                LockWindowRect = currentWindowRect.ToRect();
            } else {
                LockWindowRect = Rect.Empty;
            }
        }



        protected delegate void MouseWindowMessageProcDelegate(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Static, so one callback serves all instances and each registration replaces the previous
        /// one.
        /// </summary>
        static MouseWindowMessageProcDelegate _MouseWindowMessageProc;

		protected static void RegistMouseWindowMessageProcDelegate(MouseWindowMessageProcDelegate hook) {
			_MouseWindowMessageProc = hook;
		}

		private void CallMouseWindowMessageProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam) {
			// 0x200 through 0x20A spans WM_MOUSEMOVE to WM_MOUSEWHEEL.
			if (0x200 <= msg && msg < 0x20B) {
				_MouseWindowMessageProc?.Invoke(hwnd, msg, wParam, lParam);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			if(EnabledAltSpace) {
				// Only Alt on its own counts, so Ctrl+Alt+Space is not swallowed; Alt+Space
				// otherwise opens the system menu.
				if(Keyboard.Modifiers == ModifierKeys.Alt &&
				   e.SystemKey == Key.Space) {
					e.Handled = true;
					return;
				}
			}
			base.OnKeyDown(e);
		}

    }
}
