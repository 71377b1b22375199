/*
 * Backs an editing screen for three lists held in a LessonData: the classes, the students of the
 * one selected class, and the subjects. Each list has Up/Down, Add, Edit and Remove commands, and
 * the class and kana lists also have a sort toggle; each command pairs an On method with a Can
 * method. Moves, adds, removals and sorts go through ObservableCollectionHelper. Add, edit and
 * remove actions first show a dialog queued on the UI dispatcher and change the data only when the
 * user confirms. Changing a selection, or raising CollectionChanged on a watched collection,
 * re-queries the CanExecute of that list's commands so the buttons stay in step with the data.
 */
using System.Collections.Specialized;
using System.Globalization;
using System.Windows;
using Dorlaren.xSyncUILib.UI;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Host.ClassSelect.Converter;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View.Edit
{
	/// <summary>
	/// Holds one selection per list, and all of its commands read those selections when they run,
	/// so commands act on whatever is selected at that moment.
	/// </summary>
	public class EditMainViewModel : ViewModelBase
	{
		/// <summary>
		/// Starting width of the kana column, copied into ColumnWidthOfKanaInStudentList by the
		/// constructor; 160.0f is a float literal widened to double, and 160 converts exactly.
		/// </summary>
		public const double COLUMN_WIDTH_OF_KANA_IN_STUDENT_LIST = 160.0f;

		private LessonClassData _SelectedClassData;
		private LessonStudentData _SelectedStudent;
		private LessonSubjectData _SelectedSubject;
		private EnumEditMode _EditMode;
		private double _ColumnWidthOfKanaInStudentList;
		private Visibility _ColumnVisibilityOfKanaInStudentList = Visibility.Visible;
		/// <summary>
		/// Direction flags for the two sort toggles: false means the next press sorts ascending,
		/// true means the next press sorts descending.
		/// </summary>
		private bool _IsSortAscOfClass = false;
		/// <summary>
		/// A single flag for the view model, not one per class, so after switching classes the next
		/// kana sort press continues from where the previous class's toggle left off.
		/// </summary>
		private bool _IsSortAscOfKana = false;

		public ClassSelectManager Manager { get; private set; }
		public LessonData Data { get; private set; }

		public LessonClassData SelectedClassData
		{
			get { return _SelectedClassData; }
			set
			{
				// 選択クラスのStudentsコレクションのイベント削除
				if (_SelectedClassData != null && _SelectedClassData != value)
				{
					// The handler is detached before a different class is stored, so a class that
					// is no longer selected stops refreshing the student commands. Assigning the
					// same class again keeps its handler, so at most one class's Students
					// collection feeds these commands at a time.
					_SelectedClassData.Students.CollectionChanged -= Students_CollectionChanged;
				}
				// Detaching happens before SetProperty and attaching after it, so the handler is
				// always moved from the old value to the stored new one; a null value detaches
				// only.
				if (SetProperty(ref _SelectedClassData, value, nameof(SelectedClassData)))
				{
					// The Up, Down, Edit and Remove checks for classes depend on which class is
					// selected, and every student check first tests SelectedClassData for null, so
					// both groups must be re-queried.
					OnClassCommandCanExecuteChanged();
					OnStudentCommandCanExecuteChanged();

					// 選択クラスのStudentsコレクションのイベント追加
					if (_SelectedClassData != null)
					{
						_SelectedClassData.Students.CollectionChanged += Students_CollectionChanged;
					}
				}
			}
		}
		public LessonStudentData SelectedStudent
		{
			get { return _SelectedStudent; }
			set
			{
				// Only the student commands read SelectedStudent, so only that group is refreshed
				// when it changes.
				if (SetProperty(ref _SelectedStudent, value, nameof(SelectedStudent)))
				{
					OnStudentCommandCanExecuteChanged();
				}
			}
		}
		public LessonSubjectData SelectedSubject
		{
			get { return _SelectedSubject; }
			set
			{
				if (SetProperty(ref _SelectedSubject, value, nameof(SelectedSubject)))
				{
					OnSubjectCommandCanExecuteChanged();
				}
			}
		}
		public EnumEditMode EditMode
		{
			get => _EditMode;
			set => SetProperty(ref _EditMode, value, nameof(EditMode));
		}
		public double ColumnWidthOfKanaInStudentList
		{
			get => _ColumnWidthOfKanaInStudentList;
			set => SetProperty(ref _ColumnWidthOfKanaInStudentList, value, nameof(ColumnWidthOfKanaInStudentList));
		}
		public Visibility ColumnVisibilityOfKanaInStudentList
		{
			get => _ColumnVisibilityOfKanaInStudentList;
			set => SetProperty(ref _ColumnVisibilityOfKanaInStudentList, value, nameof(ColumnVisibilityOfKanaInStudentList));
		}
		public bool IsSortAscOfClass
		{
			get => _IsSortAscOfClass;
			set => SetProperty(ref _IsSortAscOfClass, value, nameof(IsSortAscOfClass));
		}
		public bool IsSortAscOfKana
		{
			get => _IsSortAscOfKana;
			set => SetProperty(ref _IsSortAscOfKana, value, nameof(IsSortAscOfKana));
		}

		public EditMainCommand SelectedClassUpCommand { get; set; }
		public EditMainCommand SelectedClassDownCommand { get; set; }
		public EditMainCommand ClassAddCommand { get; set; }
		public EditMainCommand ClassEditCommand { get; set; }
		public EditMainCommand ClassRemoveCommand { get; set; }
		public EditMainCommand ClassOrderByDescendingCommand { get; set; }
		public EditMainCommand SelectedStudentUpCommand { get; set; }
		public EditMainCommand SelectedStudentDownCommand { get; set; }
		public EditMainCommand StudentAddCommand { get; set; }
		public EditMainCommand StudentAddSampleCommand { get; set; }
		public EditMainCommand ImportFromExcelCommand { get; set; }
		public EditMainCommand StudentEditCommand { get; set; }
		public EditMainCommand StudentRemoveCommand { get; set; }
		public EditMainCommand StudentRemoveAllCommand { get; set; }
		public EditMainCommand StudentKanaOrderByDescendingCommand { get; set; }
		public EditMainCommand SelectedSubjectUpCommand { get; set; }
		public EditMainCommand SelectedSubjectDownCommand { get; set; }
		public EditMainCommand SubjectAddCommand { get; set; }
		public EditMainCommand SubjectEditCommand { get; set; }
		public EditMainCommand SubjectRemoveCommand { get; set; }

		public event System.EventHandler ImportFromExcelButtonClicked;
		/// <summary>
		/// Subscribes to Data.Classes and Data.Subjects here and never detaches them in this class;
		/// the Students handler is instead moved in the SelectedClassData setter, because that
		/// collection changes with the selection.
		/// </summary>
		public EditMainViewModel(ClassSelectManager manager, LessonData data)
		{
			Manager = manager;
			Data = data;

			// The kana column is shown only in Japanese, as the kana field of the input dialogs.
			ColumnWidthOfKanaInStudentList = COLUMN_WIDTH_OF_KANA_IN_STUDENT_LIST;
			ColumnVisibilityOfKanaInStudentList = LanguageHelper.IsJapanese ? Visibility.Visible : Visibility.Collapsed;

			// 各リスト内のコレクションのイベント追加
			// クラスリスト
			Data.Classes.CollectionChanged += Classes_CollectionChanged;
			// 科目リスト
			Data.Subjects.CollectionChanged += Subjects_CollectionChanged;

			// クラスリストのコマンド
			SelectedClassUpCommand = new EditMainCommand(OnSelectedClassUpCommand, CanSelectedClassUpCommand);
			SelectedClassDownCommand = new EditMainCommand(OnSelectedClassDownCommand, CanSelectedClassDownCommand);
			ClassAddCommand = new EditMainCommand(OnClassAddCommand, CanClassAddCommand);
			ClassEditCommand = new EditMainCommand(OnClassEditCommand, CanClassEditCommand);
			ClassRemoveCommand = new EditMainCommand(OnClassRemoveCommand, CanClassRemoveCommand);
			ClassOrderByDescendingCommand = new EditMainCommand(OnClassOrderByDescendingCommand, CanClassOrderByDescendingCommand);
			// 生徒リストのコマンド
			SelectedStudentUpCommand = new EditMainCommand(OnSelectedStudentUpCommand, CanSelectedStudentUpCommand);
			SelectedStudentDownCommand = new EditMainCommand(OnSelectedStudentDownCommand, CanSelectedStudentDownCommand);
			StudentAddCommand = new EditMainCommand(OnStudentAddCommand, CanStudentAddCommand);
			StudentAddSampleCommand = new EditMainCommand(OnStudentAddSampleCommand, CanStudentAddSampleCommand);
			ImportFromExcelCommand = new EditMainCommand(OnImportFromExcelCommand, CanImportFromExcelCommand);
			StudentEditCommand = new EditMainCommand(OnStudentEditCommand, CanStudentEditCommand);
			StudentRemoveCommand = new EditMainCommand(OnStudnetRemoveCommand, CanStudnetRemoveCommand);
			StudentRemoveAllCommand = new EditMainCommand(OnStudnetRemoveAllCommand, CanStudnetRemoveAllCommand);
			StudentKanaOrderByDescendingCommand = new EditMainCommand(OnStudentKanaOrderByDescendingCommand, CanStudentKanaOrderByDescendingCommand);
			// 科目リストのコマンド
			SelectedSubjectUpCommand = new EditMainCommand(OnSelectedSubjectUpCommand, CanSelectedSubjectUpCommand);
			SelectedSubjectDownCommand = new EditMainCommand(OnSelectedSubjectDownCommand, CanSelectedSubjectDownCommand);
			SubjectAddCommand = new EditMainCommand(OnSubjectAddCommand, CanSubjectAddCommand);
			SubjectEditCommand = new EditMainCommand(OnSubjectEditCommand, CanSubjectEditCommand);
			SubjectRemoveCommand = new EditMainCommand(OnSubjectRemoveCommand, CanSubjectRemoveCommand);
		}

		/// <summary>
		/// Any change to the class list (add, remove, move, sort) can change the count limit, the
		/// first/last position checks or the sort check, so all class commands are re-queried.
		/// </summary>
		private void Classes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// クラスリストのコマンド
			OnClassCommandCanExecuteChanged();
		}
		private void Students_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// 生徒リストのコマンド
			OnStudentCommandCanExecuteChanged();
		}
		private void Subjects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// 科目リストのコマンド
			OnSubjectCommandCanExecuteChanged();
		}

		/// <summary>
		/// Calls OnCanExecuteChanged on every command in the group so bound buttons call their Can
		/// methods again; this runs from the selection setters and the collection handlers.
		/// </summary>
		private void OnClassCommandCanExecuteChanged()
		{
			// クラスリストのコマンド
			SelectedClassUpCommand.OnCanExecuteChanged();
			SelectedClassDownCommand.OnCanExecuteChanged();
			ClassAddCommand.OnCanExecuteChanged();
			ClassEditCommand.OnCanExecuteChanged();
			ClassRemoveCommand.OnCanExecuteChanged();
			ClassOrderByDescendingCommand.OnCanExecuteChanged();
		}
		private void OnStudentCommandCanExecuteChanged()
		{
			// 生徒リストのコマンド
			SelectedStudentUpCommand.OnCanExecuteChanged();
			SelectedStudentDownCommand.OnCanExecuteChanged();
			StudentAddCommand.OnCanExecuteChanged();
			StudentAddSampleCommand.OnCanExecuteChanged();
			ImportFromExcelCommand.OnCanExecuteChanged();
			StudentEditCommand.OnCanExecuteChanged();
			StudentRemoveCommand.OnCanExecuteChanged();
			StudentRemoveAllCommand.OnCanExecuteChanged();
			StudentKanaOrderByDescendingCommand.OnCanExecuteChanged();
		}
		private void OnSubjectCommandCanExecuteChanged()
		{
			// 科目リストのコマンド
			SelectedSubjectUpCommand.OnCanExecuteChanged();
			SelectedSubjectDownCommand.OnCanExecuteChanged();
			SubjectAddCommand.OnCanExecuteChanged();
			SubjectEditCommand.OnCanExecuteChanged();
			SubjectRemoveCommand.OnCanExecuteChanged();
		}


		private void OnSelectedClassUpCommand(object obj)
		{
			// Moves the selected class one place toward the start of Data.Classes; the resulting
			// CollectionChanged reaches Classes_CollectionChanged, which refreshes the Up/Down
			// enablement for the new position.
			ObservableCollectionHelper.OnMoveItemUp<LessonClassData>(Data.Classes, SelectedClassData);
		}
		private bool CanSelectedClassUpCommand(object obj)
		{
			return ObservableCollectionHelper.CanMoveItemUp<LessonClassData>(Data.Classes, SelectedClassData);
		}
		private void OnSelectedClassDownCommand(object obj)
		{
			ObservableCollectionHelper.OnMoveItemDown<LessonClassData>(Data.Classes, SelectedClassData);
		}
		private bool CanSelectedClassDownCommand(object obj)
		{
			return ObservableCollectionHelper.CanMoveItemDown<LessonClassData>(Data.Classes, SelectedClassData);
		}


		private void OnClassAddCommand(object obj)
		{
			// The dialog work is queued with BeginInvoke, so the command returns before the modal
			// dialog opens and the lambda runs later on the UI thread.
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// クラス名入力データ生成
				CommonInputDialogItemTextData classNameData = CreateInputDataClassName(string.Empty);

				// クラス追加のダイアログ
				var viewModel = new CommonInputDialogViewModel()
				{
					Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_ClassAdd_Title"),
					Icon = WPFHelper.FindResource<System.Windows.Media.Imaging.BitmapSource>("tabletLearning_edit_class_icon"),
					Items =
					{
						classNameData,
					},
				};
				// Only a true result from ShowDialog creates the class; a cancelled dialog leaves
				// Data.Classes unchanged.
				if (CommonInputDialog.ShowDialog(viewModel))
				{
					// クラスデータ作成
					LessonClassData classData = new LessonClassData()
					{
						Name = classNameData.Text,
					};
					// リストアイテム追加
					ObservableCollectionHelper.OnAddItem<LessonClassData>(Data.Classes, classData);
				}
			}));
		}
		private bool CanClassAddCommand(object obj)
		{
			// Uses >=, so once Count reaches CLASS_COUNT_MAX the add button is disabled, and
			// adding the last allowed class triggers the collection handler that makes this check
			// run again.
			if (Data.Classes.Count >= Define.CLASS_COUNT_MAX)
			{
				return false;
			}
			return true;
		}
		private void OnClassEditCommand(object obj)
		{
			// The dialog is pre-filled with the current name, and the name is written back only on
			// confirm, straight into the selected LessonClassData; the list itself is not changed,
			// so no CollectionChanged is raised.
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// クラス名入力データ生成
				CommonInputDialogItemTextData classNameData = CreateInputDataClassName(SelectedClassData.Name);

				// クラス編集のダイアログ
				var viewModel = new CommonInputDialogViewModel()
				{
					Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_ClassEdit_Title"),
					Icon = WPFHelper.FindResource<System.Windows.Media.Imaging.BitmapSource>("tabletLearning_edit_class_icon"),
					Items =
					{
						classNameData,
					},
				};
				if (CommonInputDialog.ShowDialog(viewModel))
				{
					// データに入力値をセット
					SelectedClassData.Name = classNameData.Text;
				}
			}));
		}
		private bool CanClassEditCommand(object obj)
		{
			if (SelectedClassData is null)
			{
				return false;
			}
			return true;
		}
		private void OnClassRemoveCommand(object obj)
		{
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// The class name is passed as an argument to the string resource, so the
				// confirmation message can show which class will be removed; any result other than
				// OK leaves the list as it is.
				var result = CustomCommonDialog.ShowDialogUseStringResource("str_TabletLearning_ClassSelect_Dialog_ClassRemove", CustomCommonDialog.DIALOG_BUTTON.OkCancel, CustomCommonDialog.DIALOG_ICON.Information, SelectedClassData.Name);
				if (result == CustomCommonDialog.DIALOG_RESULT.OK)
				{
					ObservableCollectionHelper.OnRemoveItem<LessonClassData>(Data.Classes, SelectedClassData);
				}
			}));
		}
		private bool CanClassRemoveCommand(object obj)
		{
			// 空の場合は何もやらない
			return ObservableCollectionHelper.CanRemoveItem<LessonClassData>(Data.Classes, SelectedClassData);
		}
		/// <summary>
		/// Toggles on each press: the first press sorts ascending by Name and sets the flag, the
		/// next press sorts descending and clears it. For names B, A, C that gives A, B, C and then
		/// C, B, A.
		/// </summary>
		private void OnClassOrderByDescendingCommand(object obj)
		{
			// 昇降順切替
			if (IsSortAscOfClass == false)
			{
				// 昇順で並び替えて、昇順フラグを立てる
				ObservableCollectionHelper.OnOrderBy<LessonClassData, string>(Data.Classes, item => item.Name);
				IsSortAscOfClass = true;
			}
			else
			{
				// 降順で並び替えて、昇順フラグを下げる
				ObservableCollectionHelper.OnOrderByDescending<LessonClassData, string>(Data.Classes, item => item.Name);
				IsSortAscOfClass = false;
			}
		}
		/// <summary>
		/// Checks the direction that the next press will use, so the predicate matches what
		/// OnClassOrderByDescendingCommand is about to do.
		/// </summary>
		private bool CanClassOrderByDescendingCommand(object arg)
		{
			if (IsSortAscOfClass == false)
			{
				return ObservableCollectionHelper.CanOrderBy(Data.Classes);
			}
			return ObservableCollectionHelper.CanOrderByDescending(Data.Classes);
		}


		private void OnSelectedStudentUpCommand(object obj)
		{
			// Works on the Students collection of the selected class; the move raises that
			// collection's CollectionChanged, which reaches Students_CollectionChanged through the
			// handler attached in the SelectedClassData setter.
			ObservableCollectionHelper.OnMoveItemUp<LessonStudentData>(SelectedClassData.Students, SelectedStudent);
		}
		private bool CanSelectedStudentUpCommand(object obj)
		{
			// With no selected class there is no Students collection to check, so the command is
			// disabled before the helper is called.
			if (SelectedClassData is null)
			{
				return false;
			}
			return ObservableCollectionHelper.CanMoveItemUp<LessonStudentData>(SelectedClassData.Students, SelectedStudent);
		}
		private void OnSelectedStudentDownCommand(object obj)
		{
			ObservableCollectionHelper.OnMoveItemDown<LessonStudentData>(SelectedClassData.Students, SelectedStudent);
		}
		private bool CanSelectedStudentDownCommand(object obj)
		{
			if (SelectedClassData is null)
			{
				return false;
			}
			return ObservableCollectionHelper.CanMoveItemDown<LessonStudentData>(SelectedClassData.Students, SelectedStudent);
		}


		public void OnStudentAddCommand(object obj)
		{
			// The kana field is always created, but it is only shown for Japanese; otherwise its
			// Text stays string.Empty and that empty value is what gets stored in Kana.
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// 生徒名入力データ生成
				CommonInputDialogItemTextData studentNameData = CreateInputDataStudentName(string.Empty);

				// 生徒かな入力データ生成
				CommonInputDialogItemTextData studentKanaData = CreateInputDataStudentKana(string.Empty);

				// 性別選択データ生成
				CommonInputDialogItemComboData studentSexData = CreateInputDataStudentSex(Define.UNSPECIFIED);

				// 生徒追加のダイアログ
				CommonInputDialogViewModel viewModel = new CommonInputDialogViewModel();
				viewModel.Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_StudentAdd_Title");
				viewModel.Icon = WPFHelper.FindResource<System.Windows.Media.Imaging.BitmapSource>("tabletLearning_edit_student_icon");
				// Fields appear in the order they are added: name, then kana when shown, then sex.
				viewModel.Items.Add(studentNameData);

				// 日本語データベースの場合のみ、かな入力項目表示
				if (LanguageHelper.IsJapanese == true)
				{
					viewModel.Items.Add(studentKanaData);
				}
				viewModel.Items.Add(studentSexData);

				if (CommonInputDialog.ShowDialog(viewModel))
				{
					// 生徒データ作成
					var item = new LessonStudentData()
					{
						Name = studentNameData.Text,
						Kana = studentKanaData.Text,
						Sex = (int)studentSexData.SelectedItem.Value,
					};
					// Studentsコレクションに追加
					ObservableCollectionHelper.OnAddItem<LessonStudentData>(SelectedClassData.Students, item);
				}
			}));
		}
		public bool CanStudentAddCommand(object obj)
		{
			if (SelectedClassData is null)
			{
				return false;
			}
			// The same per-class limit check is repeated in the add, sample and import predicates,
			// so all three turn off together once the class is full.
			if (SelectedClassData.Students.Count >= Define.STUDENT_COUNT_MAX)
			{
				return false;
			}
			return true;
		}
		public void OnStudentAddSampleCommand(object obj)
		{
			// Passes the selected class's Students collection to the static FillDefaultStudents,
			// which adds to it directly; any resulting collection changes refresh the student
			// commands through the attached handler.
			ClassSelectManager.FillDefaultStudents(SelectedClassData.Students);
		}
		public bool CanStudentAddSampleCommand(object obj)
		{
			if (SelectedClassData is null)
			{
				return false;
			}
			if (SelectedClassData.Students.Count >= Define.STUDENT_COUNT_MAX)
			{
				return false;
			}
			return true;
		}
		public void OnImportFromExcelCommand(object obj)
		{
			// The view model does no import itself; it only raises ImportFromExcelButtonClicked,
			// and with no subscriber the press does nothing.
			if (this.ImportFromExcelButtonClicked != null)
			{
				this.ImportFromExcelButtonClicked(this, System.EventArgs.Empty);
			}
		}
		public bool CanImportFromExcelCommand(object obj)
		{
			if (SelectedClassData is null)
			{
				return false;
			}
			if (SelectedClassData.Students.Count >= Define.STUDENT_COUNT_MAX)
			{
				return false;
			}
			return true;
		}
		public void OnStudentEditCommand(object obj)
		{
			// Each field is pre-filled from the selected student, so when kana is hidden its Text
			// still holds the old Kana, and writing it back below leaves Kana unchanged.
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// 生徒名入力データ生成
				CommonInputDialogItemTextData studentNameData = CreateInputDataStudentName(SelectedStudent.Name);

				// 生徒かな入力データ生成
				CommonInputDialogItemTextData studentKanaData = CreateInputDataStudentKana(SelectedStudent.Kana);

				// 性別選択データ生成
				CommonInputDialogItemComboData studentSexData = CreateInputDataStudentSex(SelectedStudent.Sex);

				// 生徒編集のダイアログ
				CommonInputDialogViewModel viewModel = new CommonInputDialogViewModel();
				viewModel.Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_StudentEdit_Title");
				viewModel.Icon = WPFHelper.FindResource<System.Windows.Media.Imaging.BitmapSource>("tabletLearning_edit_student_icon");
				viewModel.Items.Add(studentNameData);

				// 日本語データベースの場合のみ、かな入力項目表示
				if (LanguageHelper.IsJapanese == true)
				{
					viewModel.Items.Add(studentKanaData);
				}
				viewModel.Items.Add(studentSexData);

				// The three properties are assigned only on confirm, and they are assigned to the
				// existing LessonStudentData object rather than a replacement, so the Students
				// collection raises no change.
				if (CommonInputDialog.ShowDialog(viewModel))
				{
					// データに入力値をセット
					SelectedStudent.Name = studentNameData.Text;
					SelectedStudent.Kana = studentKanaData.Text;
					SelectedStudent.Sex = (int)studentSexData.SelectedItem.Value;
				}
			}));
		}
		public bool CanStudentEditCommand(object obj)
		{
			if (SelectedStudent is null)
			{
				return false;
			}
			return true;
		}
		private void OnStudnetRemoveCommand(object obj)
		{
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// Shows the student's name in the confirmation; on OK the student is removed from
				// the selected class's Students collection, not from any other class.
				var result = CustomCommonDialog.ShowDialogUseStringResource("str_TabletLearning_ClassSelect_Dialog_StudentRemove", CustomCommonDialog.DIALOG_BUTTON.OkCancel, CustomCommonDialog.DIALOG_ICON.Information, SelectedStudent.Name);
				if (result == CustomCommonDialog.DIALOG_RESULT.OK)
				{
					ObservableCollectionHelper.OnRemoveItem<LessonStudentData>(SelectedClassData.Students, SelectedStudent);
				}
			}));
		}
		private bool CanStudnetRemoveCommand(object obj)
		{
			// 空の場合は何もやらない
			if (SelectedClassData is null)
			{
				return false;
			}
			return ObservableCollectionHelper.CanRemoveItem<LessonStudentData>(SelectedClassData.Students, SelectedStudent);
		}
		private void OnStudnetRemoveAllCommand(object obj)
		{
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// No name argument is passed because this message covers the whole class; on OK
				// every student in the selected class is removed in a single helper call.
				var result = CustomCommonDialog.ShowDialogUseStringResource("str_TabletLearning_ClassSelect_Dialog_StudentRemoveAll", CustomCommonDialog.DIALOG_BUTTON.OkCancel, CustomCommonDialog.DIALOG_ICON.Information);
				if (result == CustomCommonDialog.DIALOG_RESULT.OK)
				{
					ObservableCollectionHelper.OnRemoveAllItem<LessonStudentData>(SelectedClassData.Students);
				}
			}));
		}
		/// <summary>
		/// Disabled when no class is selected; otherwise the helper decides, and per the existing
		/// comment an empty list gives nothing to do.
		/// </summary>
		private bool CanStudnetRemoveAllCommand(object obj)
		{
			// 空の場合は何もやらない
			if (SelectedClassData is null)
			{
				return false;
			}
			return ObservableCollectionHelper.CanRemoveAllItem<LessonStudentData>(SelectedClassData.Students);
		}
		/// <summary>
		/// Same toggle as the class sort, but keyed on Kana, so outside Japanese, where students
		/// added here get empty Kana, the resulting order depends only on those stored values.
		/// </summary>
		private void OnStudentKanaOrderByDescendingCommand(object obj)
		{
			// 昇降順切替
			if (IsSortAscOfKana == false)
			{
				// 昇順で並び替えて、昇順フラグを立てる
				ObservableCollectionHelper.OnOrderBy<LessonStudentData, string>(SelectedClassData.Students, item => item.Kana);
				IsSortAscOfKana = true;
			}
			else
			{
				// 降順で並び替えて、昇順フラグを下げる
				ObservableCollectionHelper.OnOrderByDescending<LessonStudentData, string>(SelectedClassData.Students, item => item.Kana);
				IsSortAscOfKana = false;
			}
		}
		/// <summary>
		/// Needs a selected class, then checks the direction the next press will use, just as
		/// CanClassOrderByDescendingCommand does.
		/// </summary>
		private bool CanStudentKanaOrderByDescendingCommand(object arg)
		{
			if (SelectedClassData is null)
			{
				return false;
			}

			if (IsSortAscOfKana == false)
			{
				return ObservableCollectionHelper.CanOrderBy(SelectedClassData.Students);
			}
			return ObservableCollectionHelper.CanOrderByDescending(SelectedClassData.Students);
		}


		/// <summary>
		/// Subjects are a single list on Data, not per class, so these moves need no class
		/// selection.
		/// </summary>
		private void OnSelectedSubjectUpCommand(object obj)
		{
			ObservableCollectionHelper.OnMoveItemUp<LessonSubjectData>(Data.Subjects, SelectedSubject);
		}
		private bool CanSelectedSubjectUpCommand(object obj)
		{
			// ObservableCollectionHelperの同名メソッドの実行結果を返す。
			return ObservableCollectionHelper.CanMoveItemUp<LessonSubjectData>(Data.Subjects, SelectedSubject);
		}
		private void OnSelectedSubjectDownCommand(object obj)
		{
			ObservableCollectionHelper.OnMoveItemDown<LessonSubjectData>(Data.Subjects, SelectedSubject);
		}
		private bool CanSelectedSubjectDownCommand(object obj)
		{
			// ObservableCollectionHelperの同名メソッドの実行結果を返す。
			return ObservableCollectionHelper.CanMoveItemDown<LessonSubjectData>(Data.Subjects, SelectedSubject);
		}



		public void OnSubjectAddCommand(object obj)
		{
			// Follows the same pattern as class add: a one-field dialog queued on the dispatcher,
			// with a LessonSubjectData created only on confirm.
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// 科目名入力データ生成
				CommonInputDialogItemTextData subjectNameData = CreateInputDataSubjectName(string.Empty);

				// 科目追加のダイアログ
				var viewModel = new CommonInputDialogViewModel()
				{
					Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_SubjectAdd_Title"),
					Icon = WPFHelper.FindResource<System.Windows.Media.Imaging.BitmapSource>("tabletLearning_edit_subject_icon"),
					Items =
					{
						subjectNameData,
					},
				};
				if (CommonInputDialog.ShowDialog(viewModel))
				{
					// 科目データ作成
					LessonSubjectData item = new LessonSubjectData()
					{
						Name = subjectNameData.Text,
					};
					// リストアイテム追加
					ObservableCollectionHelper.OnAddItem<LessonSubjectData>(Data.Subjects, item);
				}
			}));
		}
		public bool CanSubjectAddCommand(object obj)
		{
			// Once Count reaches SUBJECT_COUNT_MAX the button turns off;
			// Subjects_CollectionChanged re-runs this check after every add or removal.
			if (Data.Subjects.Count >= Define.SUBJECT_COUNT_MAX)
			{
				return false;
			}
			return true;
		}
		public void OnSubjectEditCommand(object obj)
		{
			// Writes the new name into the selected LessonSubjectData in place; the Subjects
			// collection is not touched.
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// 科目名入力データ生成
				CommonInputDialogItemTextData subjectNameData = CreateInputDataSubjectName(SelectedSubject.Name);

				// 科目編集のダイアログ
				var viewModel = new CommonInputDialogViewModel()
				{
					Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_SubjectEdit_Title"),
					Icon = WPFHelper.FindResource<System.Windows.Media.Imaging.BitmapSource>("tabletLearning_edit_subject_icon"),
					Items =
					{
						subjectNameData,
					},
				};
				if (CommonInputDialog.ShowDialog(viewModel))
				{
					// データに入力値をセット
					SelectedSubject.Name = subjectNameData.Text;
				}
			}));
		}
		public bool CanSubjectEditCommand(object obj)
		{
			if (SelectedSubject is null)
			{
				return false;
			}
			return true;
		}
		private void OnSubjectRemoveCommand(object obj)
		{
			Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
			{
				// The subject name fills the confirmation message; any result other than OK keeps
				// the subject.
				var result = CustomCommonDialog.ShowDialogUseStringResource("str_TabletLearning_ClassSelect_Dialog_SubjectRemove", CustomCommonDialog.DIALOG_BUTTON.OkCancel, CustomCommonDialog.DIALOG_ICON.Information, SelectedSubject.Name);
				if (result == CustomCommonDialog.DIALOG_RESULT.OK)
				{
					ObservableCollectionHelper.OnRemoveItem<LessonSubjectData>(Data.Subjects, SelectedSubject);
				}
			}));
		}
		private bool CanSubjectRemoveCommand(object obj)
		{
			// 空の場合は何もやらない
			return ObservableCollectionHelper.CanRemoveItem<LessonSubjectData>(Data.Subjects, SelectedSubject);
		}

		#region データ入力のヘルパーメソッド

		/// <summary>
		/// One MAX_LEN value is used both for the placeholder text, where it is passed as a format
		/// argument, and for MaxLength, so the hint always shows the limit that is actually
		/// enforced.
		/// </summary>
		private CommonInputDialogItemTextData CreateInputDataClassName(string text)
		{
			int MAX_LEN = Define.CLASS_NAME_MAX_LENGTH;
			var classNameData = new CommonInputDialogItemTextData
			{
				Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_Class_Name_Title"),
				Text = text,
				PlaceHolder = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_MaxLength_PlaceHolder", MAX_LEN),
				MaxLength = MAX_LEN,
				IsRequiredField = true,
			};
			return classNameData;
		}
		private CommonInputDialogItemTextData CreateInputDataStudentName(string text)
		{
			int MAX_LEN = Define.STUDENT_NAME_MAX_LENGTH;
			var studentNameData = new CommonInputDialogItemTextData
			{
				Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_Student_Name_Title"),
				Text = text,
				PlaceHolder = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_MaxLength_PlaceHolder", MAX_LEN),
				MaxLength = MAX_LEN,
				IsRequiredField = true,
			};
			return studentNameData;
		}
		/// <summary>
		/// Marked required even though it is only added to the dialog for Japanese; when it is not
		/// added, the dialog has no kana field to check.
		/// </summary>
		private CommonInputDialogItemTextData CreateInputDataStudentKana(string text)
		{
			int MAX_LEN = Define.STUDENT_KANA_MAX_LENGTH;
			var studentKanaData = new CommonInputDialogItemTextData
			{
				Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_Student_Kana_Title"),
				Text = text,
				PlaceHolder = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_MaxLength_PlaceHolder", MAX_LEN),
				MaxLength = MAX_LEN,
				IsRequiredField = true,
			};
			return studentKanaData;
		}
		/// <summary>
		/// Builds three choices with their display names taken from NumberToSexStringConverter in
		/// the current UI culture; selected is used as an index into this list and is not matched
		/// by Value, and a number outside 0 to 2 makes the List indexer throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private CommonInputDialogItemComboData CreateInputDataStudentSex(int selected)
		{
			var items = new System.Collections.Generic.List<ItemsSourceViewModel>();
			var converter = new NumberToSexStringConverter();
			items.Add(new ItemsSourceViewModel { Name = converter.Convert(Define.UNSPECIFIED, null, null, CultureInfo.CurrentUICulture) as string, Value = Define.UNSPECIFIED });
			items.Add(new ItemsSourceViewModel { Name = converter.Convert(Define.MALE, null, null, CultureInfo.CurrentUICulture) as string, Value = Define.MALE });
			items.Add(new ItemsSourceViewModel { Name = converter.Convert(Define.FEMALE, null, null, CultureInfo.CurrentUICulture) as string, Value = Define.FEMALE });
			var studentSexData = new CommonInputDialogItemComboData()
			{
				Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_Student_Sex_Title"),
				Items = items,
				SelectedItem = items[selected],
				IsRequiredField = false,
			};
			return studentSexData;
		}
		/// <summary>
		/// Same shape as the class name helper, with the limit taken from SUBJECT_NAME_MAX_LENGTH.
		/// </summary>
		private CommonInputDialogItemTextData CreateInputDataSubjectName(string text)
		{
			int MAX_LEN = Define.SUBJECT_NAME_MAX_LENGTH;
			var subjectNameData = new CommonInputDialogItemTextData
			{
				Title = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_Subject_Name_Title"),
				Text = text,
				PlaceHolder = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Dialog_MaxLength_PlaceHolder", MAX_LEN),
				MaxLength = MAX_LEN,
				IsRequiredField = true,
			};
			return subjectNameData;
		}


		#endregion
	}
}
