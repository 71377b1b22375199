using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// Base of the dialogs: a borderless window shown modally with ShowDialog, standing at
    /// TopmostLevel 1 (confirmation dialogs), and ended by HideProc.
    /// </summary>
    public class DialogWindowBase : WindowBase
    {
        public DialogWindowBase() : base()
        {
            TopmostLevel = 1;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Before the window loads, a ContentRoot panel without a size of its own (a Canvas) takes
        /// the size of its content, and the window that of the ContentRoot. The content keeps the
        /// width it was measured at, as the Canvas would let it grow with long input.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            Panel contentRoot = FindName(CONTENTROOT_NAME) as Panel;
            if (contentRoot != null && contentRoot.Children.Count > 0 && double.IsNaN(contentRoot.Width))
            {
                UIElement content = contentRoot.Children[0];
                content.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                FrameworkElement element = content as FrameworkElement;
                if (element != null)
                {
                    element.Width = content.DesiredSize.Width - element.Margin.Left - element.Margin.Right;
                }
                contentRoot.Width = content.DesiredSize.Width;
                contentRoot.Height = content.DesiredSize.Height;
                Width = contentRoot.Width;
                Height = contentRoot.Height;
            }
        }

        /// <summary>
        /// Ends the dialog, so that ShowDialog returns.
        /// </summary>
        public void HideProc()
        {
            Close();
        }
    }
}
