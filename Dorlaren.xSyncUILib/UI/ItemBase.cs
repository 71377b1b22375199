/*
 * Turns left-button mouse events on a user control into tap, double-tap, down, hold and leave
 * events. Button-down records the press point and starts a hold timer. Moving beyond a 20-unit
 * radius cancels the press and classifies the drag as Hold or Leave by its direction. Button-up
 * raises Tapped and may open a short double-tap window. The isTouchDown, isDoubleTouch and
 * touchDownPoint fields carry state between handlers, and the timers clear it when they expire.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Dorlaren.xSyncUILib.Utility;

using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    public class ItemBase : UserControl
    {
        /// <summary>
        /// HoldTime and DoubleTappedTime are copied into the timers by the constructor, so later
        /// changes affect only controls created afterwards; DoubleTappedRange is read on every
        /// press and release.
        /// </summary>
        public static TimeSpan HoldTime = TimeSpan.FromMilliseconds(200);
        public static double DoubleTappedRange = 20;
        public static TimeSpan DoubleTappedTime = TimeSpan.FromMilliseconds(200);
        private DispatcherTimer holdTimer;
        private DispatcherTimer doubleTappedTimer;

        protected TextBox editText;

        /// <summary>
        /// Selects which drag direction counts as Hold rather than Leave; the constructor sets
        /// Vertical.
        /// </summary>
        public enum DRAG_ORIENTATION { None, Horizontal, Vertical }
        public DRAG_ORIENTATION DragOrientation { get; set; }

        public event EventHandler<MouseButtonEventArgs> Tapped;
        protected virtual void OnTapped(MouseButtonEventArgs e)
        {
            if(null != Tapped)
            {
                Tapped(this, e);
            }
        }

        public event EventHandler<MouseButtonEventArgs> DoubleTapped;
        protected virtual void OnDoubleTapped(MouseButtonEventArgs e)
        {
            if (null != DoubleTapped)
            {
                DoubleTapped(this, e);
            }
        }

        public event EventHandler<MouseButtonEventArgs> Down;
        protected virtual void OnDown(MouseButtonEventArgs e)
        {
            if(null != Down)
            {
                Down(this, e);
            }
        }

        public event EventHandler<MouseEventArgs> Leave;
        protected virtual void OnLeave(MouseEventArgs e)
        {
            if(null != Leave)
            {
                Leave(this, e);
            }
        }

        public event EventHandler<EventArgs> Hold;
        protected virtual void OnHold(EventArgs e)
        {
            if(null != Hold)
            {
                Hold(this, e);
            }
        }

        /// <summary>
        /// When false, the hold timer still ticks but raises nothing and leaves the press active.
        /// </summary>
        public bool UseHold { get; set; } = true;

        public ItemBase()
        {
            this.RenderTransformOrigin = new Point(0.5, 0.5);

            this.Unloaded += ItemBase_Unloaded;

            DragOrientation = DRAG_ORIENTATION.Vertical;

            this.MouseLeftButtonDown += ItemBase_MouseLeftButtonDown;
            this.MouseMove += ItemBase_MouseMove;
            this.MouseLeftButtonUp += ItemBase_MouseLeftButtonUp;
            this.MouseLeave += ItemBase_MouseLeave;

            holdTimer = new DispatcherTimer();
            // A new DispatcherTimer starts with a zero Interval, so adding HoldTime yields exactly
            // HoldTime.
            holdTimer.Interval += HoldTime;
            holdTimer.Tick += holdTimer_Tick;

            doubleTappedTimer = new DispatcherTimer();
            doubleTappedTimer.Interval += DoubleTappedTime;
            doubleTappedTimer.Tick += doubleTappedTimer_Tick;
        }

        /// <summary>
        /// Returns early when the helper check fails. Otherwise it stops both timers and detaches
        /// the handlers, and nulling the event fields drops every subscriber.
        /// </summary>
        protected virtual void ItemBase_Unloaded(object sender, RoutedEventArgs e)
        {
            if (!WPFHelper.CheckControlUnloaded(sender)) return;

            holdTimer.Stop();
            doubleTappedTimer.Stop();

            this.MouseLeftButtonDown -= ItemBase_MouseLeftButtonDown;
            this.MouseMove -= ItemBase_MouseMove;
            this.MouseLeftButtonUp -= ItemBase_MouseLeftButtonUp;
            this.MouseLeave -= ItemBase_MouseLeave;

            Tapped = null;
            DoubleTapped = null;
            Down = null;
            Leave = null;
            Hold = null;
        }

        #region timer event

        /// <summary>
        /// Runs once HoldTime passes after a press with no release, leave or out-of-range move.
        /// Clearing isTouchDown before OnHold means the later button-up raises no Tapped.
        /// </summary>
        private void holdTimer_Tick(object sender, EventArgs e)
        {
            holdTimer.Stop();

            if(!UseHold) return;

            //設定可能Disable hold功能
            isTouchDown = false;
            OnHold(EventArgs.Empty);
        }

        /// <summary>
        /// Closes the double-tap window that button-up opened.
        /// </summary>
        private void doubleTappedTimer_Tick(object sender, EventArgs e)
        {
            doubleTappedTimer.Stop();
            isDoubleTouch = false;
        }

        #endregion timer event

        #region pen/touch/mouse event

        private const double tappedRange = 20;
        private bool isTouchDown;
        private Point touchDownPoint;
        private bool isDoubleTouch;

        /// <summary>
        /// A press landing within DoubleTappedRange of the previous down point while the window is
        /// open raises DoubleTapped and skips Down and the hold timer. Any other press records a
        /// new down point, starts the hold timer and raises Down. A press while already down is
        /// only marked handled.
        /// </summary>
        private void ItemBase_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!isTouchDown)
            {
                //雙點可能性關閉
                doubleTappedTimer.Stop();

                var nowPoint = new Vector(e.GetPosition(this).X, e.GetPosition(this).Y);
                var touchDown = new Vector(touchDownPoint.X, touchDownPoint.Y);

                if (isDoubleTouch && IsTappedRange(touchDown, nowPoint, DoubleTappedRange))
                {
                    isDoubleTouch = false;
                    OnDoubleTapped(e);
                    e.Handled = true;
                    return;
                }

                isTouchDown = true;
                touchDownPoint = e.GetPosition(this);

                holdTimer.Start();

                OnDown(e);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Moves within tappedRange of the down point do nothing; beyond it the press is cancelled
        /// and the drag classified. A drag of (30, 10) under Vertical gives 10/30 ≈ 0.33, not above
        /// 0.5, so Leave is raised; under Horizontal it gives 30/10 = 3, so Hold is raised.
        /// </summary>
        private void ItemBase_MouseMove(object sender, MouseEventArgs e)
        {
            if (isTouchDown)
            {
                var touchDown = new Vector(touchDownPoint.X, touchDownPoint.Y);
                var nowPoint = new Vector(e.GetPosition(this).X, e.GetPosition(this).Y);
                if (!IsTappedRange(touchDown, nowPoint))
                {
                    holdTimer.Stop();
                    doubleTappedTimer.Stop();

                    isTouchDown = false;
                    isDoubleTouch = false;

                    bool isHoldAction = false;
                    Vector dragVector = nowPoint - touchDown;
                    switch (DragOrientation)
                    {
                        case DRAG_ORIENTATION.Horizontal:
                            // A zero Y component divides to positive infinity, which counts as a
                            // hold.
                            isHoldAction = Math.Abs(dragVector.X) / Math.Abs(dragVector.Y) > 0.5f;
                            break;
                        case DRAG_ORIENTATION.Vertical:
                            isHoldAction = Math.Abs(dragVector.Y) / Math.Abs(dragVector.X) > 0.5f;
                            break;
                        case DRAG_ORIENTATION.None:
                            isHoldAction = false;
                            break;
                        default:
                            isHoldAction = false;
                            break;
                    }

                    if (isHoldAction)
                    {
                        OnHold(e);
                    }
                    else
                    {
                        OnLeave(e);
                    }
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Every release of an active press raises Tapped, including the first tap of a double tap.
        /// A release within DoubleTappedRange of the down point opens the double-tap window when
        /// none is open; otherwise the flag is cleared.
        /// </summary>
        private void ItemBase_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isTouchDown)
            {
                holdTimer.Stop();
                doubleTappedTimer.Stop();
                isTouchDown = false;

                var nowPoint = new Vector(e.GetPosition(this).X, e.GetPosition(this).Y);
                var touchDown = new Vector(touchDownPoint.X, touchDownPoint.Y);

                //判斷是否雙點
                if (!isDoubleTouch && IsTappedRange(touchDown, nowPoint, DoubleTappedRange))
                {
                    doubleTappedTimer.Start();
                    isDoubleTouch = true;
                }
                else
                {
                    isDoubleTouch = false;
                }

                OnTapped(e);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Cancels the hold timer and raises Leave, but leaves the double-tap window running.
        /// </summary>
        private void ItemBase_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isTouchDown)
            {
                holdTimer.Stop();
                isTouchDown = false;

                OnLeave(e);
            }
            e.Handled = true;
        }

        #endregion pen/touch/mouse event

        private bool IsTappedRange(Vector touchDownPoint, Vector nowPoint)
        {
            return IsTappedRange(touchDownPoint, nowPoint, tappedRange);
        }

        /// <summary>
        /// The bound is inclusive: a point exactly tappedRange away still counts as in range.
        /// </summary>
        private bool IsTappedRange(Vector touchDownPoint, Vector nowPoint, double tappedRange)
        {
            var dis = CalculateHelper.CalculateDistance(touchDownPoint, nowPoint);
            if (dis > tappedRange) return false;
            return true;
        }
    }
}
