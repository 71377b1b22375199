/*
 * Wraps the Windows API Code Pack explorer browser in a WPF user control with its own back,
 * forward, up, path box, go and refresh buttons. Dependency properties show or hide the browser's
 * panes and the address bar. Navigation is checked by CheckRestrictNavigation both in
 * Navigate(string) and in the browser's NavigationPending handler, which can confine browsing to
 * InitializePath. Browser events are wired on the first Loaded, which then opens a start folder,
 * and unwired with the browser disposed on Unloaded. Selected and checked items are merged,
 * resolved through shortcuts, filtered by ExtArray into SelectionFiles and announced with
 * FileSelectionChanged, while open requests either enter a folder or raise FileOpenRequest per
 * file.
 */
using Microsoft.WindowsAPICodePack.Controls;
using Microsoft.WindowsAPICodePack.Controls.WindowsPresentationFoundation;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using QualaTo.xSyncClassroom.Common.Utility;
using Dorlaren.xSyncUILib.Animation;
using Dorlaren.xSyncUILib.Behaviors;
using Dorlaren.xSyncUILib.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Dorlaren.xSyncUILib.UI.Explorer
{
    public partial class CustomExplorerBrowser : UserControl
    {
        /// <summary>
        /// IsTreeViewEnabled 依存関係プロパティを表します。
        /// </summary>
        public static readonly DependencyProperty IsTreeViewEnabledProperty = DependencyProperty.Register("IsTreeViewEnabled", 
            typeof(bool), typeof(CustomExplorerBrowser), new PropertyMetadata(true, OnIsTreeViewEnabledChanged));
        /// <summary>
        /// IsAddressBarEnabled 依存関係プロパティを表します。
        /// </summary>
        public static readonly DependencyProperty IsAddressBarEnabledProperty = DependencyProperty.Register("IsAddressBarEnabled", 
            typeof(bool), typeof(CustomExplorerBrowser), new PropertyMetadata(true, OnIsAddressBarEnabled));
        /// <summary>
        /// SingleSelection 依存関係プロパティを表します。
        /// </summary>
        public static readonly DependencyProperty SingleSelectionProperty = DependencyProperty.Register("SingleSelection", 
            typeof(bool), typeof(CustomExplorerBrowser), new PropertyMetadata(true, OnSingleSelectionChanged));
        /// <summary>
        /// IsCommandsViewEnabled 依存関係プロパティを表します。
        /// </summary>
        public static readonly DependencyProperty IsCommandsViewEnabledProperty = DependencyProperty.Register("IsCommandsViewEnabled", 
            typeof(bool), typeof(CustomExplorerBrowser), new PropertyMetadata(true, OnIsCommandsViewEnabledChanged));

        /// <summary>
        /// 内部でロード済みかどうかを示すフラグです
        /// </summary>
        private bool _internalLoaded = false;
        /// <summary>
        /// Raised after every selection or check change, once SelectionFiles has been refilled,
        /// even when the filtered list is unchanged.
        /// </summary>
        public event EventHandler FileSelectionChanged;
        /// <summary>
        /// Raised through the dispatcher once per non-folder path in an open request, after the
        /// browser's handler has returned.
        /// </summary>
        public event EventHandler<FileOpenRequestEventArgs> FileOpenRequest;

        /// <summary>
        /// Thumbnail size reapplied after each completed navigation; taken from the browser at each
        /// Navigate(string) call and 96 until then.
        /// </summary>
        private int previousIconSize = 96;

        /// <summary>
        /// Display name of the current location, kept with CurrentParsingName so the path box can
        /// be reset after a refused navigation.
        /// </summary>
        private string CurrentName;

        /// <summary>
        /// Extensions are compared case-insensitively as suffixes of full paths, e.g. ".pdf"
        /// matches "A.PDF"; an empty list lets no file into SelectionFiles.
        /// </summary>
        public List<string> ExtArray
        {
            get;
            set;
        }

        /// <summary>
        /// Refilled in place by Clear and AddRange on each change, so a caller holding this list
        /// sees the new contents.
        /// </summary>
        public List<string> SelectionFiles
        {
            get;
            set;
        }

        /// <summary>
        /// Parsing name of the location reached by the last completed navigation; null until one
        /// completes.
        /// </summary>
        public string CurrentParsingName
        {
            set;
            get;
        }

        /// <summary>
        /// When true and InitializePath is non-empty, navigation outside InitializePath is refused;
        /// when true, it also stops the fallback to Documents at load.
        /// </summary>
        public bool IsRestrictNavigation
        {
            get; set;
        }

        /// <summary>
        /// Read at the first Loaded as the start folder and on each navigation check as the root of
        /// the allowed area.
        /// </summary>
        public string InitializePath
        {
            get;
            set;
        }
        /// <summary>
        /// [IsTreeViewEnabled] プロパティがオンになっているかどうかを示す値を取得/設定します。
        /// </summary>
        public bool IsTreeViewEnabled
        {
            get { return (bool)this.GetValue(IsTreeViewEnabledProperty); }
            set { this.SetValue(IsTreeViewEnabledProperty, value); }
        }
        /// <summary>
        /// Each property callback forwards the new value to the matching Set method, which updates
        /// the browser or the address bar.
        /// </summary>
        private static void OnIsTreeViewEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomExplorerBrowser).SetTreeView((bool)e.NewValue);
        }
        /// <summary>
        /// [IsAddressBarEnabled] プロパティがオンになっているかどうかを示す値を取得/設定します。
        /// </summary>
        public bool IsAddressBarEnabled
        {
            get { return (bool)this.GetValue(IsAddressBarEnabledProperty); }
            set { this.SetValue(IsAddressBarEnabledProperty, value); }
        }
        private static void OnIsAddressBarEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomExplorerBrowser).SetAddressBar((bool)e.NewValue);
        }
        /// <summary>
        /// [SingleSelection] プロパティがオンになっているかどうかを示す値を取得/設定します。
        /// </summary>
        public bool SingleSelection
        {
            get { return (bool)this.GetValue(SingleSelectionProperty); }
            set { this.SetValue(SingleSelectionProperty, value); }
        }
        private static void OnSingleSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomExplorerBrowser).SetSingleSelection((bool)e.NewValue);
        }
        /// <summary>
        /// [IsCommandsViewEnabled] プロパティがオンになっているかどうかを示す値を取得/設定します。
        /// </summary>
        public bool IsCommandsViewEnabled
        {
            get { return (bool)this.GetValue(IsCommandsViewEnabledProperty); }
            set { this.SetValue(IsCommandsViewEnabledProperty, value); }
        }
        private static void OnIsCommandsViewEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as CustomExplorerBrowser).SetCommandsView((bool)e.NewValue);
        }

        public CustomExplorerBrowser()
        {
            InitializeComponent();
            this.ExtArray = new List<string>();
            this.SelectionFiles = new List<string>();
            // The changed callback does not run for a registered default, so the commands panes
            // are shown and single selection is set here directly.
            SetCommandsView(true);
            SetSingleSelection(SingleSelection);
            // Details, advanced query, query and preview panes start hidden.
            SetDetailView(false);
            SetAdQueryView(false);
            SetQueryView(false);
            SetPreviewView(false);
            this.explorer.AutoArrange = true;
            explorer.NoColumnHeader = true;

            // Run before any navigation, so the buttons start from the browser's navigation log as
            // it is before the first location opens.
            SetNavigateUI();

            this.Loaded += CustomExplorerBrowser_Loaded;
            this.Unloaded += CustomExplorerBrowser_Unloaded;
        }

        private void CustomExplorerBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            // The flag is never cleared, so the browser events are wired and the start folder
            // opened once per instance, even if Loaded is raised again.
            if (_internalLoaded) return;
            _internalLoaded = true;

            this.explorer.ExplorerBrowserControl.SelectionChanged += new EventHandler(this.ExplorerBrowserControl_SelectionChanged);
            this.explorer.ExplorerBrowserControl.CheckedChanged += new EventHandler(this.ExplorerBrowserControl_CheckedChanged);
            this.explorer.ExplorerBrowserControl.NavigationPending += new EventHandler<NavigationPendingEventArgs>(this.ExplorerBrowserControl_NavigationPending);
            this.explorer.ExplorerBrowserControl.ViewEnumerationComplete += new EventHandler(this.ExplorerBrowserControl_ViewEnumerationComplete);
            this.explorer.ExplorerBrowserControl.NavigationComplete += new EventHandler<NavigationCompleteEventArgs>(this.ExplorerBrowserControl_NavigationComplete);
            this.explorer.ExplorerBrowserControl.NavigationFailed += new EventHandler<NavigationFailedEventArgs>(this.ExplorerBrowserControl_NavigationFailed);
            this.explorer.ExplorerBrowserControl.OpenRequest += new EventHandler<OpenRequestEventArgs>(this.ExplorerBrowserControl_OpenRequest);
            // Called after the handlers are attached, so the completion of the start navigation
            // updates the path box and buttons.
            LoadInitializedtPath();
        }
 
        private void CustomExplorerBrowser_Unloaded(object sender, RoutedEventArgs e)
        {
            // Continues only when WPFHelper.CheckControlUnloaded returns true; otherwise the
            // handlers and browser stay as they are.
            if(!WPFHelper.CheckControlUnloaded(sender)) return;

            this.explorer.ExplorerBrowserControl.SelectionChanged -= new EventHandler(this.ExplorerBrowserControl_SelectionChanged);
            this.explorer.ExplorerBrowserControl.CheckedChanged -= new EventHandler(this.ExplorerBrowserControl_CheckedChanged);
            this.explorer.ExplorerBrowserControl.NavigationPending -= new EventHandler<NavigationPendingEventArgs>(this.ExplorerBrowserControl_NavigationPending);
            this.explorer.ExplorerBrowserControl.ViewEnumerationComplete -= new EventHandler(this.ExplorerBrowserControl_ViewEnumerationComplete);
            this.explorer.ExplorerBrowserControl.NavigationComplete -= new EventHandler<NavigationCompleteEventArgs>(this.ExplorerBrowserControl_NavigationComplete);
            this.explorer.ExplorerBrowserControl.NavigationFailed -= new EventHandler<NavigationFailedEventArgs>(this.ExplorerBrowserControl_NavigationFailed);
            this.explorer.ExplorerBrowserControl.OpenRequest -= new EventHandler<OpenRequestEventArgs>(this.ExplorerBrowserControl_OpenRequest);
            // Because _internalLoaded stays true, a later Loaded does not rewire the events after
            // this disposal.
            this.explorer.Dispose();
        }

        /// <summary>
        /// Entry point for typed and initial paths: a refused path resets the path box to the
        /// current location, and an exception while parsing or navigating is caught and traced.
        /// </summary>
        public void Navigate(string path)
        {
            if (!CheckRestrictNavigation(path))
            {
                SetRestrictNavigationProc();
                return;
            }
            try
            {
                Trace.WriteLine("Navigate " + explorer.ViewMode + " " + explorer.ThumbnailSize);
                // Saved here so NavigationComplete can reapply this thumbnail size after the view
                // is switched to Thumbnail.
                previousIconSize = explorer.ThumbnailSize;
                // Throws for text that does not name a shell item; the catch below refreshes the
                // buttons and leaves the typed text in the box.
                ShellObject shellObj = ShellObject.FromParsingName(path);
                Navigate(shellObj);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Navigate Error \n" + e.ToString());
                SetNavigateUI();
            }
        }
        /// <summary>
        /// Passes the item straight to the browser; the restriction is still applied to these
        /// navigations by the NavigationPending handler.
        /// </summary>
        private void Navigate(ShellObject shellObj)
        {
            explorer.ExplorerBrowserControl.Navigate(shellObj);
        }
        private void NavigateUpper()
        {
            if (CanNavigateUpper())
            {
                // CanNavigateUpper has already checked that the current location has a parent
                // inside the allowed area.
                ShellObject shellObj = this.explorer.ExplorerBrowserControl.NavigationLog.CurrentLocation.Parent;
                Navigate(shellObj);
            }
        }
        /// <summary>
        /// False with no current location, at a root with no parent, or when the parent lies
        /// outside the allowed area; it drives both the up button and NavigateUpper.
        /// </summary>
        private bool CanNavigateUpper()
        {
            ShellObject shellObj = this.explorer.ExplorerBrowserControl.NavigationLog.CurrentLocation;
            if (shellObj == null) return false;

            if (shellObj.Parent == null) return false;

            // Check whether to restrict folder navigation
            if (!CheckRestrictNavigation(shellObj.Parent.ParsingName)) return false;

            return true;
        }

        private void SetNavigateUI()
        {
            btnBackward.IsEnabled = this.explorer.ExplorerBrowserControl.NavigationLog.CanNavigateBackward;
            btnForward.IsEnabled = this.explorer.ExplorerBrowserControl.NavigationLog.CanNavigateForward;

            btnUpper.IsEnabled = CanNavigateUpper();

            // Shows the refresh button in place of the go button; txtPath_TextChanged swaps them
            // back once the text is edited.
            btnNavigate.Visibility = System.Windows.Visibility.Collapsed;
            btnUpdate.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Checks each location the browser reports as pending, including ones that do not come
        /// through Navigate(string).
        /// </summary>
        private void ExplorerBrowserControl_NavigationPending(object sender, NavigationPendingEventArgs e)
        {
            // Check whether to restrict folder navigation
            if (!CheckRestrictNavigation(e.PendingLocation.ParsingName))
            {
                // Cancelling keeps the browser where it is, and SetRestrictNavigationProc puts the
                // current path back into the box.
                e.Cancel = true;
                SetRestrictNavigationProc();
            }
        }

        private void ExplorerBrowserControl_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            SetNavigateUI();
        }

        private void ExplorerBrowserControl_NavigationComplete(object sender, NavigationCompleteEventArgs e)
        {
            Trace.WriteLine("ExplorerBrowserControl_NavigationComplete " + explorer.ViewMode + " " + explorer.ThumbnailSize);
            // Each completed navigation forces Thumbnail view, then reapplies the saved size.
            this.explorer.ExplorerBrowserControl.ContentOptions.ViewMode = ExplorerBrowserViewMode.Thumbnail;
            // A non-positive saved size leaves the browser's own thumbnail size in place.
            if (previousIconSize > 0)
            {
                this.explorer.ExplorerBrowserControl.ContentOptions.ThumbnailSize = previousIconSize;
            }
            // SetCurrentPath changes the text, which fires TextChanged and shows the go button;
            // calling SetNavigateUI afterwards puts the refresh button back.
            SetCurrentPath(e.NewLocation);
            SetNavigateUI();
        }

        private void ExplorerBrowserControl_ViewEnumerationComplete(object sender, EventArgs e)
        {
        }

        private void ExplorerBrowserControl_SelectionChanged(object sender, EventArgs e)
        {
            OnSelectionChangedProc();
        }

        private void ExplorerBrowserControl_CheckedChanged(object sender, EventArgs e)
        {
            OnSelectionChangedProc();
        }

        /// <summary>
        /// Merges several collections into one list of file-system paths, resolving shortcuts to
        /// their targets and dropping nulls and duplicates; an item both selected and checked
        /// appears once, at its first position.
        /// </summary>
        private List<string> GetSelectionAndCheckedFiles(List<ShellObjectCollection> collectionList)
        {
            List<string> selectionFiles = new List<string>();
            foreach (var selList in collectionList)
            {
                foreach (var item in selList)
                {
                    // Items that are not ShellObject become null here and are skipped by the null
                    // check below.
                    ShellObject shellObj = item as ShellObject;
                    string filePath = LinkToFilePath(shellObj);
                    if (filePath != null && !selectionFiles.Contains(filePath)) selectionFiles.Add(filePath);
                }
            }
            return selectionFiles;
        }

        /// <summary>
        /// Keeps only existing files whose path ends with an ExtArray entry and publishes them;
        /// folders fail File.Exists and are never included.
        /// </summary>
        private void OnSelectionChangedProc()
        {
            var SelectionDatas = new List<ShellObjectCollection>();
            ShellObjectCollection selectedFiles = this.explorer.ExplorerBrowserControl.SelectedItems;
            // Either collection may be null, in which case it is left out of the merge.
            if (selectedFiles != null) SelectionDatas.Add(selectedFiles);
            ShellObjectCollection checkedFiles = this.explorer.ExplorerBrowserControl.CheckedItems;
            if (checkedFiles != null) SelectionDatas.Add(checkedFiles);
            
            List<string> slectionFiles = new List<string>();
            foreach (string filePath in GetSelectionAndCheckedFiles(SelectionDatas))
            {
                foreach(string ext in this.ExtArray)
                {
                    if (filePath.ToLower().EndsWith(ext.ToLower()) && File.Exists(filePath))
                    {
                        slectionFiles.Add(filePath);
                        // Stops at the first matching extension, so a file that matches two
                        // entries is added once.
                        break;
                    }
                }
            }
            this.SelectionFiles.Clear();
            this.SelectionFiles.AddRange(slectionFiles);
            if (this.FileSelectionChanged != null) this.FileSelectionChanged(this, EventArgs.Empty);

        }

        /// <summary>
        /// For each selected or checked path, a folder is entered only when it is the single
        /// selected item and the browser's CheckSelect is on, and is otherwise skipped; every other
        /// path marks the request handled and is passed to FileOpenRequest.
        /// </summary>
        private void ExplorerBrowserControl_OpenRequest(object sender, OpenRequestEventArgs e)
        {
            var SelectionDatas = new List<ShellObjectCollection>();
            ShellObjectCollection selectedFiles = this.explorer.ExplorerBrowserControl.SelectedItems;
            if (selectedFiles != null) SelectionDatas.Add(selectedFiles);
            ShellObjectCollection checkedFiles = this.explorer.ExplorerBrowserControl.CheckedItems;
            if (checkedFiles != null) SelectionDatas.Add(checkedFiles);
            
            foreach (string filePath in GetSelectionAndCheckedFiles(SelectionDatas))
            {
                if (Directory.Exists(filePath))
                {
                    if ((selectedFiles.Count == 1) && explorer.CheckSelect)
                    {
                        // The selected item is resolved the same way, so a shortcut to a folder
                        // matches its target path.
                        string path = LinkToFilePath(selectedFiles.First());
                        if (filePath == path)
                        {
                            Navigate(filePath);
                            // Returns at once, so the remaining paths are not processed after the
                            // folder is entered.
                            return;
                        }
                    }
                    continue;
                }
                // Handled is set as soon as one non-folder path is seen, even when there is no
                // FileOpenRequest subscriber.
                e.Handled = true;
                if (!string.IsNullOrEmpty(filePath) && FileOpenRequest != null)
                {
                    // BeginInvoke queues each event, so subscribers run after this handler returns
                    // rather than inside the browser's callback.
                    this.Dispatcher.BeginInvoke(FileOpenRequest, new object[] { this, new FileOpenRequestEventArgs(filePath) });
                }
            }
        }

        /// <summary>
        /// Returns the parsing name for ordinary items and the link target for shortcuts; it
        /// returns null for a null item or for a shortcut whose target property is missing.
        /// </summary>
        private static string LinkToFilePath(ShellObject obj)
        {
            if (obj == null) return null;
            if (!obj.IsLink)
            {
                return obj.ParsingName;
            }
            return obj.Properties.System.Link?.TargetParsingPath?.Value;
        }

        /// <summary>
        /// Opens InitializePath when it names an existing folder; otherwise opens Documents unless
        /// navigation is restricted, in which case nothing is opened.
        /// </summary>
        private void LoadInitializedtPath()
        {
            // OnInitializeを使うとプロジェクトがロードされた際に
            // First-chance exception となるためここで初期化処理を実行している
            string strInitPath = this.InitializePath;
            if (!string.IsNullOrEmpty(strInitPath) && Directory.Exists(strInitPath))
            {
                this.Navigate(strInitPath);
            }
            else
            {
                if (!this.IsRestrictNavigation)
                {
                    // The cast selects the private overload, which skips the restriction check and
                    // the icon-size capture in Navigate(string).
                    this.Navigate((ShellObject)KnownFolders.Documents);
                }
            }
        }

        /// <summary>
        /// Resets the path box to the last completed location after a refused navigation, then
        /// refreshes the buttons for the same reason as after SetCurrentPath.
        /// </summary>
        private void SetRestrictNavigationProc()
        {
            txtPath.Text = GetPath(CurrentName, CurrentParsingName);
            SetNavigateUI();
        }

        /// <summary>
        /// Refuses only when restriction is on, InitializePath is non-empty and the path is not
        /// inside it; in that case a null path is also refused.
        /// </summary>
        private bool CheckRestrictNavigation(string parsingName)
        {
            if (this.IsRestrictNavigation)
            {
                string strInitPath = this.InitializePath;
                if (!string.IsNullOrEmpty(strInitPath))
                {
                    if (!IsContainsPath(parsingName, strInitPath))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True when path1 equals path2, or starts with path2 plus a trailing backslash: with path2
        /// "C:\Data", "C:\Data\Sub" passes but "C:\DataX" does not. Both comparisons are
        /// case-sensitive, and a null on either side returns false.
        /// </summary>
        private bool IsContainsPath(string path1, string path2)
        {
            if ((path1 != null) && (path2 != null))
            {
                if (string.Compare(path1, path2) == 0)
                {
                    return true;
                }
                return path1.StartsWith(GetDirectoryPath(path2));
            }
            return false;
        }

        /// <summary>
        /// Appends one backslash unless one is already there: "C:\Data" becomes "C:\Data\", and
        /// "C:\Data\" is returned unchanged; null stays null.
        /// </summary>
        private string GetDirectoryPath(string dir)
        {
            if (dir == null)
            {
                return null;
            }
            string terminator = @"\";
            if (dir.EndsWith(terminator))
            {
                return dir;
            }
            return dir + terminator;
        }

        /// <summary>
        /// Records the new location and writes it to the path box; the caller resets the buttons
        /// afterwards.
        /// </summary>
        private void SetCurrentPath(ShellObject shellObj)
        {
            this.CurrentParsingName = shellObj.ParsingName;
            this.CurrentName = shellObj.Name;
            txtPath.Text = GetPath(this.CurrentName, this.CurrentParsingName);
        }

        /// <summary>
        /// Shows the full parsing name when the display name equals its last segment, e.g.
        /// "Reports" with "C:\Work\Reports"; when the two differ, the display name is shown
        /// instead.
        /// </summary>
        private string GetPath(string viewName, string parsingName)
        {
            string name = Path.GetFileName(parsingName);
            if (viewName == name)
            {
                return parsingName;
            }
            else
            {
                return viewName;
            }
        }

        private void SetTreeView(bool val)
        {
            this.explorer.NavigationPane = val ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }
        /// <summary>
        /// The organize, commands and view panes are always shown or hidden together.
        /// </summary>
        private void SetCommandsView(bool val)
        {
            this.explorer.CommandsOrganizePane = val ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
            this.explorer.CommandsPane = val ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
            this.explorer.CommandsViewPane = val ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }
        private void SetDetailView(bool val)
        {
            this.explorer.DetailsPane = val ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }
        private void SetAdQueryView(bool val)
        {
            this.explorer.AdvancedQueryPane = val ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }
        private void SetQueryView(bool val)
        {
            this.explorer.QueryPane = val ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }
        private void SetPreviewView(bool val)
        {
            this.explorer.PreviewPane = val ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
        }
        private void SetAddressBar(bool val)
        {
            this.addressbar.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
        }
        private void SetSingleSelection(bool val)
        {
            explorer.SingleSelection = val;
        }

        /// <summary>
        /// Back and forward use the browser's own history, so these moves do not capture the
        /// thumbnail size as Navigate(string) does.
        /// </summary>
        private void btnBackward_Click(object sender, RoutedEventArgs e)
        {
            this.explorer.ExplorerBrowserControl.NavigateLogLocation(NavigationLogDirection.Backward);
        }

        private void btnForward_Click(object sender, RoutedEventArgs e)
        {
            this.explorer.ExplorerBrowserControl.NavigateLogLocation(NavigationLogDirection.Forward);
        }

        private void btnUpper_Click(object sender, RoutedEventArgs e)
        {
            NavigateUpper();
        }

        /// <summary>
        /// Go and refresh both navigate to whatever the path box currently holds.
        /// </summary>
        private void btnNavigate_Click(object sender, RoutedEventArgs e)
        {
            Navigate(txtPath.Text);
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            Navigate(txtPath.Text);
        }

        private void txtPath_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Return with non-empty text navigates; focus then moves on to the next element.
            if ((txtPath.Text != "") && (e.Key == System.Windows.Input.Key.Return))
            {
                Navigate(txtPath.Text);
                txtPath.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Any text change, including those made by SetCurrentPath, swaps in the go button until
        /// SetNavigateUI runs.
        /// </summary>
        private void txtPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnNavigate.Visibility = System.Windows.Visibility.Visible;
            btnUpdate.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Handles the Click event of the btnOSK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void btnOSK_Click(object sender, RoutedEventArgs e)
        {
            KeyboardHelper.ShowSoftwareKeyboard();
        }
    }
}
