/*
 * A list box that registers itself with its hosting TouchWindowBase on load and unregisters on
 * unload. It also produces CustomListBoxItem containers, which do their own tap selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QualaTo.xSyncClassroom.Common.Utility;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// タッチ対応リストボックス
    /// </summary>
    public class CustomListBox : ListBox
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CustomListBox()
        {
            // Turns off the press-and-hold gesture so a held touch is not turned into right-click
            // feedback.
            System.Windows.Input.Stylus.SetIsPressAndHoldEnabled(this, false);

            this.Loaded += new RoutedEventHandler(CustomListBox_Loaded);
            this.Unloaded += new RoutedEventHandler(CustomListBox_Unloaded);
        }

        TouchWindowBase window;

        bool _internalLoaded;
        private void CustomListBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once. The flag keeps a second registration out until a
            // confirmed unload clears it.
            if (_internalLoaded)
            {
                return;
            }
            _internalLoaded = true;

            // The window is looked up at each load and released at unload, so a load after an
            // unload registers again.
            if (window == null)
            {
                window = System.Windows.Window.GetWindow(this) as TouchWindowBase;
                if (window != null)
                {
                    window.AddTouchEnableControl(this);
                }
            }
        }

        private void CustomListBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // Only an unload that WPFHelper.CheckControlUnloaded confirms resets the flag and
            // unregisters; any other Unloaded is ignored.
            if (!WPFHelper.CheckControlUnloaded(sender))
            {
                return;
            }
            _internalLoaded = false;

            if (window != null)
            {
                window.RemoveTouchEnableControl(this);
                window = null;
            }
        }

        /// <summary>
        /// リストボックスアイテムを作成して返します
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CustomListBoxItem();
        }
    }
}
