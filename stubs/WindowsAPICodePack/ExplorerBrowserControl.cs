// Stand-in for the Windows shell browser (Microsoft.WindowsAPICodePack): a list of the current
// folder's entries, with the navigation log and the events of the shell's explorer browser.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Shell;

namespace Microsoft.WindowsAPICodePack.Controls
{
    public class ExplorerBrowserControl : UserControl, IDisposable
    {
        private readonly ListBox list = new ListBox();

        public event EventHandler SelectionChanged;

        /// <summary>
        /// Never raised: the list shows no check boxes.
        /// </summary>
        public event EventHandler CheckedChanged { add { } remove { } }

        public event EventHandler<NavigationPendingEventArgs> NavigationPending;
        public event EventHandler ViewEnumerationComplete;
        public event EventHandler<NavigationCompleteEventArgs> NavigationComplete;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;
        public event EventHandler<OpenRequestEventArgs> OpenRequest;

        public ExplorerBrowserNavigationLog NavigationLog { get; } = new ExplorerBrowserNavigationLog();

        public ExplorerBrowserContentOptions ContentOptions { get; } = new ExplorerBrowserContentOptions();

        public ExplorerBrowserControl()
        {
            list.SelectionMode = SelectionMode.Extended;
            list.SelectionChanged += List_SelectionChanged;
            list.MouseDoubleClick += List_MouseDoubleClick;
            list.KeyDown += List_KeyDown;
            Content = list;
        }

        /// <summary>
        /// The selected entries.
        /// </summary>
        public ShellObjectCollection SelectedItems
        {
            get { return new ShellObjectCollection(list.SelectedItems.Cast<ListBoxItem>().Select(item => (ShellObject)item.Tag)); }
        }

        /// <summary>
        /// Always empty: the list shows no check boxes.
        /// </summary>
        public ShellObjectCollection CheckedItems
        {
            get { return new ShellObjectCollection(Enumerable.Empty<ShellObject>()); }
        }

        /// <summary>
        /// One entry or several at a time.
        /// </summary>
        internal bool SingleSelection
        {
            set { list.SelectionMode = value ? SelectionMode.Single : SelectionMode.Extended; }
        }

        /// <summary>
        /// NavigationPending first (Cancel keeps the current folder), then NavigationComplete, or
        /// NavigationFailed for a path that is no folder.
        /// </summary>
        public void Navigate(ShellObject shellObject)
        {
            if (Load(shellObject))
            {
                NavigationLog.Add(shellObject);
                Completed(shellObject);
            }
        }

        /// <summary>
        /// Goes one step back or forward in the navigation log.
        /// </summary>
        public void NavigateLogLocation(NavigationLogDirection direction)
        {
            ShellObject location = NavigationLog.GetLocation(direction);
            if (location != null && Load(location))
            {
                NavigationLog.Step(direction);
                Completed(location);
            }
        }

        private bool Load(ShellObject location)
        {
            NavigationPendingEventArgs pending = new NavigationPendingEventArgs(location);
            NavigationPending?.Invoke(this, pending);
            if (pending.Cancel)
            {
                return false;
            }

            if (!Directory.Exists(location.ParsingName))
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }

            FillList(location);
            return true;
        }

        private void Completed(ShellObject location)
        {
            NavigationComplete?.Invoke(this, new NavigationCompleteEventArgs(location));
            ViewEnumerationComplete?.Invoke(this, EventArgs.Empty);
        }

        private void FillList(ShellObject location)
        {
            list.Items.Clear();

            IEnumerable<string> entries;
            try
            {
                // Entries are read straight from the file system, folders first and then files,
                // each group sorted by full path, whereas the real control shows the shell's own
                // folder view with its icons and sort settings.
                entries = Directory.GetDirectories(location.ParsingName).OrderBy(path => path)
                    .Concat(Directory.GetFiles(location.ParsingName).OrderBy(path => path));
            }
            catch (UnauthorizedAccessException)
            {
                entries = Enumerable.Empty<string>();
            }

            foreach (string path in entries)
            {
                ShellObject shellObject = ShellObject.FromParsingName(path);
                // A folder is marked by a trailing separator on its name, since this list shows
                // plain text instead of the shell view's icons.
                string name = Directory.Exists(path) ? shellObject.Name + Path.DirectorySeparatorChar : shellObject.Name;
                list.Items.Add(new ListBoxItem { Content = name, Tag = shellObject });
            }
        }

        private void List_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (list.SelectedItems.Count > 0)
            {
                RequestOpen();
            }
        }

        private void List_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && list.SelectedItems.Count > 0)
            {
                e.Handled = true;
                RequestOpen();
            }
        }

        /// <summary>
        /// OpenRequest; a request no handler took enters a single selected folder.
        /// </summary>
        private void RequestOpen()
        {
            OpenRequestEventArgs request = new OpenRequestEventArgs();
            OpenRequest?.Invoke(this, request);

            ShellObjectCollection selected = SelectedItems;
            if (!request.Handled && selected.Count == 1 && Directory.Exists(selected.First().ParsingName))
            {
                Navigate(selected.First());
            }
        }

        /// <summary>
        /// Releases the entries, the log and the list's handlers.
        /// </summary>
        public void Dispose()
        {
            list.SelectionChanged -= List_SelectionChanged;
            list.MouseDoubleClick -= List_MouseDoubleClick;
            list.KeyDown -= List_KeyDown;
            list.Items.Clear();
            NavigationLog.Clear();
        }
    }
}
