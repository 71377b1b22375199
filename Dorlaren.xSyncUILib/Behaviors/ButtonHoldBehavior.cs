/*
 * Raises Detected when a button is held down, by mouse or touch, for the length set in TimeSpan,
 * and can also disable the button at that moment. A press restarts one DispatcherTimer, and a
 * release or leave stops it, so Detected fires only if a press lasts a full interval. With
 * DisableOnDetect set, the tick saves any IsEnabled binding before disabling the button. The next
 * release or leave then restores that binding, or re-enables the button directly when it had none.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace Dorlaren.xSyncUILib.Behaviors
{
    public class ButtonHoldBehavior : Behavior<ButtonBase>
    {
        /// <summary>
        /// One timer serves every press; it is restarted on each down and stopped on up, leave,
        /// tick and detach.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// IsEnabled binding saved at detection; it is non-null only between a tick with
        /// DisableOnDetect and the next release or leave.
        /// </summary>
        private BindingExpression bindingBackup;

        /// <summary>
        /// Hold length; it is copied into the timer's interval on each press, so a change applies
        /// from the next press on.
        /// </summary>
        public TimeSpan TimeSpan { get; set; }

        public event EventHandler<EventArgs> Detected;

        /// <summary>
        /// When true, the tick disables the button after Detected has been raised.
        /// </summary>
        public bool DisableOnDetect { get; set; }

        public ButtonHoldBehavior()
        {
            timer = new DispatcherTimer();
            timer.Tick += new EventHandler(timer_Tick);
        }

        protected override void OnAttached()
        {
            AssociatedObject.TouchLeave += new EventHandler<TouchEventArgs>(AssociatedObject_TouchLeave);
            AssociatedObject.PreviewTouchDown += new EventHandler<TouchEventArgs>(AssociatedObject_TouchDown);
            AssociatedObject.TouchUp += new EventHandler<TouchEventArgs>(AssociatedObject_TouchUp);
            AssociatedObject.MouseLeave += new MouseEventHandler(AssociatedObject_MouseLeave);
            // PreviewMouseDown fires for any mouse button, so every button press starts timing;
            // for release, only the left-button up is subscribed.
            AssociatedObject.PreviewMouseDown += new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonDown);
            AssociatedObject.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonUp);
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            // A hold still timing at detach raises nothing afterwards.
            timer.Stop();
            AssociatedObject.TouchLeave -= new EventHandler<TouchEventArgs>(AssociatedObject_TouchLeave);
            AssociatedObject.PreviewTouchDown -= new EventHandler<TouchEventArgs>(AssociatedObject_TouchDown);
            AssociatedObject.TouchUp -= new EventHandler<TouchEventArgs>(AssociatedObject_TouchUp);
            AssociatedObject.MouseLeave -= new MouseEventHandler(AssociatedObject_MouseLeave);
            AssociatedObject.PreviewMouseDown -= new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonDown);
            AssociatedObject.PreviewMouseLeftButtonUp -= new MouseButtonEventHandler(AssociatedObject_MouseLeftButtonUp);
        }

        protected virtual void OnButtonHoldDetected(EventArgs e)
        {
            if (Detected != null)
            {
                Detected(this, e);
            }
        }

        private void AssociatedObject_TouchLeave(object sender, TouchEventArgs e)
        {
            OnLeave();
        }

        private void AssociatedObject_MouseLeave(object sender, MouseEventArgs e)
        {
            OnLeave();
        }

        private void AssociatedObject_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnUp();
        }

       private void AssociatedObject_TouchUp(object sender, TouchEventArgs e)
        {
            OnUp();
        }

        private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnDown();
        }

        private void AssociatedObject_TouchDown(object sender, TouchEventArgs e)
        {
            OnDown();
        }

        /// <summary>
        /// 指定のホールド時間だけ押下を続けると，Detected イベントを発生させる
        /// </summary>
        private void OnDown()
        {
            timer.Interval = TimeSpan;
            // Stopping before Start makes a repeated press count its hold from zero again instead
            // of from the earlier press.
            if (timer.IsEnabled)
            {
                timer.Stop();
            }
            timer.Start();
        }

        private void OnUp()
        {
            if (timer != null)
            {
                timer.Stop();
            }
            // SetBinding is needed because the tick's assignment IsEnabled = false replaced the
            // binding with a local value.
            if (bindingBackup != null)
            {
                AssociatedObject.SetBinding(System.Windows.Controls.Primitives.ButtonBase.IsEnabledProperty, bindingBackup.ParentBinding);
                bindingBackup = null;
            }
            else
            {
                // Without a saved binding, the button is re-enabled only when IsEnabled is not
                // bound, so a bound value is left to its source.
                if (this.AssociatedObject.GetBindingExpression(System.Windows.Controls.Primitives.ButtonBase.IsEnabledProperty) == null)
                {
                    this.AssociatedObject.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Same steps as OnUp, run when the pointer or touch leaves the button, so moving off it
        /// cancels a pending hold.
        /// </summary>
        private void OnLeave()
        {
            if (timer.IsEnabled)
            {
                timer.Stop();
            }
            if (bindingBackup != null)
            {
                AssociatedObject.SetBinding(System.Windows.Controls.Primitives.ButtonBase.IsEnabledProperty, bindingBackup.ParentBinding);
                bindingBackup = null;
            }
            else
            {
                if (this.AssociatedObject.GetBindingExpression(System.Windows.Controls.Primitives.ButtonBase.IsEnabledProperty) == null)
                {
                    this.AssociatedObject.IsEnabled = true;
                }
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopped first so a single hold raises Detected once rather than once per interval.
            timer.Stop();
            OnButtonHoldDetected(e);
            if (DisableOnDetect)
            {
                // Captured before the local assignment below, which would otherwise discard the
                // binding; null when IsEnabled was not bound.
                bindingBackup = AssociatedObject.GetBindingExpression(System.Windows.Controls.Primitives.ButtonBase.IsEnabledProperty);
                AssociatedObject.IsEnabled = false;
            }
        }
    }
}
