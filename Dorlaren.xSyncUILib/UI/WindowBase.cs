/*
 * Window that scales its content by the primary monitor's adjustment scale and can optionally be
 * dragged with the left mouse button. On Loaded it applies the shared ScaleTransform to an element
 * named ScalePanel, sizes the window to its unscaled design size times the scale, and centres it
 * on the primary screen. A drag runs through DragMoveInit, DragMoveStart, DragMoveUpdate and
 * DragMoveEnd, driven by the mouse overrides while the mouse is captured.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncUILib.UI {
	/// <summary>
	///     拡縮対応の Window
	/// </summary>
	/// <seealso cref="MessageHookWindow" />
	public class WindowBase : MessageHookWindow {

        public bool UseScaling = true;

        public bool UseDragMove;

        #region Protected Field
        /// <summary>以下の名前のオブジェクトはスケーリング対象</summary>
        protected const string SCALEPANEL_NAME = "ScalePanel";
		/// <summary>以下の名前のオブジェクトは Widht-Height を参照する。</summary>
		protected const string CONTENTROOT_NAME = "ContentRoot"; 
		#endregion
		#region Private Field

		/// <summary> 現状の拡縮の比率</summary>
		protected ScaleTransform ScaleTransform = new ScaleTransform();

		/// <summary> スケール設定が無い場合にデフォルトで利用する Width </summary>
		private double DefaultWidth; 
        /// <summary> スケール設定が無い場合にデフォルトで利用する Height</summary>
        private double DefaultHeight;

        private bool isDrag = false;
        private bool isDragMove = false;

        /// <summary>
        /// NaN until the first drag; DragMoveInit fills this and startOffset with the cursor
        /// position and window origin.
        /// </summary>
        private Point startPoint = new Point(Double.NaN,Double.NaN);
        private Point startOffset = new Point(Double.NaN, Double.NaN);

        #endregion

        #region Constractor
        /// <summary>
        ///     デフォルト コンストラクタ
        /// </summary>
        public WindowBase() : base() {
			// Sets the scale early so it is already in place; the Loaded handler calls it again
			// before sizing.
			UpdateScale();

			Loaded += WindowBase_Loaded;
		}
		#endregion

        #region EventHandler
        /// <summary>
        ///     ロードイベント
        ///         ScalePanel の拡縮率をマスタ設定から取り込んで設定する。
        /// </summary>
        private void WindowBase_Loaded(object sender,
		                               RoutedEventArgs e) {
			if(this.UseScaling) {
				var scale = this.FindName(SCALEPANEL_NAME) as FrameworkElement;
				if(scale != null)
					scale.RenderTransform = this.ScaleTransform;

				// The design size is ContentRoot's laid-out size; without that element the
				// window's own Width and Height are used, unless a size is already stored.
				var contentRoot = this.FindName(CONTENTROOT_NAME) as FrameworkElement;
				if(contentRoot != null) {
					DefaultWidth = contentRoot.ActualWidth;
					DefaultHeight = contentRoot.ActualHeight;
				} else {
					if(Double.IsNaN(DefaultWidth) ||
					   DefaultWidth == 0)
						DefaultWidth = this.Width;
					if(Double.IsNaN(DefaultHeight) ||
					   DefaultHeight == 0)
						DefaultHeight = this.Height;
				}
				UpdateScale();

				// E.g. a design size of 800 by 600 at scale 1.5 gives a 1200 by 900 window.
				this.Width = DefaultWidth * ScaleTransform.ScaleX;
				this.Height = DefaultHeight * ScaleTransform.ScaleY;
			}

			// Centring runs whether or not scaling is used.
			SetLocationCenter();
		}
        #endregion

        #region マウス系イベント
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
            if (!isDrag && UseDragMove) {
                isDrag = true;
                DragMoveInit();
                DragMoveStart();
                // Capture keeps move and up messages arriving while the cursor is outside the
                // window.
                CaptureMouse();
            }
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (isDrag && UseDragMove) {
                if (e.LeftButton == MouseButtonState.Pressed)
                    DragMoveUpdate();
                else {
                    DragMoveEnd();
                    ReleaseMouseCapture();
                    isDrag = false;
                }
            } 
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
            if (isDrag && UseDragMove) {
                DragMoveEnd();
                ReleaseMouseCapture();
                isDrag = false;
            }
            base.OnMouseLeftButtonUp(e);
        }
        #endregion

        #region Operation Monitor Scale
        /// <summary> スケールの更新</summary>
        protected virtual void UpdateScale() {
			var scale = MonitorHelper.Primary.GetAdjustmentScale();
			// A non-positive scale is ignored and the previous factor stays, which is 1 for a new
			// ScaleTransform.
			if(scale <= 0)
				return;
			ScaleTransform.ScaleX = scale;
			ScaleTransform.ScaleY = scale; 
		} 

		/// <summary> Window の位置を画面中心に設定する。</summary>
		private void SetLocationCenter() {
			// Uses the primary screen size, e.g. a screen 1920 wide and a window 1200 wide give
			// Left 360.
			Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
			Top = (SystemParameters.PrimaryScreenHeight - this.Height) / 2;
		}
        #endregion

        #region Operation MoveWindow

        protected bool DragMoveInit() {
            bool result = false;

            // Does nothing during a drag, so the anchor points stay those taken when it started.
            if (isDragMove)
                return result;

            startPoint = MonitorHelper.GetCursorPointForWpfWindow(this);
            startOffset = new Point(Left, Top);
            
            return result;
        }

        protected bool DragMoveStart() {
            bool result = false;
            if (!isDragMove) {
                this.isDragMove = true;

                result = true;
            }
            return result;
        }

        protected bool DragMoveUpdate() {
            bool result = false;
            if (isDragMove)
            {
                var newPoint = MonitorHelper.GetCursorPointForWpfWindow(this);

                // Moves the window by the cursor's travel since the start: cursor (100,100) to
                // (130,90) with start origin (50,40) gives Left 80, Top 30.
                Left = startOffset.X + (newPoint.X - startPoint.X);
                Top  = startOffset.Y + (newPoint.Y - startPoint.Y);
                result = true;
            }
            return result;
        }

        protected bool DragMoveEnd() {
            bool result = false;
            if (isDragMove) {
                isDragMove = false;
                result = true;
            }
            return result;
        }

        #endregion
    }
}
