/*
 * Code-behind for a WPF user control that shows either a ClassEdit or a SubjectEdit child in
 * modePanel, depending on the view model's EditMode. Its buttons close the window with a dialog
 * result, minimize it, or open file dialogs whose chosen path goes to the view model's Manager for
 * import, export or Excel import. On the first real Loaded it builds the child for the current
 * mode and subscribes to the view model's ImportFromExcelButtonClicked event, and Unloaded removes
 * that subscription. Every handler reads the view model from DataContext at the moment it runs and
 * does nothing if that is not an EditMainViewModel.
 */
using Dorlaren.xSyncUILib;
using Dorlaren.xSyncUILib.UI;
using QualaTo.xSyncClassroom.Common.Utility;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View.Edit
{
    public partial class EditMain : UserControl
    {
        /// <summary>
        /// Set on the first Loaded and cleared only on a confirmed unload, so the mode child is
        /// built and the event handler attached once per real load instead of once per Loaded
        /// event.
        /// </summary>
        private bool _internalLoaded;

        public EditMain()
        {
            this.InitializeComponent();
            this.Loaded += this.EditMain_Loaded;
            this.Unloaded += this.EditMain_Unloaded;
        }

        private void EditMain_Loaded(object sender, RoutedEventArgs e)
        {
            if (this._internalLoaded)
                return;
            this._internalLoaded = true;
            // The child is built from the EditMode already in the DataContext, so the DataContext
            // must be set before the control loads, or modePanel stays empty.
            this.OnModeChange();

            var vmData = this.DataContext as EditMainViewModel;
            if (vmData != null) {
                // This handler is removed in EditMain_Unloaded, which looks up the view model from
                // DataContext in the same way.
                vmData.ImportFromExcelButtonClicked += ViewModel_ImportFromExcelButtonClicked;
            }
        }
        private void EditMain_Unloaded(object sender, RoutedEventArgs e)
        {
            // The flag is cleared and the view-model event released only when the helper reports a
            // real unload, so a transient Unloaded does not cause a second subscription on the
            // next Loaded, and a real one leaves none behind to be added again.
            if (!WPFHelper.CheckControlUnloaded(sender))
                return;
            this._internalLoaded = false;
            var vmData = this.DataContext as EditMainViewModel;
            if (vmData != null) {
                vmData.ImportFromExcelButtonClicked -= ViewModel_ImportFromExcelButtonClicked;
            }
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and returns true to its
            // caller; once ChangeClickEventOfBtnSave has run, btnSave no longer reaches this
            // handler.
            Window.GetWindow(this).DialogResult = true;
        }

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).WindowState = WindowState.Minimized;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Close and cancel both end the dialog with false, so the caller cannot tell them
            // apart.
            Window.GetWindow(this).DialogResult = false;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).DialogResult = false;
        }

        private void btnModeChange_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = this.DataContext as EditMainViewModel;
            if (viewModel != null)
                viewModel.EditMode = sender == this.btnModeEdit ? EnumEditMode.SubjectEdit : EnumEditMode.ClassEdit;
            OnModeChange();
        }

        private void OnModeChange()
        {
            var viewModel = this.DataContext as EditMainViewModel;
            if (viewModel != null) {
                // Each call clears modePanel and adds a new child, so anything held in the
                // previous ClassEdit or SubjectEdit instance is lost; any other EditMode leaves
                // the panel unchanged.
                switch (viewModel.EditMode) {
                    case EnumEditMode.ClassEdit:
                        this.modePanel.Children.Clear();
                        this.modePanel.Children.Add(new ClassEdit());
                        break;
                    case EnumEditMode.SubjectEdit:
                        this.modePanel.Children.Clear();
                        this.modePanel.Children.Add(new SubjectEdit());
                        break;
                    default:
                        break;
                }
            }
        }

        private void btnImport_Click(object sender, RoutedEventArgs e) {
            // BeginInvoke queues the dialog on the dispatcher, so it opens after the click handler
            // has returned.
            this.Dispatcher.BeginInvoke(new Action(() => {
                var ofd = new Microsoft.Win32.OpenFileDialog();
                ofd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The filter is a localized label followed by the pattern, in the "label|pattern"
                // form the file dialog expects.
                ofd.Filter = WPFHelper.FindStringResource("str_TabletLearning_ClassInfo_FileExtension_Char") + "(*.xcci)|*.xcci";
                ofd.FilterIndex = 0;
                ofd.Title = WPFHelper.FindStringResource("str_TabletLearning_ImportClassInfo_Dialog_Title");

                if (ofd.ShowDialog() == true)
                {
                    // The view model is read again after the dialog closes, so the import goes to
                    // whatever DataContext is set at that moment.
                    var viewModel = this.DataContext as EditMainViewModel;
                    if (viewModel != null)
                    {
                        viewModel.Manager.ImportClassInfo(viewModel.Data, ofd.FileName);
                    }
                }
            }));
        }

        private void btnExport_Click(object sender, RoutedEventArgs e) {
            this.Dispatcher.BeginInvoke(new Action(() => {
                var sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The default name joins a localized prefix, the current time formatted with
                // Define.CLASS_INFO_FILENAME_DATE_FORMAT, and the .xcci extension.
                sfd.FileName = WPFHelper.FindStringResource("str_TabletLearning_ExportClassInfo_Default_FileName_StartChar") + DateTime.Now.ToString(Define.CLASS_INFO_FILENAME_DATE_FORMAT) + ".xcci";
                sfd.Filter = WPFHelper.FindStringResource("str_TabletLearning_ClassInfo_FileExtension_Char") + "(*.xcci)|*.xcci";
                sfd.FilterIndex = 0;
                sfd.Title = WPFHelper.FindStringResource("str_TabletLearning_ExportClassInfo_Dialog_Title");

                if (sfd.ShowDialog() == true)
                {
                    var viewModel = this.DataContext as EditMainViewModel;
                    if (viewModel != null)
                    {
                        // Export writes the whole Data object, the same object that
                        // btnImport_Click imports into.
                        viewModel.Manager.Export(viewModel.Data, sfd.FileName);
                    }
                }
            }));
        }

        private void btnExcelImport_Click(object sender, RoutedEventArgs e) {
            this.Dispatcher.BeginInvoke(new Action(() => {
                var ofd = new Microsoft.Win32.OpenFileDialog();
                ofd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                ofd.Filter = WPFHelper.FindStringResource("str_TabletLearning_Excel_FileExtension_Char") + "(*.xls;*.xlsx)|*.xls;*.xlsx";
                ofd.FilterIndex = 0;
                ofd.Title = WPFHelper.FindStringResource("str_TabletLearning_ImportClassInfoExcel_Dialog_Title");

                if (ofd.ShowDialog() == true)
                {
                    var viewModel = this.DataContext as EditMainViewModel;
                    if (viewModel != null)
                    {
                        // Unlike the .xcci import, the Excel import goes into SelectedClassData
                        // rather than Data.
                        viewModel.Manager.ImportClassInfoExcel(viewModel.SelectedClassData, ofd.FileName);
                    }
                }
            }));

        }

        private void ViewModel_ImportFromExcelButtonClicked(object sender, EventArgs e)
        {
            // This runs the same dialog and import as btnExcelImport_Click, but it is started by
            // the view model's event rather than a button, so a change to one should be made to
            // the other as well.
            this.Dispatcher.BeginInvoke(new Action(() => {
                var ofd = new Microsoft.Win32.OpenFileDialog();
                ofd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                ofd.Filter = WPFHelper.FindStringResource("str_TabletLearning_Excel_FileExtension_Char") + "(*.xls;*.xlsx)|*.xls;*.xlsx";
                ofd.FilterIndex = 0;
                ofd.Title = WPFHelper.FindStringResource("str_TabletLearning_ImportClassInfoExcel_Dialog_Title");

                if (ofd.ShowDialog() == true)
                {
                    var viewModel = this.DataContext as EditMainViewModel;
                    if (viewModel != null)
                    {
                        viewModel.Manager.ImportClassInfoExcel(viewModel.SelectedClassData, ofd.FileName);
                    }
                }
            }));
        }

        /// <summary>
        /// Switches the control into the class-info creation tool layout, in which the save button
        /// relabels to export, the export button is hidden, and minimizing becomes available.
        /// </summary>
        public void ChangeUIForClassInfoCreateTool()
        {
            // ClassInfoManagerDialogTitle.Text の文言を、ツール起動用として差し替える
            this.ClassInfoManagerDialogTitle.Text = WPFHelper.FindStringResource("str_TabletLearning_ClassInfoCreateTool_DialogTitle");
            // btnSave の文言を、ツール起動用として差し替える
            this.btnSave.Content = WPFHelper.FindStringResource("str_TabletLearning_ClassInfoCreateTool_ButtonSave");
            // btnExport を非表示にする
            this.btnExport.Visibility = Visibility.Hidden;
            this.btnMinimize.Visibility = Visibility.Visible;

            // btnSave の Click に対するイベントとして、[出力]ボタンの押下時イベントをセットする
            this.ChangeClickEventOfBtnSave();
        }

        private void ChangeClickEventOfBtnSave()
        {
            // btnSave に対する Click時イベントとして設定していたイベントを削除
            this.btnSave.Click -= this.btnSave_Click;
            // btnExport を btnSave に対する Click時イベントとして設定
            this.btnSave.Click += this.btnExport_Click;
        }
    }
}
