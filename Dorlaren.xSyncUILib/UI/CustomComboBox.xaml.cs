/*
 * Extends ComboBox with two brush dependency properties, ArrowBackground and ArrowBrush, for
 * styling the drop-down button and its arrow. It adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    public partial class CustomComboBox : ComboBox
    {
        #region Dependency Properties

        /// <summary>
        /// 下拉式功能表按鈕的底色
        /// </summary>
        public Brush ArrowBackground
        {
            get
            {
                // The as cast turns any non-Brush value into null. While unset, this returns the
                // registered default.
                return GetValue(ArrowBackgroundProperty) as Brush;
            }
            set
            {
                SetValue(ArrowBackgroundProperty, value);
            }
        }
        /// <summary>
        /// Registered with Brushes.LightGray as its default, so an instance that never sets
        /// ArrowBackground still has a light grey button background.
        /// </summary>
        public static DependencyProperty ArrowBackgroundProperty = DependencyProperty.Register("ArrowBackground", typeof(Brush), typeof(CustomComboBox), new PropertyMetadata(Brushes.LightGray));

        /// <summary>
        /// 下拉式功能表箭頭顏色
        /// </summary>
        public Brush ArrowBrush
        {
            // Colour of the drop-down arrow. Defaults to black, so it shows on the default
            // background.
            get
            {
                return GetValue(ArrowBrushProperty) as Brush;
            }
            set
            {
                SetValue(ArrowBrushProperty, value);
            }
        }
        public static DependencyProperty ArrowBrushProperty = DependencyProperty.Register("ArrowBrush", typeof(Brush), typeof(CustomComboBox), new PropertyMetadata(Brushes.Black));

        #endregion

        public CustomComboBox()
        {
        }
    }
}
