/*
 * Code-behind for a touch dialog that loads its layout, turns off the base window's scaling and
 * drag-moving, and closes with a false result when Escape is pressed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dorlaren.xSyncUILib.UI;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View
{
	/// <summary>
	/// クラス生徒選択画面
	/// </summary>
	public partial class SelectWindow : TouchWindowBase
	{
		#region コンストラクタ
		public SelectWindow()
        {
            InitializeComponent();
			this.PreviewKeyDown += new KeyEventHandler(SelectWindow_PreviewKeyDown);
			this.UseScaling = false;
			this.UseDragMove = false;
		}
		#endregion

		#region Event Method
		/// <summary>
		/// ESCキー押下
		/// </summary>
		void SelectWindow_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Setting DialogResult closes a window opened with ShowDialog, which then returns
				// false to its caller.
				Window.GetWindow(this).DialogResult = false;
			}
		}
		#endregion

		#region Method
		protected override void UpdateScale()
        {
		}
		#endregion
	}
}
