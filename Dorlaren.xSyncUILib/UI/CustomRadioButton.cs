/*
 * Extends RadioButton with image, title and per-state background brush properties, and replaces
 * the usual press handling so a press works inside a scrolling container. On Loaded it stores a
 * scrolling ancestor. The touch and mouse handlers record where a press began; once the pointer
 * moves past the scroll threshold, they cancel the press and hand capture to that ancestor, so the
 * gesture scrolls instead of selecting. A press released without that hand-off calls OnClick,
 * which lets at most one click through per CLICK_INTERVAL window, using clickTimer and
 * enableClick.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Dorlaren.xSyncUILib.Utility;

using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.UI
{
	public class CustomRadioButton : RadioButton
	{
		#region Dependency Properties

		/// <summary>
		/// 未選定Image來源檔
		/// </summary>
		public BitmapSource ImageSource
		{
			get
			{
				return GetValue(ImageSourceProperty) as BitmapSource;
			}
			set
			{
				SetValue(ImageSourceProperty, value);
			}
		}
		/// <summary>
		/// Every property in this region, including Title, is registered with a null default, so
		/// each stays null until it is set.
		/// </summary>
		public static DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(BitmapSource), typeof(CustomRadioButton), new PropertyMetadata(null));

		/// <summary>
		/// Disable Image來源檔
		/// </summary>
		public BitmapSource DisableImageSource
		{
			get
			{
				return GetValue(DisableImageSourceProperty) as BitmapSource;
			}
			set
			{
				SetValue(DisableImageSourceProperty, value);
			}
		}
		public static DependencyProperty DisableImageSourceProperty = DependencyProperty.Register("DisableImageSource", typeof(BitmapSource), typeof(CustomRadioButton), new PropertyMetadata(null));

		/// <summary>
		/// Active Image來源檔
		/// </summary>
		public BitmapSource ActiveImageSource
		{
			get
			{
				return GetValue(ActiveImageSourceProperty) as BitmapSource;
			}
			set
			{
				SetValue(ActiveImageSourceProperty, value);
			}
		}
		public static DependencyProperty ActiveImageSourceProperty = DependencyProperty.Register("ActiveImageSource", typeof(BitmapSource), typeof(CustomRadioButton), new PropertyMetadata(null));


		/// <summary>
		/// 按鈕內文
		/// </summary>
		public string Title
		{
			get
			{
				// A value that is not a string reads back as null because of the as cast.
				return GetValue(TitleProperty) as string;
			}
			set
			{
				SetValue(TitleProperty, value);
			}
		}
		public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CustomRadioButton), new PropertyMetadata(null));


		/// <summary>
		/// 按鈕底色Normal狀態的底色(沒被選擇)
		/// </summary>
		public Brush NormalBackgroundColor
		{
			get
			{
				return GetValue(NormalBackgroundColorProperty) as Brush;
			}
			set
			{
				SetValue(NormalBackgroundColorProperty, value);
			}
		}
		public static DependencyProperty NormalBackgroundColorProperty = DependencyProperty.Register("NormalBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));



		/// <summary>
		/// 按鈕底色MouseOver狀態的底色(沒被選擇)
		/// </summary>
		public Brush MouseOverBackgroundColor
		{
			get
			{
				return GetValue(MouseOverBackgroundColorProperty) as Brush;
			}
			set
			{
				SetValue(MouseOverBackgroundColorProperty, value);
			}
		}
		public static DependencyProperty MouseOverBackgroundColorProperty = DependencyProperty.Register("MouseOverBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));



		/// <summary>
		/// 按鈕底色Pressed狀態的底色(沒被選擇)
		/// </summary>
		public Brush PressedBackgroundColor
		{
			get
			{
				return GetValue(PressedBackgroundColorProperty) as Brush;
			}
			set
			{
				SetValue(PressedBackgroundColorProperty, value);
			}
		}
		public static DependencyProperty PressedBackgroundColorProperty = DependencyProperty.Register("PressedBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));

		/// <summary>
		/// 按鈕底色Normal狀態的底色(被選擇)
		/// </summary>
		public Brush CheckedNormalBackgroundColor
		{
			get
			{
				return GetValue(CheckedNormalBackgroundColorProperty) as Brush;
			}
			set
			{
				SetValue(CheckedNormalBackgroundColorProperty, value);
			}
		}
		public static DependencyProperty CheckedNormalBackgroundColorProperty = DependencyProperty.Register("CheckedNormalBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));



		/// <summary>
		/// 按鈕底色MouseOver狀態的底色(被選擇)
		/// </summary>
		public Brush CheckedMouseOverBackgroundColor
		{
			get
			{
				return GetValue(CheckedMouseOverBackgroundColorProperty) as Brush;
			}
			set
			{
				SetValue(CheckedMouseOverBackgroundColorProperty, value);
			}
		}
		public static DependencyProperty CheckedMouseOverBackgroundColorProperty = DependencyProperty.Register("CheckedMouseOverBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));



		/// <summary>
		/// 按鈕底色Pressed狀態的底色(被選擇)
		/// </summary>
		public Brush CheckedPressedBackgroundColor
		{
			get
			{
				return GetValue(CheckedPressedBackgroundColorProperty) as Brush;
			}
			set
			{
				SetValue(CheckedPressedBackgroundColorProperty, value);
			}
		}
		public static DependencyProperty CheckedPressedBackgroundColorProperty = DependencyProperty.Register("CheckedPressedBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));

		/// <summary>
		/// 按鈕底色Disable狀態的底色
		/// </summary>
		public Brush DisabledBackgroundColor
		{
			get
			{
				return GetValue(DisabledBackgroundColorProperty) as Brush;
			}
			set
			{
				SetValue(DisabledBackgroundColorProperty, value);
			}
		}
		public static DependencyProperty DisabledBackgroundColorProperty = DependencyProperty.Register("DisabledBackgroundColor", typeof(Brush), typeof(CustomRadioButton), new PropertyMetadata(null));

		#endregion

		/// <summary>
		/// Length in milliseconds of the window after an accepted click during which further clicks
		/// are dropped. For example, a second click 50 ms after the first is ignored, while one at
		/// 150 ms is normally accepted, because the tick has fired by then.
		/// </summary>
		const int CLICK_INTERVAL = 100;

		/// <summary>
		/// Created once in the constructor; its Tick handler is attached only while a click window
		/// is open.
		/// </summary>
		private DispatcherTimer clickTimer;
		/// <summary>
		/// True while a click may reach base.OnClick. OnClick clears it and clickTimer_Tick sets it
		/// again.
		/// </summary>
		private bool enableClick;


		public CustomRadioButton()
		{
			// Turning off press-and-hold keeps a long stylus or finger press an ordinary press
			// rather than a right-click gesture.
			Stylus.SetIsPressAndHoldEnabled(this, false);
			clickTimer = new DispatcherTimer();
			clickTimer.Interval = TimeSpan.FromMilliseconds(CLICK_INTERVAL);
			enableClick = true;

			//關閉RadioButton被選取時的虛線狀況
			FocusVisualStyle = null;
			// The scrolling ancestor can only be looked up once the control is in a visual tree,
			// so it is found on Loaded and dropped on Unloaded.
			this.Loaded += CustomRadioButton_Loaded;
			this.Unloaded += CustomRadioButton_Unloaded;
		}

		#region mouse and touch

		/// <summary>
		/// Where the current mouse press began, in this control's coordinates; OnMouseMove measures
		/// drag distance from it.
		/// </summary>
		Point _MouseStartPoint;
		/// <summary>
		/// Start point of each active touch, keyed by TouchDevice.Id, so several fingers are
		/// tracked separately. TouchStart adds an entry and TouchEnd removes it.
		/// </summary>
		Dictionary<int, Point> _TouchStartPoint = new Dictionary<int, Point>();
		private bool _isLoaded = false;
		/// <summary>
		/// Element that takes over capture when a press turns into a drag. It is null when neither
		/// lookup found anything, and then a drag never hands off.
		/// </summary>
		private FrameworkElement _scroll = null;

		private void CustomRadioButton_Loaded(object sender, RoutedEventArgs e)
		{
			// Loaded can fire more than once; the flag limits the lookup to once until Unloaded
			// clears it.
			if (!this._isLoaded)
			{
				this._isLoaded = true;
				this._scroll = WPFHelper.FindVisualParent<ScrollViewer>(this);
				if (null == this._scroll)
				{
					// Used only when no ScrollViewer is returned: the Panel lookup keyed by
					// CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL.
					this._scroll = WPFHelper.FindVisualParent<Panel>(this, CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL);
				}
				if (null != this._scroll)
				{
					System.Diagnostics.Trace.WriteLine(string.Format("CustomRadioButton, Loaded(), ScrollViewer={0} ", this._scroll.Name));
				}
			}
		}

		private void CustomRadioButton_Unloaded(object sender, RoutedEventArgs e)
		{
			this._isLoaded = false;
			this._scroll = null;
		}

		private void clickTimer_Tick(object sender, EventArgs e)
		{
			// Detaching here pairs with the attach in OnClick, so each click window adds and
			// removes one subscription.
			clickTimer.Tick -= clickTimer_Tick;
			clickTimer.Stop();
			enableClick = true;
		}

		protected override void OnTouchDown(TouchEventArgs e)
		{
			// If the scrolling ancestor already holds a touch or the mouse, a scroll is in
			// progress there, so this button neither presses nor passes the event on.
			if (null != this._scroll)
			{
				if (this._scroll.AreAnyTouchesCaptured || this._scroll.IsMouseCaptured) return;
			}
			System.Diagnostics.Trace.WriteLine("CustomRadioButton, OnTouchDown()");
			// Marking the event handled and capturing the touch keeps this finger's later move and
			// up events coming here, even if it slides off the button.
			e.Handled = true;
			this.CaptureTouch(e.TouchDevice);
			this.TouchStart(e.TouchDevice.Id, e.TouchDevice.GetTouchPoint(this).Position);
			// IsPressed is what lets OnTouchUp turn the lift into a click.
			if (!this.IsPressed)
			{
				this.IsPressed = true;
			}
			base.OnTouchDown(e);
		}
		protected override void OnTouchMove(TouchEventArgs e)
		{
			if (null != this._scroll)
			{
				if (this._scroll.AreAnyTouchesCaptured || this._scroll.IsMouseCaptured) return;
			}
			var nowPoint = e.TouchDevice.GetTouchPoint(this).Position;
			var touchId = e.TouchDevice.Id;
			// Only touches that went down on this button have a start point; any other touch goes
			// straight to the base handler.
			if (this._TouchStartPoint.ContainsKey(touchId))
			{
				Point startPoint = this._TouchStartPoint[touchId];
				var dis = CalculateHelper.CalculateDistance(startPoint, nowPoint);
				// A move past the threshold counts as a scroll. Releasing the captures raises
				// OnLostTouchCapture, which clears IsPressed and the start point. The ancestor
				// then captures the touch if it is a ScrollViewer, or the mouse otherwise.
				if (dis > CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL_THRESHOLD)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("CustomRadioButton, OnTouchMove(), {0} {1}, {2}", startPoint, nowPoint, this._scroll));
					this.ReleaseAllTouchCaptures();
					if (null != this._scroll)
					{
						if (this._scroll is ScrollViewer)
							this._scroll.CaptureTouch(e.TouchDevice);
						else
							this._scroll.CaptureMouse();
					}
				}
			}
			base.OnTouchMove(e);
		}

		protected override void OnTouchUp(TouchEventArgs e)
		{
			if (null != this._scroll)
			{
				if (this._scroll.AreAnyTouchesCaptured || this._scroll.IsMouseCaptured) return;
			}
			System.Diagnostics.Trace.WriteLine("CustomRadioButton, OnTouchUp()");
			// A click happens only while the press is still standing; a touch that left the button
			// or was dragged away selects nothing.
			if (this.IsPressed)
			{
				this.OnClick();
				this.IsPressed = false;
				this.TouchEnd(e.TouchDevice.Id);
			}
			this.ReleaseTouchCapture(e.TouchDevice);
			base.OnTouchUp(e);
		}

		protected override void OnTouchLeave(TouchEventArgs e)
		{
			if (null != this._scroll)
			{
				if (this._scroll.AreAnyTouchesCaptured || this._scroll.IsMouseCaptured) return;
			}
			System.Diagnostics.Trace.WriteLine("CustomRadioButton, OnTouchLeave()");
			// Leaving cancels the press, so lifting the finger afterwards does not click.
			this.IsPressed = false;
			this.TouchEnd(e.TouchDevice.Id);
			this.ReleaseTouchCapture(e.TouchDevice);
			base.OnTouchLeave(e);
		}

		protected override void OnLostTouchCapture(TouchEventArgs e)
		{
			// This handler has no scroll check, so every lost capture, including the release in
			// OnTouchMove, cancels the press.
			System.Diagnostics.Trace.WriteLine("CustomRadioButton, OnLostTouchCapture()");
			this.IsPressed = false;
			this.TouchEnd(e.TouchDevice.Id);
			base.OnLostTouchCapture(e);
		}

		private void TouchStart(int id, Point downPoint)
		{
			// The indexer overwrites any existing entry, so a reused device id simply gets a new
			// start point.
			this._TouchStartPoint[id] = downPoint;
		}

		private void TouchEnd(int id)
		{
			// Leave, lost capture and up can each end the same touch; the check makes later calls
			// do nothing.
			if (this._TouchStartPoint.ContainsKey(id))
			{
				this._TouchStartPoint.Remove(id);
			}
		}

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			// Right and middle presses are marked handled before the bubbling MouseDown, so only
			// the left button drives the press logic.
			if (e.ChangedButton != MouseButton.Left)
			{
				e.Handled = true;
			}
			base.OnPreviewMouseDown(e);
		}
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// While a touch is captured within this control, the touch handlers own the press and
			// mouse input is ignored.
			if (this.AreAnyTouchesCapturedWithin) return;
			if (!this.IsPressed)
			{
				this._MouseStartPoint = e.GetPosition(this);
				this.IsPressed = true;
			}
			base.OnMouseDown(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this.AreAnyTouchesCapturedWithin) return;
			// A scroll that the ancestor already holds by touch is left to it.
			if (this._scroll?.AreAnyTouchesCaptured ?? false) return;
			if (this.IsPressed)
			{
				// Without a scrolling ancestor, moving the mouse never cancels a press.
				if (null != this._scroll)
				{
					var nowPoint = e.GetPosition(this);
					Point startPoint = this._MouseStartPoint;
					var dis = CalculateHelper.CalculateDistance(startPoint, nowPoint);
					if (dis > CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL_THRESHOLD)
					{
						System.Diagnostics.Trace.WriteLine(String.Format("CustomRadioButton, OnMouseMove(), {0} {1}, {2}", startPoint, nowPoint, this._scroll));
						// IsPressed is cleared before the ancestor takes the mouse, so the coming
						// mouse up does not click.
						this.IsPressed = false;
						this._scroll.CaptureMouse();
					}
				}
			}
			base.OnMouseMove(e);
		}
		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			if (this.IsPressed)
			{
				this.OnClick();
				this.IsPressed = false;
			}
			base.OnMouseUp(e);
		}
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			// Leaving the button cancels a mouse press, so releasing outside it selects nothing.
			this.IsPressed = false;
			base.OnMouseLeave(e);
		}
		#endregion

		protected override void OnClick()
		{
			System.Diagnostics.Trace.WriteLine("CustomRadioButton, OnClick()");
			// Clicks within CLICK_INTERVAL ms of an accepted click are dropped. The timer turns
			// clicking back on.
			if (enableClick)
			{
				// Clearing the flag first also drops any click raised while base.OnClick is still
				// running.
				enableClick = false;
				clickTimer.Tick += clickTimer_Tick;
				clickTimer.Start();
				// The base RadioButton handling checks this button and raises Click.
				base.OnClick();
			}
		}
	}
}
