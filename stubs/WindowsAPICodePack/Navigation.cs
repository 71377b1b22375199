// Stand-in for the Windows shell browser (Microsoft.WindowsAPICodePack): the navigation log,
// events and view settings of the explorer browser.
using System;
using System.Collections.Generic;
using Microsoft.WindowsAPICodePack.Shell;

namespace Microsoft.WindowsAPICodePack.Controls
{
    public enum NavigationLogDirection
    {
        Backward,
        Forward,
    }

    public enum PaneVisibilityState
    {
        Hide,
        Show,
    }

    public enum ExplorerBrowserViewMode
    {
        Thumbnail,
    }

    /// <summary>
    /// The locations visited, with the current one.
    /// </summary>
    public class ExplorerBrowserNavigationLog
    {
        private readonly List<ShellObject> locations = new List<ShellObject>();
        private int currentIndex = -1;

        public bool CanNavigateBackward
        {
            get { return currentIndex > 0; }
        }

        public bool CanNavigateForward
        {
            get { return currentIndex >= 0 && currentIndex < locations.Count - 1; }
        }

        /// <summary>
        /// Null before the first navigation.
        /// </summary>
        public ShellObject CurrentLocation
        {
            get { return currentIndex >= 0 ? locations[currentIndex] : null; }
        }

        /// <summary>
        /// The location one step in the direction, or null when there is none.
        /// </summary>
        internal ShellObject GetLocation(NavigationLogDirection direction)
        {
            int index = direction == NavigationLogDirection.Backward ? currentIndex - 1 : currentIndex + 1;
            return index >= 0 && index < locations.Count ? locations[index] : null;
        }

        internal void Step(NavigationLogDirection direction)
        {
            currentIndex += direction == NavigationLogDirection.Backward ? -1 : 1;
        }

        /// <summary>
        /// A new location drops the forward entries.
        /// </summary>
        internal void Add(ShellObject location)
        {
            locations.RemoveRange(currentIndex + 1, locations.Count - currentIndex - 1);
            locations.Add(location);
            currentIndex = locations.Count - 1;
        }

        internal void Clear()
        {
            locations.Clear();
            currentIndex = -1;
        }
    }

    /// <summary>
    /// The view settings; kept, as the list shows names only.
    /// </summary>
    public class ExplorerBrowserContentOptions
    {
        public ExplorerBrowserViewMode ViewMode { get; set; }
        public int ThumbnailSize { get; set; } = 96;
    }

    public class NavigationPendingEventArgs : EventArgs
    {
        public ShellObject PendingLocation { get; private set; }

        /// <summary>
        /// Set to keep the current folder.
        /// </summary>
        public bool Cancel { get; set; }

        public NavigationPendingEventArgs(ShellObject pendingLocation)
        {
            PendingLocation = pendingLocation;
        }
    }

    public class NavigationCompleteEventArgs : EventArgs
    {
        public ShellObject NewLocation { get; private set; }

        public NavigationCompleteEventArgs(ShellObject newLocation)
        {
            NewLocation = newLocation;
        }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }

    public class OpenRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Set when a handler opened the items; otherwise a single folder is entered.
        /// </summary>
        public bool Handled { get; set; }
    }
}
