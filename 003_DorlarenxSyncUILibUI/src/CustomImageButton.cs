using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// A button showing an image above its title: ImageSource normally, ActiveImageSource while
    /// pressed and DisableImageSource while disabled (each falling back to ImageSource).
    /// </summary>
    public class CustomImageButton : CustomButton
    {
        #region Dependency Properties

        public BitmapSource ImageSource
        {
            get { return GetValue(ImageSourceProperty) as BitmapSource; }
            set { SetValue(ImageSourceProperty, value); }
        }
        public static DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(BitmapSource), typeof(CustomImageButton), new PropertyMetadata(null, OnImageChanged));

        public BitmapSource DisableImageSource
        {
            get { return GetValue(DisableImageSourceProperty) as BitmapSource; }
            set { SetValue(DisableImageSourceProperty, value); }
        }
        public static DependencyProperty DisableImageSourceProperty = DependencyProperty.Register("DisableImageSource", typeof(BitmapSource), typeof(CustomImageButton), new PropertyMetadata(null, OnImageChanged));

        public BitmapSource ActiveImageSource
        {
            get { return GetValue(ActiveImageSourceProperty) as BitmapSource; }
            set { SetValue(ActiveImageSourceProperty, value); }
        }
        public static DependencyProperty ActiveImageSourceProperty = DependencyProperty.Register("ActiveImageSource", typeof(BitmapSource), typeof(CustomImageButton), new PropertyMetadata(null, OnImageChanged));

        /// <summary>
        /// The text shown under the image.
        /// </summary>
        public string Title
        {
            get { return GetValue(TitleProperty) as string; }
            set { SetValue(TitleProperty, value); }
        }
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CustomImageButton), new PropertyMetadata(null, OnTitleChanged));

        #endregion

        private readonly Image image = new Image { Stretch = System.Windows.Media.Stretch.None };
        private readonly TextBlock title = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };

        public CustomImageButton()
        {
            StackPanel panel = new StackPanel();
            panel.Children.Add(image);
            panel.Children.Add(title);
            Content = panel;
            IsEnabledChanged += (sender, e) => UpdateImage();
        }

        private static void OnImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CustomImageButton)d).UpdateImage();
        }

        private static void OnTitleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CustomImageButton)d).title.Text = e.NewValue as string;
        }

        protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsPressedChanged(e);
            UpdateImage();
        }

        private void UpdateImage()
        {
            BitmapSource source = ImageSource;
            if (!IsEnabled && DisableImageSource != null)
            {
                source = DisableImageSource;
            }
            else if (IsPressed && ActiveImageSource != null)
            {
                source = ActiveImageSource;
            }
            image.Source = source;
            image.Visibility = source != null ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
