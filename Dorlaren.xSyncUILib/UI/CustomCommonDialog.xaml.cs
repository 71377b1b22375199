/*
 * Shows a modal message dialog with a chosen button set, icon, optional button captions and an
 * optional "do not show again" checkbox. The static helpers build one, show it modally and return
 * its DialogResult once it closes. Each button handler, and the Enter and Escape keys through
 * those handlers, passes its choice through ConvertDialogResult. That maps the choice onto the
 * button set fixed in the constructor, so Enter in a Yes/No dialog reports Yes. Each handler
 * stores the result, raises DialogSelect, then calls HideProc. CurrentMainWindow is a shared
 * static used as owner by every helper except ShowDialogUseStringResource.
 */
using QualaTo.xSyncClassroom.Common.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// CustomCommonDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class CustomCommonDialog : DialogWindowBase
    {
        /// <summary>
        /// 選択時のイベント引数クラス
        /// </summary>
        public class DialogSelectEventArgs : EventArgs
        {
            /// <summary>
            /// ダイアログの選択結果
            /// </summary>
            public DIALOG_RESULT DialogResult { get; private set; }

            /// <summary>
            /// プロパティを指定するコンストラクタ
            /// </summary>
            /// <param name="dialogResult"></param>
            public DialogSelectEventArgs(DIALOG_RESULT dialogResult)
            {
                DialogResult = dialogResult;
            }
        }

        /// <summary>
        /// 使用するボタンパターン
        /// </summary>
        public enum DIALOG_BUTTON
        {
            /// <summary>
            /// OKのみ
            /// </summary>
            Ok,

            /// <summary>
            /// OKとCancel
            /// </summary>
            OkCancel,

            /// <summary>
            /// はいといいえ
            /// </summary>
            YesNo,

            /// <summary>
            /// はい、いいえとキャンセル
            /// </summary>
            YesNoCancel,
        }

        /// <summary>
        /// 使用するアイコンパターン
        /// </summary>
        public enum DIALOG_ICON
        {
            /// <summary>
            /// 情報
            /// </summary>
            Information,

            /// <summary>
            /// 問い合わせ
            /// </summary>
            Question,

            /// <summary>
            /// 警告
            /// </summary>
            Warning,

            /// <summary>
            /// エラー
            /// </summary>
            Error,
        }

        /// <summary>
        /// 選択結果パターン
        /// </summary>
        public enum DIALOG_RESULT
        {
            /// <summary>
            /// OKが指定された
            /// </summary>
            OK,

            /// <summary>
            /// キャンセルが指定された
            /// </summary>
            Cancel,

            /// <summary>
            /// Yesが指定された
            /// </summary>
            Yes,

            /// <summary>
            /// Noが指定された
            /// </summary>
            No,
        }

        #region プロパティ
        /// <summary>
        /// Button set fixed by the constructor. ConvertDialogResult reads it on every choice, so it
        /// has to be assigned before that method is first called.
        /// </summary>
        DIALOG_BUTTON dialogButton;
        #endregion

        #region プロパティ
        /// <summary>
        /// 選択結果
        /// </summary>
        public DIALOG_RESULT DialogResult { get; private set; }

        /// <summary>
        /// 「次回から表示しない」がチェックされているか
        /// </summary>
        public bool IsCheckedShowDialog { get; private set; }
        #endregion

        #region イベント
        /// <summary>
        /// ボタンのクリックイベント
        /// </summary>
        public event EventHandler<DialogSelectEventArgs> DialogSelect;

        /// <summary>
        /// ボタン選択時に発行するイベント
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnDialogSelect(DialogSelectEventArgs e)
        {
            // With no subscribers the event is null, and the check skips the call.
            if (DialogSelect != null)
            {
                DialogSelect(this, e);
            }
        }
        #endregion

        #region ロジック
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="message">メッセージ</param>
        /// <param name="dialogButton">ボタン設定</param>
        /// <param name="dialogIcon">アイコン設定</param>
        public CustomCommonDialog(string title, string message, DIALOG_BUTTON dialogButton = DIALOG_BUTTON.Ok, DIALOG_ICON dialogIcon = DIALOG_ICON.Information, string btnOkText = null, string btnYesText = null, string btnNoText = null, string btnCancelText = null, bool useCheckbox = false, string checkboxTitle = null)
        {
            // Creates the named XAML elements (txtTitle, btnOk, chkShowDialog and the rest), so it
            // must run before any of them is touched below.
            InitializeComponent();

            // Must come before the next statement, because ConvertDialogResult switches on this
            // field. With the default Ok set, the initial result becomes OK; with YesNo it becomes
            // No.
            this.dialogButton = dialogButton;
            // A dialog closed without a button or key reports what Cancel (Escape) gives.
            this.DialogResult = this.ConvertDialogResult(DIALOG_RESULT.Cancel);

            txtTitle.Text = title;
            txtMessage.Text = message;

            // Visibility and icon come from the enums; the caption overrides below only change
            // Content and never visibility.
            SetButton(dialogButton);
            SetIcon(dialogIcon);

            ExclusionKeySend = true;

            // A null caption keeps the text from the XAML. Any non-null string, even an empty one,
            // replaces it.
            if (btnOkText != null)
            {
                btnOk.Content = btnOkText;
            }
            if (btnYesText != null)
            {
                btnYes.Content = btnYesText;
            }
            if (btnNoText != null)
            {
                btnNo.Content = btnNoText;
            }
            if (btnCancelText != null)
            {
                btnCancel.Content = btnCancelText;
            }


            // checkboxTitle is shown as given; a null title with useCheckbox true gives an empty
            // label next to a visible box.
            if (useCheckbox)
            {
                chkShowDialog.Visibility = System.Windows.Visibility.Visible;
                txtShowDialog.Text = checkboxTitle;
            }
            else
            {
                // Hidden rather than Collapsed, so the checkbox row keeps its space and the layout
                // matches the checkbox variant.
                chkShowDialog.Visibility = System.Windows.Visibility.Hidden;
                txtShowDialog.Text = null;
            }

        }

        /// <summary>
        /// ウィンドウのスケールを更新します
        /// </summary>
        protected override void UpdateScale()
        {
        }

        /// <summary>
        /// ボタンの表示/非表示を設定する
        /// </summary>
        /// <param name="dialogButton"></param>
        private void SetButton(DIALOG_BUTTON dialogButton)
        {
            bool okButton = false;
            bool yesButton = false;
            bool noButton = false;
            bool cancelButton = false;

            // Fixes which buttons are visible, for example YesNoCancel shows Yes, No and Cancel.
            // An undefined enum value falls to default and shows only OK.
            switch (dialogButton)
            {
                case DIALOG_BUTTON.Ok:
                    okButton = true;
                    break;
                case DIALOG_BUTTON.OkCancel:
                    okButton = true;
                    cancelButton = true;
                    break;
                case DIALOG_BUTTON.YesNo:
                    yesButton = true;
                    noButton = true;
                    break;
                case DIALOG_BUTTON.YesNoCancel:
                    yesButton = true;
                    noButton = true;
                    cancelButton = true;
                    break;
                default:
                    okButton = true;
                    break;
            }

            // Collapsed buttons take no layout space, so the visible ones close up.
            btnOk.Visibility = okButton ? Visibility.Visible : Visibility.Collapsed;
            btnYes.Visibility = yesButton ? Visibility.Visible : Visibility.Collapsed;
            btnNo.Visibility = noButton ? Visibility.Visible : Visibility.Collapsed;
            btnCancel.Visibility = cancelButton ? Visibility.Visible : Visibility.Collapsed;

        }

        /// <summary>
        /// アイコンを設定する
        /// </summary>
        /// <param name="dialogIcon"></param>
        private void SetIcon(DIALOG_ICON dialogIcon)
        {
            BitmapImage source = null;

            // Icons are looked up in application resources by key. A missing key, or a resource
            // that is not a BitmapImage, yields null.
            switch (dialogIcon)
            {
                case DIALOG_ICON.Question:
                    source = Application.Current.Resources["common_dialog_icn_question"] as BitmapImage;
                    break;

                case DIALOG_ICON.Warning:
                    source = Application.Current.Resources["common_dialog_icn_warning"] as BitmapImage;
                    break;

                case DIALOG_ICON.Error:
                    source = Application.Current.Resources["common_dialog_icn_error"] as BitmapImage;
                    break;

                default:
                    source = Application.Current.Resources["common_dialog_icn_information"] as BitmapImage;
                    break;
            }

            if (source != null)
            {
                // Freezing makes the bitmap read-only. Because it is the shared application
                // resource, it stays frozen for every later dialog too.
                source.Freeze();
            }
            // A null source leaves the icon area empty, with no exception.
            imgIcon.Source = source;
        }



        #region イベント処理
        private void Base_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter always goes to the OK handler and Escape to the Cancel handler, even when
            // those buttons are collapsed. ConvertDialogResult then turns them into the visible
            // set, so in a YesNo dialog Enter gives Yes and Escape gives No. Setting Handled stops
            // further routing of the key.
            if (e.Key == Key.Return)
            {
                // Entr
                e.Handled = true;
                btnOk_Click(null, null);
            }
            else if (e.Key == Key.Escape)
            {
                // Esc
                e.Handled = true;
                btnCancel_Click(null, null);
            }
        }

        /// <summary>
        /// The handler ignores sender and e, which is why the key handler can pass null for both.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The checkbox state is kept only for OK and Yes. No and Cancel, including Escape,
            // always store false.
            this.IsCheckedShowDialog = chkShowDialog.IsChecked.Value;
            this.DialogResult = this.ConvertDialogResult(DIALOG_RESULT.OK);
            // Raised before HideProc, so subscribers see the final converted result while the
            // dialog is still open.
            OnDialogSelect(new DialogSelectEventArgs(this.DialogResult));
            this.HideProc();
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            this.IsCheckedShowDialog = chkShowDialog.IsChecked.Value;
            this.DialogResult = this.ConvertDialogResult(DIALOG_RESULT.Yes);
            OnDialogSelect(new DialogSelectEventArgs(this.DialogResult));
            this.HideProc();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            // Declining never reports the checkbox as ticked, whatever its state.
            this.IsCheckedShowDialog = false;
            this.DialogResult = this.ConvertDialogResult(DIALOG_RESULT.No);
            OnDialogSelect(new DialogSelectEventArgs(this.DialogResult));
            this.HideProc();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.IsCheckedShowDialog = false;
            this.DialogResult = this.ConvertDialogResult(DIALOG_RESULT.Cancel);
            OnDialogSelect(new DialogSelectEventArgs(this.DialogResult));
            this.HideProc();
        }
        #endregion

        /// <summary>
        /// ダイアログの選択結果から事実の結果に変換する
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private DIALOG_RESULT ConvertDialogResult(DIALOG_RESULT result)
        {
            // Reconciles a raw choice with the button set. For example, the raw result OK becomes
            // Yes under YesNo, and Cancel becomes No. An unknown set returns the choice unchanged.
            switch (dialogButton)
            {
                case DIALOG_BUTTON.Ok:
                    return this.ConvertDialogResult_Ok(result);
                case DIALOG_BUTTON.OkCancel:
                    return this.ConvertDialogResult_OkCancel(result);
                case DIALOG_BUTTON.YesNo:
                    return this.ConvertDialogResult_YesNo(result);
                case DIALOG_BUTTON.YesNoCancel:
                    return this.ConvertDialogResult_YesNoCancel(result);
                default:
                    return result;
            }
        }

        /// <summary>
        /// OKボタンの場合の結果を取得する
        /// </summary>
        /// <returns></returns>
        private DIALOG_RESULT ConvertDialogResult_Ok(DIALOG_RESULT result)
        {
            // Every input gives OK, so Escape and the constructor default also report OK in an
            // OK-only dialog.
            return DIALOG_RESULT.OK;
        }

        /// <summary>
        /// OK/Cancelボタンの場合の結果を取得する
        /// </summary>
        /// <returns></returns>
        private DIALOG_RESULT ConvertDialogResult_OkCancel(DIALOG_RESULT result)
        {
            // Yes becomes OK and No becomes Cancel; OK and Cancel pass through unchanged.
            switch (result)
            {
                case DIALOG_RESULT.Yes:
                    return DIALOG_RESULT.OK;
                case DIALOG_RESULT.No:
                    return DIALOG_RESULT.Cancel;
                default:
                    return result;
            }
        }

        /// <summary>
        /// Yes/Noボタンの場合の結果を取得する
        /// </summary>
        /// <returns></returns>
        private DIALOG_RESULT ConvertDialogResult_YesNo(DIALOG_RESULT result)
        {
            // OK becomes Yes and Cancel becomes No, so this set only ever reports Yes or No,
            // Escape included.
            switch (result)
            {
                case DIALOG_RESULT.OK:
                    return DIALOG_RESULT.Yes;
                case DIALOG_RESULT.Cancel:
                    return DIALOG_RESULT.No;
                default:
                    return result;
            }
        }

        /// <summary>
        /// Yes/No/Cancelボタンの場合の結果を取得する
        /// </summary>
        /// <returns></returns>
        private DIALOG_RESULT ConvertDialogResult_YesNoCancel(DIALOG_RESULT result)
        {
            // Only OK changes, to Yes (the Enter path); Cancel stays Cancel because this set has
            // its own Cancel button.
            switch (result)
            {
                case DIALOG_RESULT.OK:
                    return DIALOG_RESULT.Yes;
                default:
                    return result;
            }
        }
        #endregion

        #region スタティックメソッド
        /// <summary>
        /// 簡易ダイアログを表示する
        /// </summary>
        public static DIALOG_RESULT ShowDialog(string title, string message, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon)
        {
            // Passes a null owner, which the next overload replaces with CurrentMainWindow.
            return ShowDialog(null, title, message, dialogButton, dialogIcon);
        }

        public static DIALOG_RESULT ShowDialog(Window owner, string title, string message, DIALOG_BUTTON dialogButton = DIALOG_BUTTON.Ok, DIALOG_ICON dialogIcon = DIALOG_ICON.Information)
        {
            // An explicit owner wins. Otherwise CurrentMainWindow is used, and it may itself be
            // null.
            CustomCommonDialog dialog = new CustomCommonDialog(title, message, dialogButton, dialogIcon)
            {
                Owner = owner ?? CurrentMainWindow,
            };
            // ShowDialog blocks until the window closes, so the result read next is final.
            dialog.ShowDialog();

            // If the window closes without a button or key, this is the Cancel result.
            return dialog.DialogResult;
        }

        public static DIALOG_RESULT ShowDialog(string title, string message, DIALOG_BUTTON dialogButton = DIALOG_BUTTON.Ok, DIALOG_ICON dialogIcon = DIALOG_ICON.Information, string btnOkText = null, string btnYesText = null, string btnNoText = null, string btnCancelText = null)
        {
            // The caption overload always uses CurrentMainWindow as owner and cannot take an
            // explicit one.
            CustomCommonDialog dialog = new CustomCommonDialog(title, message, dialogButton, dialogIcon, btnOkText, btnYesText, btnNoText, btnCancelText)
            {
                Owner = CurrentMainWindow,
            };
            dialog.ShowDialog();

            return dialog.DialogResult;
        }

        /// <summary>
        /// リソース内からメッセージを生成してダイアログを表示する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="msgParams"></param>
        /// <returns></returns>
        public static DIALOG_RESULT ShowDialogUseStringResource(string key, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon = DIALOG_ICON.Information, params object[] msgParams)
        {
            return ShowDialogUseStringResource(key, dialogButton, dialogIcon, false, null, msgParams);
        }

        /// <summary>
        /// リソース内からメッセージを生成してダイアログを表示する_２
        /// </summary>
        /// <param name="key"></param>
        /// <param name="msgParams"></param>
        /// <returns></returns>
        public static DIALOG_RESULT ShowDialogUseStringResource2(string key, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon, params object[] msgParams)
        {
            return ShowDialogUseStringResource2(key, dialogButton, dialogIcon, false, null, msgParams);
        }

        /// <summary>
        /// リソース内からメッセージを生成してダイアログを表示する
        /// </summary>
        /// <param name="key"></param>
        /// <param name="msgParams"></param>
        /// <returns></returns>
        public static DIALOG_RESULT ShowDialogUseStringResource(string key, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon, bool useCheckbox, string checkboxTitle, params object[] msgParams)
        {
            // Title and message come from two resources derived from the key; for key "X" they are
            // "X_Title" and "X_Msg".
            string title = WPFHelper.FindStringResource(key + "_Title");
            string message = WPFHelper.FindStringResource(key + "_Msg");
            if (msgParams != null && msgParams.Length > 0)
            {
                // Formatting happens only when arguments are passed, so a message with literal
                // braces is shown unchanged when called without arguments.
                message = string.Format(message, msgParams);
            }
            // No Owner is set here, unlike the "2" variant below, which is the only difference
            // between the two.
            CustomCommonDialog dialog = new CustomCommonDialog(title, message, dialogButton, dialogIcon, useCheckbox: useCheckbox, checkboxTitle: checkboxTitle);
            dialog.ShowDialog();

            return dialog.DialogResult;
        }

        /// <summary>
        /// リソース内からメッセージを生成してダイアログを表示する_２
        /// </summary>
        /// <param name="key"></param>
        /// <param name="msgParams"></param>
        /// <returns></returns>
        public static DIALOG_RESULT ShowDialogUseStringResource2(string key, DIALOG_BUTTON dialogButton, DIALOG_ICON dialogIcon, bool useCheckbox, string checkboxTitle, params object[] msgParams)
        {
            string title = WPFHelper.FindStringResource(key + "_Title");
            string message = WPFHelper.FindStringResource(key + "_Msg");
            if (msgParams != null && msgParams.Length > 0)
            {
                message = string.Format(message, msgParams);
            }
            // Same steps as the method above, but owned by CurrentMainWindow.
            CustomCommonDialog dialog = new CustomCommonDialog(title, message, dialogButton, dialogIcon, useCheckbox: useCheckbox, checkboxTitle: checkboxTitle)
            {
                Owner = CurrentMainWindow,
            };
            dialog.ShowDialog();

            return dialog.DialogResult;
        }

        /// <summary>
        /// メインウィンドウでないウィンドウからCommonDialogを表示する際にメインウィンドウの代理登録する
        /// </summary>
        public static Window CurrentMainWindow { get; set; }
        #endregion
    }
}
