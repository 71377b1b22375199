/*
 * Code-behind for the lesson selection view: OK and Cancel close the hosting window by setting its
 * DialogResult to true or false.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View.Select
{
    /// <summary>
    /// 授業選択画面。DataContext は SelectMainViewModel。
    /// </summary>
    public partial class SelectMain : UserControl
    {
        public SelectMain()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // WPF accepts DialogResult only on a window opened with ShowDialog; setting it closes
            // that window, and ShowDialog returns this value.
            Window.GetWindow(this).DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).DialogResult = false;
        }
    }
}
