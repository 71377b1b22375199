/*
 * Turns off the stylus press-and-hold gesture and the focus rectangle. Right- and middle-button
 * presses are marked handled in the preview stage, so the box never toggles on them.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// A check box that ignores non-left mouse buttons.
    /// </summary>
    public class CustomCheckBox : CheckBox
    {
        public CustomCheckBox()
        {
            Stylus.SetIsPressAndHoldEnabled(this, false);
            FocusVisualStyle = null;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                e.Handled = true;
            }
            base.OnPreviewMouseDown(e);
        }
    }
}
