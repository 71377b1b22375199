/*
 * Code-behind for the subject edit view; it only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;
using QualaTo.xSyncClassroom.Host.ClassSelect.Utility.Log;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View.Edit
{
    /// <summary>
    /// SubjectEdit.xaml の相互作用ロジック
    /// </summary>
    public partial class SubjectEdit : UserControl
    {
        public SubjectEdit()
        {
            // Builds the controls declared in the XAML, so it must run before they are used.
            InitializeComponent();
        }
    }
}
