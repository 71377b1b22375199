using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    /// <summary>
    /// Resources, element trees and window handles of the WPF application.
    /// </summary>
    public static class WPFHelper
    {
        /// <summary>
        /// The application's resource string under the key, formatted with args when some are
        /// given; an absent key gives an empty string.
        /// </summary>
        public static string FindStringResource(string key, params object[] args)
        {
            string text = FindResource<string>(key);
            if (text == null)
            {
                return string.Empty;
            }

            if (args != null && args.Length > 0)
            {
                return string.Format(text, args);
            }

            return text;
        }

        /// <summary>
        /// The application's resource under the key as T, or null when absent or of another type.
        /// </summary>
        public static T FindResource<T>(string key) where T : class
        {
            if (Application.Current == null)
            {
                return null;
            }

            return Application.Current.TryFindResource(key) as T;
        }

        /// <summary>
        /// True only when the control has really left the tree. Unloaded is raised later than the
        /// removal, so a control that was put back in the meantime is loaded again and gives false.
        /// </summary>
        public static bool CheckControlUnloaded(object sender)
        {
            FrameworkElement element = sender as FrameworkElement;
            return element == null || !element.IsLoaded;
        }

        /// <summary>
        /// The nearest ancestor of type T, following the logical tree and the visual tree where an
        /// element has no logical parent (such as a generated item container).
        /// </summary>
        public static T FindLogicalParent<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = GetParent(element, true);
            while (parent != null)
            {
                T found = parent as T;
                if (found != null)
                {
                    return found;
                }

                parent = GetParent(parent, true);
            }

            return null;
        }

        /// <summary>
        /// The nearest visual ancestor of type T.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject element) where T : DependencyObject
        {
            return FindVisualParent<T>(element, null);
        }

        /// <summary>
        /// The nearest visual ancestor of type T with the given name (any name when null).
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject element, string name) where T : DependencyObject
        {
            DependencyObject parent = GetParent(element, false);
            while (parent != null)
            {
                T found = parent as T;
                FrameworkElement named = parent as FrameworkElement;
                if (found != null && (name == null || (named != null && named.Name == name)))
                {
                    return found;
                }

                parent = GetParent(parent, false);
            }

            return null;
        }

        private static DependencyObject GetParent(DependencyObject element, bool logical)
        {
            if (element == null)
            {
                return null;
            }

            DependencyObject parent = logical ? LogicalTreeHelper.GetParent(element) : null;
            if (parent == null && element is Visual)
            {
                parent = VisualTreeHelper.GetParent(element);
            }

            return parent;
        }

        /// <summary>
        /// The window's handle (zero before it is shown).
        /// </summary>
        public static System.IntPtr GetHWND(Window window)
        {
            return new WindowInteropHelper(window).Handle;
        }

        /// <summary>
        /// The element's bounds on the screen in WPF units; empty when it is not shown.
        /// </summary>
        public static Rect RectToScreen(UIElement element)
        {
            PresentationSource source = PresentationSource.FromVisual(element);
            if (source == null || source.CompositionTarget == null)
            {
                return Rect.Empty;
            }

            Matrix fromDevice = source.CompositionTarget.TransformFromDevice;
            Point topLeft = fromDevice.Transform(element.PointToScreen(new Point(0, 0)));
            Point bottomRight = fromDevice.Transform(element.PointToScreen(new Point(element.RenderSize.Width, element.RenderSize.Height)));
            return new Rect(topLeft, bottomRight);
        }
    }
}
