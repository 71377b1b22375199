using Dorlaren.xSyncUILib.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// タッチパネル対応型スクロールバー移動時イベント引数クラス
    /// </summary>
    public class CustomScrollMovedEventArgs
    {
        /// <summary>
        /// 現在の位置
        /// </summary>
        public double MovedRate { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="rate"></param>
        public CustomScrollMovedEventArgs(double rate)
        {
            this.MovedRate = rate;
        }
    }

    /// <summary>
    /// Base for touch scroll bars. The derived XAML must name elements "scrollBar",
    /// "ScrollTranslate" and "pnlMouseEvent"; they are looked up by FindName.
    /// </summary>
    public class CustomScrollBarBase : UserControl
    {
        /// <summary>
        /// 移動時イベント
        /// </summary>
        public event EventHandler<CustomScrollMovedEventArgs> ScrollMoved;

        /// <summary>
        /// 縦移動か横移動か
        /// </summary>
        protected bool isVertical;

        /// <summary>
        /// ボタンが押されているか
        /// </summary>
        protected bool isScrollPressed;

        /// <summary>
        /// 座標ズレ
        /// </summary>
        protected Point offsetPoint;

        /// <summary>
        /// スクロール位置
        /// </summary>
        protected double currentRate;

        /// <summary>
        /// 移動時に発火するイベント
        /// </summary>
        public void OnMove()
        {
            // Reports the current rate in the range 0 to 1.
            if (ScrollMoved != null)
            {
                CustomScrollMovedEventArgs e = new CustomScrollMovedEventArgs(this.currentRate);
                ScrollMoved(this, e);
            }
        }

        /// <summary>
        /// スクロール位置を設定
        /// </summary>
        /// <param name="rate">0 - 1</param>
        public void SetScroll(double rate)
        {
            // Out-of-range input is clamped, e.g. 1.3 becomes 1 and -0.2 becomes 0; NaN, from a
            // drag with no free travel, becomes 0.
            if (rate < 0 || double.IsNaN(rate))
            {
                rate = 0;
            }
            if (rate > 1)
            {
                rate = 1;
            }
            this.currentRate = rate;
            this.UpdateScroll();
        }

        /// <summary>
        /// スクロール位置の設定
        /// </summary>
        private void UpdateScroll()
        {
            // Uses the laid-out panel size, so the result depends on layout having run.
            FrameworkElement panel = this.GetMousePanel();
            FrameworkElement scrollbar = this.GetScrollBar();
            if (this.isVertical)
            {
                this.GetScrollBarTranslate().Y = CalcPosition(panel.ActualHeight, scrollbar.Height);
            }
            else
            {
                this.GetScrollBarTranslate().X = CalcPosition(panel.ActualWidth, scrollbar.Width);
            }
        }

        /// <summary>
        /// 全体サイズと表示サイズからスクロール位置を計算します
        /// </summary>
        /// <param name="contentSize"></param>
        /// <param name="viewSize"></param>
        /// <returns></returns>
        public double CalcPosition(double contentSize, double viewSize)
        {
            // Offset along the free travel, e.g. panel 200, thumb 40, rate 0.5 gives (200 - 40) *
            // 0.5 = 80.
            return (contentSize - viewSize) * this.currentRate;
        }

        /// <summary>
        /// スクロール部分のサイズを設定します
        /// </summary>
        /// <param name="contentSize"></param>
        /// <param name="viewSize"></param>
        public void SetScrollAreaSize(double contentSize, double viewSize)
        {
            // Only content smaller than the view hides the bar; equal sizes keep it shown with a
            // full-length thumb.
            if (contentSize < viewSize)
            {
                // サイズが大きい場合は非表示
                this.Visibility = Visibility.Hidden;
                return;
            }
            
            // サイズ設定
            this.Visibility = Visibility.Visible;
            FrameworkElement scrollbar = this.GetScrollBar();
            if (this.isVertical)
            {
                // Thumb length follows the visible share, e.g. bar 200 high, view 300, content 600
                // gives a 100-high thumb.
                scrollbar.Height = this.ActualHeight * viewSize / contentSize;
            }
            else
            {
                scrollbar.Width = this.ActualWidth * viewSize / contentSize;
            }
        }

        /// <summary>
        /// スクロールバーを取得します
        /// </summary>
        /// <returns></returns>
        protected FrameworkElement GetScrollBar()
        {
            return FindName("scrollBar") as FrameworkElement;
        }

        /// <summary>
        /// スクロールバーの現在位置を取得します
        /// </summary>
        /// <returns></returns>
        protected TranslateTransform GetScrollBarTranslate()
        {
            return FindName("ScrollTranslate") as TranslateTransform;
        }

        /// <summary>
        /// マウス操作用パネルを取得します
        /// </summary>
        /// <returns></returns>
        protected FrameworkElement GetMousePanel()
        {
            return FindName("pnlMouseEvent") as FrameworkElement;
        }

        /// <summary>
        /// パネルクリック時の処理を定義します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnlMouseEvent_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.isScrollPressed)
            {
                this.isScrollPressed = true;
                // Press position relative to the thumb, so the thumb keeps the same grab point
                // under the pointer while dragging.
                this.offsetPoint = e.GetPosition(GetScrollBar());
                ((FrameworkElement)sender).CaptureMouse();
                // Marked handled with the mouse captured, so moves keep arriving outside the bar
                // and the bubbling down handler is not reached.
                e.Handled = true;
            }
        }

        /// <summary>
        /// パネルドラッグ時の処理を定義します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnlMouseEvent_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 今はドラッグのみで処理する
            // 座標指定はドロップ時に変更
        }

        /// <summary>
        /// ボタンドラッグ時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnlMouseEvent_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isScrollPressed)
            {
                // Worked case: pointer y 130, grab offset 10, panel 200, thumb 40 gives (130 - 10)
                // / (200 - 40) = 0.75.
                Point point = e.GetPosition(this);
                double x = point.X - offsetPoint.X;
                double y = point.Y - offsetPoint.Y;

                FrameworkElement scrollbar = this.GetScrollBar();
                FrameworkElement panel = this.GetMousePanel();
                x /= panel.ActualWidth - scrollbar.Width;
                y /= panel.ActualHeight - scrollbar.Height;

                if (this.isVertical)
                {
                    this.SetScroll(y);
                }
                else
                {
                    this.SetScroll(x);
                }

                // Raised on every move while pressed, even when clamping leaves the rate
                // unchanged.
                this.OnMove();

                e.Handled = true;
            }
        }

        /// <summary>
        /// ボタンリリース時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnlMouseEvent_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isScrollPressed)
            {
                // Cleared so the next press starts a new drag with a fresh offset.
                this.isScrollPressed = false;
                ((FrameworkElement)sender).ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        /// <summary>
        /// マウスキャプチャ喪失時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnlMouseEvent_LostMouseCapture(object sender, MouseEventArgs e)
        {
            // A drag whose capture is lost, e.g. when the window loses focus, ends as a release
            // does, so the next press starts a new one.
            this.isScrollPressed = false;
        }
    }
}
