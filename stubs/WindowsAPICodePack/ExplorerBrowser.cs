// Stand-in for the Windows shell browser (Microsoft.WindowsAPICodePack): the WPF explorer browser
// control. The view and pane settings are kept; SingleSelection applies to the list.
using System;
using System.Windows.Controls;

namespace Microsoft.WindowsAPICodePack.Controls.WindowsPresentationFoundation
{
    public class ExplorerBrowser : UserControl, IDisposable
    {
        public ExplorerBrowserControl ExplorerBrowserControl { get; } = new ExplorerBrowserControl();

        public ExplorerBrowser()
        {
            Content = ExplorerBrowserControl;
        }

        public ExplorerBrowserViewMode ViewMode
        {
            get { return ExplorerBrowserControl.ContentOptions.ViewMode; }
        }

        public int ThumbnailSize
        {
            get { return ExplorerBrowserControl.ContentOptions.ThumbnailSize; }
        }

        public bool AutoArrange { get; set; }

        public bool NoColumnHeader { get; set; }

        /// <summary>
        /// Only one entry can be selected at a time.
        /// </summary>
        public bool SingleSelection
        {
            set { ExplorerBrowserControl.SingleSelection = value; }
        }

        /// <summary>
        /// Always false: the list shows no check boxes.
        /// </summary>
        public bool CheckSelect { get; }

        public PaneVisibilityState NavigationPane { get; set; }
        public PaneVisibilityState CommandsOrganizePane { get; set; }
        public PaneVisibilityState CommandsPane { get; set; }
        public PaneVisibilityState CommandsViewPane { get; set; }
        public PaneVisibilityState DetailsPane { get; set; }
        public PaneVisibilityState AdvancedQueryPane { get; set; }
        public PaneVisibilityState QueryPane { get; set; }
        public PaneVisibilityState PreviewPane { get; set; }

        public void Dispose()
        {
            ExplorerBrowserControl.Dispose();
        }
    }
}
