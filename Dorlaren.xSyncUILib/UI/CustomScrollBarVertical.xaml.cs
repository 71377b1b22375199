/*
 * The vertical scroll bar: loads its XAML, then sets isVertical so the base class moves the thumb
 * along Y.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomScrollBarVertical.xaml の相互作用ロジック
    /// </summary>
    public partial class CustomScrollBarVertical : CustomScrollBarBase
    {
        public CustomScrollBarVertical()
        {
            InitializeComponent();
            this.isVertical = true;
        }
    }
}
