using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dorlaren.xSyncUILib.Utility;

namespace Dorlaren.xSyncUILib.UI.Test
{
    /// <summary>
    /// A panel (ItemArea) whose content scrolls when it is taller than the control: by the
    /// CustomScrollBarVertical beside it, or by a drag on the content. The viewport is named
    /// CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL, so a CustomRadioButton inside hands its drag
    /// over to it.
    /// </summary>
    public class ScrollableControl : UserControl
    {
        private readonly Canvas viewport = new Canvas();
        private readonly CustomScrollBarVertical scrollBar = new CustomScrollBarVertical();
        private readonly TranslateTransform itemTranslate = new TranslateTransform();

        /// <summary>
        /// スクロール量
        /// </summary>
        private double offset;
        private Point dragStartPoint;
        private double dragStartOffset;

        /// <summary>
        /// The scrolled content.
        /// </summary>
        public Panel ItemArea { get; } = new StackPanel();

        public ScrollableControl()
        {
            viewport.Name = CustomScrollHelper.CONTROL_OVER_CSUTOMSCROLL;
            viewport.ClipToBounds = true;
            viewport.Background = Brushes.Transparent;
            ItemArea.RenderTransform = itemTranslate;
            viewport.Children.Add(ItemArea);

            Grid root = new Grid();
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.Children.Add(viewport);
            Grid.SetColumn(scrollBar, 1);
            root.Children.Add(scrollBar);
            Content = root;

            viewport.SizeChanged += (sender, e) => UpdateScrollArea();
            ItemArea.SizeChanged += (sender, e) => UpdateScrollArea();
            scrollBar.ScrollMoved += ScrollBar_ScrollMoved;

            viewport.PreviewMouseLeftButtonDown += Viewport_PreviewMouseLeftButtonDown;
            viewport.MouseLeftButtonDown += Viewport_MouseLeftButtonDown;
            viewport.MouseMove += Viewport_MouseMove;
            viewport.MouseLeftButtonUp += Viewport_MouseLeftButtonUp;
        }

        private double MaxOffset
        {
            get { return System.Math.Max(0, ItemArea.ActualHeight - viewport.ActualHeight); }
        }

        private void UpdateScrollArea()
        {
            ItemArea.Width = viewport.ActualWidth;
            scrollBar.SetScrollAreaSize(ItemArea.ActualHeight, viewport.ActualHeight);
            ScrollTo(offset);
        }

        /// <summary>
        /// Moves the content and the scroll bar to the offset, kept within the content.
        /// </summary>
        private void ScrollTo(double newOffset)
        {
            offset = System.Math.Min(System.Math.Max(newOffset, 0), MaxOffset);
            itemTranslate.Y = -offset;
            scrollBar.SetScroll(MaxOffset > 0 ? offset / MaxOffset : 0);
        }

        private void ScrollBar_ScrollMoved(object sender, CustomScrollMovedEventArgs e)
        {
            offset = e.MovedRate * MaxOffset;
            itemTranslate.Y = -offset;
        }

        /// <summary>
        /// Every press is remembered, so a drag handed over by a control inside scrolls from it.
        /// </summary>
        private void Viewport_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dragStartPoint = e.GetPosition(viewport);
            dragStartOffset = offset;
        }

        private void Viewport_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            viewport.CaptureMouse();
            e.Handled = true;
        }

        private void Viewport_MouseMove(object sender, MouseEventArgs e)
        {
            if (viewport.IsMouseCaptured && e.LeftButton == MouseButtonState.Pressed)
            {
                ScrollTo(dragStartOffset - (e.GetPosition(viewport).Y - dragStartPoint.Y));
                e.Handled = true;
            }
        }

        private void Viewport_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (viewport.IsMouseCaptured)
            {
                viewport.ReleaseMouseCapture();
                e.Handled = true;
            }
        }
    }
}
