/*
 * Extends CustomRadioButton, so it keeps that class's touch handling, scroll hand-off and click
 * throttling. It adds two brush properties, OutEllipseBrush and InEllipseBrush, for styling.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Dorlaren.xSyncUILib.UI
{
    public partial class SettingRadioButton : CustomRadioButton
    {
        #region Dependency Properties

        public Brush OutEllipseBrush
        {
            get
            {
                return GetValue(OutEllipseBrushProperty) as Brush;
            }
            set
            {
                SetValue(OutEllipseBrushProperty, value);
            }
        }

        public Brush InEllipseBrush
        {
            get
            {
                return GetValue(InEllipseBrushProperty) as Brush;
            }
            set
            {
                SetValue(InEllipseBrushProperty, value);
            }
        }


        /// <summary>
        /// The defaults are white for the outer brush and cyan for the inner, so both have a value
        /// even when neither is set.
        /// </summary>
        public static DependencyProperty OutEllipseBrushProperty = DependencyProperty.Register("OutEllipseBrush", typeof(Brush), typeof(SettingRadioButton), new PropertyMetadata(Brushes.White));
        public static DependencyProperty InEllipseBrushProperty = DependencyProperty.Register("InEllipseBrush", typeof(Brush), typeof(SettingRadioButton), new PropertyMetadata(Brushes.Cyan));

        #endregion


        public SettingRadioButton()
        {
        }
    }
}
