/*
 * Code-behind for the class and student editing view; it only loads its XAML and adds no handlers.
 */
using System.Windows.Controls;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View.Edit
{
    /// <summary>
    /// クラス・生徒編集画面。DataContext は EditMainViewModel。
    /// </summary>
    public partial class ClassEdit : UserControl
    {
        public ClassEdit()
        {
            InitializeComponent();
        }
    }
}
