#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Dorlaren.xSyncUILib.Utility;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Common.Utility.Native;

#endregion

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    ///     タブ入力判定
    /// </summary>
    /// <seealso cref="System.Windows.Window" />
    public class TouchWindowBase : WindowBase
    {
        /// <summary> 対象コントロールのリスト</summary>
        protected List<UIElement> TouchEnableConrols;

        /// <summary> WMTouchEventハンドラー</summary>
        protected WMTouchEventHelper WMTouchEventHelper;

        /// <summary> イニシャライザ</summary>
        public TouchWindowBase()
        {
            // Turns off the stylus press-and-hold gesture for the whole window, so a held touch
            // does not turn into a right-click.
            Stylus.SetIsPressAndHoldEnabled(this, false);
            TouchEnableConrols = new List<UIElement>();

            // WMTouchEventHelper stays null until Loaded has run.
            Loaded += TouchWindowBase_Loaded;
        }

        /// <summary> ウィンドウロード時のイベント</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e"> イベント パラメーター</param>
        private void TouchWindowBase_Loaded(object sender, RoutedEventArgs e)
        {
            WMTouchEventHelper = new WMTouchEventHelper(this);
        }


        /// <summary>
        ///     ウィンドウプロシージャ
        /// </summary>
        /// <param name="hwnd"> ウィンドウ ハンドル</param>
        /// <param name="msg"> メッセージ</param>
        /// <param name="wParam"> メッセージ データ</param>
        /// <param name="lParam"> メッセージ データ</param>
        /// <param name="handled">メッセージ処理フラグ (入出力)</param>
        /// <returns>
        ///     処理したメッセージの結果。msg メッセージにより値が異なります
        /// </returns>
        /// <remarks>
        ///     メッセージが処理された場合は、
        ///     WndProcはセットされた処理済フラグ(あるいはセットされていなければ false)を返します
        ///     これは HwndSource.Filter のコールバックにセットされます
        /// </remarks>
        protected override IntPtr WndProc(IntPtr hwnd, Int32 msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            switch((NativeMethod.WM)msg)
            {
                case NativeMethod.WM.MOUSEMOVE:
                case NativeMethod.WM.LBUTTONDOWN:
                case NativeMethod.WM.LBUTTONUP:
                case NativeMethod.WM.LBUTTONDBLCLK:
                case NativeMethod.WM.RBUTTONDOWN:
                case NativeMethod.WM.RBUTTONUP:
                case NativeMethod.WM.RBUTTONDBLCLK:
                case NativeMethod.WM.MBUTTONDOWN:
                case NativeMethod.WM.MBUTTONUP:
                case NativeMethod.WM.MBUTTONDBLCLK:
                case NativeMethod.WM.MOUSEWHEEL:
                    // Only acts when IsTouchMessage() is true and at least one control is
                    // registered. Otherwise mouse messages pass through untouched.
                    if(NativeMethod.IsTouchMessage() &&
                       TouchEnableConrols.Count > 0)
                    {
                        // While any registered control holds a touch capture, every such mouse
                        // message is swallowed, wherever it lands.
                        if(TouchEnableConrols.Exists(control => control.AreAnyTouchesCapturedWithin))
                        {
                            handled = true;
                            break;
                        }

                        // The low and high words of lParam are signed 16-bit values, so a
                        // coordinate left of or above the client area stays negative.
                        var x = (short)(lParam.ToInt64() & 0xFFFF);
                        var y = (short)((lParam.ToInt64() >> 16) & 0xFFFF);
                        // Button and move messages carry client coordinates, the wheel message
                        // screen ones; a client point is moved by the client area's screen origin.
                        var screenPos = new Point(x, y);
                        if((NativeMethod.WM)msg != NativeMethod.WM.MOUSEWHEEL)
                            screenPos += (Vector)PointToScreen(new Point(0, 0));
                        // Converted from the primary monitor's native pixels to WPF units, so it
                        // can be compared with the RectToScreen bounds.
                        var wpfPos = MonitorHelper.Primary.WPF
                                                  .TransformToPoint(MonitorHelper.Primary.Native,
                                                                    screenPos);

                        // A mouse message that falls inside a registered control is marked
                        // handled. WPF then does not process it, and the base WndProc returns at
                        // once.
                        if(TouchEnableConrols.Exists(control => WPFHelper.RectToScreen(control).Contains(wpfPos)))
                        {
                            handled = true;
                            break;
                        }
                    }
                    break;

                case NativeMethod.WM.TOUCH:
                    WMTouchEventHelper.WMTouchProc(wParam, lParam, this);
                    break;
            }
            // The base is always called, even after handled is set, so MessageHookWindow sees
            // every message.
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            TouchEnableConrols.Clear();
        }


        /// <summary>
        ///     Windows を ホバー状態にする必要があるオブジェクトを追加する。
        /// </summary>
        /// <param name="control"> 追加対象のコントローる</param>
        public void AddTouchEnableControl(UIElement control)
        {
            // Duplicates are ignored, so each control is listed at most once.
            if(!TouchEnableConrols.Contains(control))
                TouchEnableConrols.Add(control);
        }

        /// <summary>
        ///     Windows を ホバー状態にする必要があるオブジェクトを除外する。
        /// </summary>
        /// <param name="control"> 除外対象のコントローる</param>
        public void RemoveTouchEnableControl(UIElement control)
        {
            if(TouchEnableConrols.Contains(control))
                TouchEnableConrols.Remove(control);
        }
    }
}
