/*
 * Shows Title through a TextBlock that the button creates and sets as its own Content. The Title
 * property's change callback copies each new value into that block.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// A button showing its title.
    /// </summary>
    public class CustomImageButton : CustomButton
    {
        #region Dependency Properties

        /// <summary>
        /// The text shown on the button.
        /// </summary>
        public string Title
        {
            get { return GetValue(TitleProperty) as string; }
            set { SetValue(TitleProperty, value); }
        }
        /// <summary>
        /// The default value is null, so the block stays empty until Title is set.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CustomImageButton), new PropertyMetadata(null, OnTitleChanged));

        #endregion

        private readonly TextBlock title = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };

        public CustomImageButton()
        {
            Content = title;
        }

        /// <summary>
        /// WPF calls this only when the value really changes; the value is read as a string, so
        /// null clears the text.
        /// </summary>
        private static void OnTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CustomImageButton)d).title.Text = e.NewValue as string;
        }
    }
}
