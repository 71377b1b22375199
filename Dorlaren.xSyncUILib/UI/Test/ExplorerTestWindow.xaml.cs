/*
 * Test window hosting the explorer control with its tree and command views off and navigation
 * restricted; each file-open request shows the requested path in a message box.
 */
#region References

using System.Windows;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;

#endregion

namespace Dorlaren.xSyncUILib.UI.Test {
	/// <summary>
	/// Interaction logic for ExplorerTestWindow.xaml
	/// </summary>
	public partial class ExplorerTestWindow : Window {
		public static readonly bool USE_DEUBG;
		public ExplorerTestWindow() {
			InitializeComponent();

			this.Topmost = true;

			this.ControlExprorer.IsTreeViewEnabled = false;
			this.ControlExprorer.IsCommandsViewEnabled = false;
			this.ControlExprorer.IsRestrictNavigation = true;
			this.ControlExprorer.InitializePath = "";
			this.ControlExprorer.FileOpenRequest += ControlExprorer_FileOpenRequest;
			
			Width = 800;
			Height = 600;
		}

		/// <summary>
		/// Shows the event's FilePath unchanged.
		/// </summary>
		private void ControlExprorer_FileOpenRequest(object sender, Explorer.FileOpenRequestEventArgs e) {
			MessageBox.Show(e.FilePath);
		}
	}
}
