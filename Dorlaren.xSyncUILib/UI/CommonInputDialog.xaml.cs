using System.Windows;
using System.Windows.Input;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// The input dialog: one row per item of its CommonInputDialogViewModel. What is typed or
    /// chosen is written back to the items.
    /// </summary>
    public partial class CommonInputDialog : DialogWindowBase
    {
        /// <summary>
        /// True once OK is pressed.
        /// </summary>
        private bool isOk;

        public CommonInputDialog(CommonInputDialogViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// The dialog keeps the size of its content.
        /// </summary>
        protected override void UpdateScale()
        {
        }

        /// <summary>
        /// Shows the dialog; true when it is closed with OK.
        /// </summary>
        public static bool ShowDialog(CommonInputDialogViewModel viewModel)
        {
            CommonInputDialog dialog = new CommonInputDialog(viewModel);
            dialog.ShowDialog();
            return dialog.isOk;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            isOk = true;
            HideProc();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            isOk = false;
            HideProc();
        }

        private void Base_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                btnCancel_Click(null, null);
            }
        }
    }
}
