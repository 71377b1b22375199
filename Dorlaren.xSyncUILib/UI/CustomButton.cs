using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// A button that ignores non-left mouse buttons and stops pressing when the pointer leaves.
    /// </summary>
    public class CustomButton : Button
    {
        public CustomButton()
        {
            // Stops a held stylus or touch from being turned into a right click.
            Stylus.SetIsPressAndHoldEnabled(this, false);
            FocusVisualStyle = null;
        }

        #region mouse and touch

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                e.Handled = true;
            }
            base.OnPreviewMouseDown(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // A release outside the button does not click.
            this.IsPressed = false;
            base.OnMouseLeave(e);
        }
        #endregion
    }
}
