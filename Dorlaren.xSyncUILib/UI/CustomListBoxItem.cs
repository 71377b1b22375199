/*
 * List item that selects itself on a single-finger tap. A tap is a touch that starts with no other
 * touch down on the item and does not move more than 20 units from its start point. Points are
 * measured against the nearest logical ScrollViewer ancestor. Down points are kept per touch
 * device id and removed only in OnTouchLeave.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    public class CustomListBoxItem : ListBoxItem
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CustomListBoxItem()
        {
            // IsManipulationEnabled lets touch take part in manipulation, and the null focus style
            // removes the focus rectangle.
            Stylus.SetIsPressAndHoldEnabled(this, false);
            this.IsManipulationEnabled = true;
            this.FocusVisualStyle = null;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
        }

        private Dictionary<int, Point> downPoint = new Dictionary<int, Point>();

        private Point GetTouchPoint(TouchDevice device)
        {
            return device.GetTouchPoint(WPFHelper.FindLogicalParent<ScrollViewer>(this)).Position;
        }

        private bool isTap;

        protected override void OnTouchDown(TouchEventArgs e)
        {
            // A second finger landing while one is still tracked cancels the tap for the whole
            // gesture.
            if (downPoint.Count == 0)
            {
                isTap = true;
            }
            else
            {
                isTap = false;
            }
            downPoint[e.TouchDevice.Id] = GetTouchPoint(e.TouchDevice);
            base.OnTouchDown(e);
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            if (isTap && downPoint.ContainsKey(e.TouchDevice.Id))
            {
                var downPoint = this.downPoint[e.TouchDevice.Id];
                var current = GetTouchPoint(e.TouchDevice);

                // Moving past 20 units counts as a drag or scroll, not a tap, so the item is not
                // selected on release.
                if (Utility.CalculateHelper.CalculateDistance(downPoint, current) > 20)
                {
                    isTap = false;
                }
            }
            base.OnTouchMove(e);
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            if (isTap)
            {
                isTap = false;
                // Marking Handled keeps the ListBox from also acting on this touch up.
                this.IsSelected = true;
                e.Handled = true;
            }
            base.OnTouchUp(e);
        }

        protected override void OnTouchLeave(TouchEventArgs e)
        {
            // This is the only place entries leave the dictionary, which keeps downPoint.Count
            // correct for the next OnTouchDown.
            if (downPoint.ContainsKey(e.TouchDevice.Id))
            {
                downPoint.Remove(e.TouchDevice.Id);
            }
            isTap = false;

            base.OnTouchLeave(e);
        }
    }
}
