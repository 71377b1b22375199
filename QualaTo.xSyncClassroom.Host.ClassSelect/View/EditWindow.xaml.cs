/*
 * Code-behind for a touch window that loads its XAML layout and turns off the base window's
 * scaling and drag-moving.
 */
using System.Windows;
using System.Windows.Controls;
using Dorlaren.xSyncUILib.UI;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View
{
	/// <summary>
	/// クラス生徒編集画面
	/// </summary>
	public partial class EditWindow : TouchWindowBase
	{
		#region コンストラクタ
		public EditWindow()
        {
            InitializeComponent();
			this.UseScaling = false;
			this.UseDragMove = false;
        }
		#endregion

		#region Method
		/// <summary>
		/// Left empty so that no rescaling takes place.
		/// </summary>
		protected override void UpdateScale()
        {
		}
		#endregion
	}
}
