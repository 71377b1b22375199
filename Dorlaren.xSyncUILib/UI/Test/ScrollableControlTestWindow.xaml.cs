/*
 * Test window that fills the scrollable control's ItemArea with one 100 by 400 rectangle.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Dorlaren.xSyncUILib.UI.Test {
	/// <summary>
	/// ScrollableControlTestWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class ScrollableControlTestWindow : Window {
		public static readonly bool USE_DEUBG;
		public ScrollableControlTestWindow() {
			InitializeComponent();
			
			this.Topmost = true;
			Width = 640;
			Height = 480;

			// Added after InitializeComponent, once customControl and its ItemArea exist.
			var item = new Rectangle();
			item.Fill = Brushes.AliceBlue;
			item.Width = 100;
			item.Height = 400;
			customControl.ItemArea.Children.Add(item);
		}
	}
}
