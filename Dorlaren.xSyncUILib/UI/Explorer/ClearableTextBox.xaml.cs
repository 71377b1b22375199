using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.UI.Explorer
{
    /// <summary>
    /// A TextBox with a small button that clears it (shown while it holds text).
    /// </summary>
    public partial class ClearableTextBox : TextBox
    {
        public ClearableTextBox()
        {
            InitializeComponent();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            Clear();
            Focus();
        }
    }
}
