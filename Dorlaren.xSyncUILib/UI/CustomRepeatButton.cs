/*
 * Extends RepeatButton with a simplified press model: only the left button presses, releasing
 * while still pressed calls OnClick, and leaving the button cancels the press. The constructor
 * turns off press-and-hold and the dotted focus outline. Unlike CustomRadioButton, it has no
 * scroll hand-off and no click throttling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
	public class CustomRepeatButton : RepeatButton
	{
		public CustomRepeatButton()
		{
			Stylus.SetIsPressAndHoldEnabled(this, false);
			//關閉RepeatButton被選取時的虛線狀況
			FocusVisualStyle = null;
		}

		#region mouse and touch

		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			if (e.ChangedButton != MouseButton.Left)
			{
				// Marking non-left presses handled in the preview phase keeps right and middle
				// clicks from pressing the button.
				e.Handled = true;
			}
			base.OnPreviewMouseDown(e);
		}
		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			if (!this.IsPressed)
			{
				this.IsPressed = true;
			}
			base.OnMouseDown(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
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
			this.IsPressed = false;
			base.OnMouseLeave(e);
		}
		#endregion
	}
}
