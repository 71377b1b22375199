/*
 * Manages lesson data for class and subject selection: it loads a per-user lesson file, merges
 * shared class files from a common folder, and shows WPF dialogs for selecting and editing
 * lessons. StartSelection loads both sources and falls back to a default subject list through
 * StartEdit when the user file is missing. It then opens the selection window with the last used
 * class and subject preselected. Save and Load(false) go through the single DataIO object built in
 * the constructor, while Export, Import and the common-folder scan each build a fresh
 * LessonDataXmlIO for their own path. Excel roster import appends converted students to a class,
 * up to Define.STUDENT_COUNT_MAX.
 */
using NPOI.SS.UserModel;
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;
using QualaTo.xSyncClassroom.Host.ClassSelect.DataIO;
using QualaTo.xSyncClassroom.Host.ClassSelect.Utility.ExcelImport;
using QualaTo.xSyncClassroom.Host.ClassSelect.Utility.Log;
using QualaTo.xSyncClassroom.Host.ClassSelect.View.Edit;
using QualaTo.xSyncClassroom.Host.ClassSelect.View.Select;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using static Dorlaren.xSyncUILib.UI.CustomCommonDialog;
using CLSClassInfo;
using QualaTo.xSyncClassroom.Host.ClassSelect.View;

namespace QualaTo.xSyncClassroom.Host.ClassSelect
{
    public class ClassSelectManager
    {
        private const string TabletLearnig = "TabletLearnig";

        /// <summary>
        /// 授業データファイルの場所
        /// </summary>
        private const string DefaultDataDirPath = @"QualaTo\xSync Classroom\Host\" + TabletLearnig;
        private const string DefaultDataFilePath = @"ClassData.xml";

        /// <summary>
        /// 共通ファイルのディレクトリパス
        /// </summary>
        private const string DefaultCommonDataDirPath = @"QualaTo\xSync Classroom\Host\TabletLearning\ClassData";


        /// <summary>
        /// Backing field for the shared instance; it stays null until Manager is first read.
        /// </summary>
        private static ClassSelectManager _Manager;

        /// <summary>
        /// ClassSelectManagerのインスタンスの取得
        /// </summary>
        public static ClassSelectManager Manager
        {
            get
            {
                // Lazy creation: the first read constructs the instance, and every later read
                // returns that same object.
                if (_Manager == null)
                {
                    _Manager = new ClassSelectManager();
                }
                return _Manager;
            }
        }

        /// <summary>
        /// 規定値を適用したクラスの生徒をリストに追加します。
        /// </summary>
        internal static void FillDefaultStudents(ObservableCollection<LessonStudentData> students)
        {
            // Numbering continues after the existing entries, so the list is filled up to
            // Define.STUDENT_COUNT_MAX. For example, with 3 students and a limit of 40,
            // placeholders 04 through 40 are added. If Count already reaches the limit, the loop
            // adds nothing. The "00" format pads to two digits only, so 100 would print as "100".
            for (int i = students.Count + 1; i <= Define.STUDENT_COUNT_MAX; i++)
            {
                LessonStudentData student = new LessonStudentData()
                {
                    Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_TempUserName") + i.ToString("00"),
                };
                // Adding goes through ObservableCollectionHelper instead of calling students.Add
                // directly.
                ObservableCollectionHelper.OnAddItem(students, student);
            }
        }

        #region IO

        /// <summary>
        /// 授業データ保存ファイルのパス
        /// </summary>
        private string _DataFilePath = Path.Combine(
                   Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                   DefaultDataDirPath, DefaultDataFilePath);

        /// <summary>
        /// The setter only replaces this string. DataIO received its own copy of the path in the
        /// constructor, so a later assignment changes what GetClassDataFilePath returns but not
        /// where Save and Load(false) read and write.
        /// </summary>
        public string DataFilePath
        {
            get { return _DataFilePath; }
            set { _DataFilePath = value; }
        }

        /// <summary>
        /// 共通ファイルのディレクトリパス
        /// </summary>
        public string CommonDataDirPath { get; private set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            DefaultCommonDataDirPath);

        /// <summary>
        /// 授業選択データのデータファイル入出力実体
        /// </summary>
        private LessonDataIOBase DataIO { get; set; }

        #endregion

        //------------------------------------------------------------------
        // Method
        //------------------------------------------------------------------
        #region コンストラクタ

        /// <summary>
        /// クラスのインスタンスを初期化します。
        /// </summary>
        public ClassSelectManager()
        {
            // The per-user file is always handled by the XML implementation; the path is fixed
            // into it once, here.
            var dataIO = new LessonDataXmlIO();

            // データファイルの保存パスを登録(起動時に判定登録する)
            dataIO.ClassDataFilePath = DataFilePath;

            // データファイルの入出力方法を決定
            this.DataIO = dataIO;
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// 授業データのファイルパスの取得
        /// </summary>
        /// <returns></returns>
        public string GetClassDataFilePath()
        {
            // Returns the same field as the DataFilePath getter, which is the full path under the
            // roaming application data folder.
            return _DataFilePath;
        }

        /// <summary>
        /// Tablet Learningを用いた授業形態での授業データファイル名の取得
        /// </summary>
        /// <returns></returns>
        public string GetTabletLearningClassDataFileName()
        {
            // Gives a relative path, the folder name joined with the file name, with no
            // application data root in front of it.
            return Path.Combine(TabletLearnig , DefaultDataFilePath);
        }

        /// <summary>
        /// ポップアップウィンドウを開いて授業選択作業を開始します。
        /// </summary>
        public ClassSelectResult StartSelection(out SelectLessonData selectLessonData
            , string recentSelectClass, string recentSelectSubject, string recentSelectCommonFile)
        {
            selectLessonData = null;

            // Both objects are replaced by the out parameters of Load, so these initial instances
            // only satisfy definite assignment.
            LessonData orginalLessonData = new LessonData();
            LessonData commonLessonData = new LessonData();
            // データの読み込み
            ClassSelectResult loadResult = Load(false, out orginalLessonData);
            // The common folder is always scanned, even when the user file loaded, because both
            // sets are handed to the selection view model.
            ClassSelectResult loadCommonResult = Load(true, out commonLessonData);

            // A successful common load alone is enough to continue. For example, if the user file
            // is missing but two common files read, result becomes Success and the default-subject
            // edit below is skipped.
            ClassSelectResult result = loadResult;
            // 共通データ読み込みが成功していた場合は、選択リスト作成の共通データ読み込み結果を成功にして次に進む
            if(result != ClassSelectResult.Success)
                if(loadCommonResult == ClassSelectResult.Success)
                    result = loadCommonResult;

            // 授業データ読み込みに失敗した場合は、
            if (result != ClassSelectResult.Success)
            {
                // The edit-on-missing path runs only when the user load returned FileNotFound and
                // the common load failed too. Any other failure becomes Error.
                if (result == ClassSelectResult.FileNotFound)
                {
                    // 授業データファイルが存在しない場合は、ポップアップでアラートを表示して規定リストで作成
                    Utility.Log.Logger.Instance?.Warning("CLASSSELECT, ClassSelectManager.StartSelection(), LessonData file not found");
                    Application.Current?.Dispatcher.Invoke(()=>
                    {
                        ShowDialogUseStringResource("str_TabletLearning_ClassSelect_Dialog_FileNotFound", DIALOG_BUTTON.Ok);
                    });

                    // ただし、編集がキャンセルされたときの場合は起動しない
                    LessonData editLessonData = orginalLessonData.Clone();
                    // The clone keeps whatever Load placed in orginalLessonData and replaces only
                    // its subjects with the twelve defaults from GetDefaultSubjects.
                    editLessonData.Subjects = new ObservableCollection<LessonSubjectData>(GetDefaultSubjects());

                    // On success, the edited copy is merged back and written through DataIO, so
                    // the next start finds a user file. If the edit is cancelled, nothing is saved
                    // and the method returns Cancel.
                    if (StartEdit(editLessonData) == ClassSelectResult.Success)
                    {
                        orginalLessonData.Update(editLessonData);
                        Save(orginalLessonData);
                        result = ClassSelectResult.Success;
                    }
                    else
                    {
                        result = ClassSelectResult.Cancel;
                    }
                }
                else
                {
                    result = ClassSelectResult.Error;
                }
            }

            // From here on, both the user data and the common data are treated as loaded.
            if (result != ClassSelectResult.Success)
                return result;

            bool selectResult = false;
            // The view model gets both data sets. Its Data collections are what the restore
            // lookups below search.
            SelectMainViewModel selectWindowViewModel = new SelectMainViewModel(this, orginalLessonData, commonLessonData);

            // Select restore.
            selectWindowViewModel.SelectedClass = new List<LessonClassData>(selectWindowViewModel.Data.Classes.ToArray()).Find(
                cl => cl.Name == recentSelectClass && cl.CommonFileName == recentSelectCommonFile);
            // List.Find returns null when nothing matches, so a class or subject that was renamed
            // or removed simply leaves nothing preselected. A class must match on both name and
            // common file name, so same-named classes from different sources stay distinct.
            selectWindowViewModel.SelectedSubject = new List<LessonSubjectData>(selectWindowViewModel.Data.Subjects.ToArray()).Find(
                    cl => cl.Name == recentSelectSubject);


            // Dispatcher.Invoke runs synchronously on the UI thread, so selectResult is set before
            // it is checked below. Without a current Application, no window opens, selectResult
            // stays false, and the method returns Cancel.
            Application.Current?.Dispatcher.Invoke(() =>
            {
                // 選択授業情報画面の起動
                SelectWindow window = new SelectWindow();
                window.DataContext = selectWindowViewModel;
                // ShowDialog returns a nullable bool; Value is true only when the window sets a
                // true dialog result.
                selectResult = window.ShowDialog().Value;
            });
            if (selectResult)
            {
                // 選択された授業データのセット
                selectLessonData = selectWindowViewModel.GetSelect();
                return ClassSelectResult.Success;
            }
            else
            {
                return ClassSelectResult.Cancel;
            }
        }

        /// <summary>
        /// ポップアップウィンドウを開いて授業編集作業を開始します。
        /// </summary>
        public ClassSelectResult StartEdit(LessonData lessonData , bool isStandalone = false)
        {
            // Editing works on a clone, so closing the window without confirming leaves the
            // caller's lessonData unchanged.
            LessonData editLessonData = lessonData.Clone();
            EditMainViewModel viewModel = new EditMainViewModel(this, editLessonData);

            bool editresult = false;

            Application.Current?.Dispatcher.Invoke(() =>
            {
                // 編集画面の起動
                EditWindow window = new EditWindow();
                window.DataContext = viewModel;

                if (isStandalone)
                    window.editMain.ChangeUIForClassInfoCreateTool(); // ウィンドウ上部のメニューバーを削除する

                // As in StartSelection, the synchronous Invoke means editresult is final before it
                // is tested.
                editresult = window.ShowDialog().Value;
            });
            if (editresult)
            {
                // 編集された授業データのセット
                lessonData.Update(editLessonData);
                return ClassSelectResult.Success;
            }
            else
            {
                return ClassSelectResult.Cancel;
            }
        }

        /// <summary>
        /// 授業データの保存
        /// </summary>
        /// <param name="lessonData"></param>
        /// <returns></returns>
        public ClassSelectResult Save(LessonData lessonData)
        {
             // Writes to the path DataIO was given in the constructor.
             return this.DataIO.Write(lessonData);
        }

        /// <summary>
        /// 授業データの取得
        /// </summary>
        /// <param name="lessonData"></param>
        /// <returns></returns>
        public ClassSelectResult Load(out LessonData lessonData)
        {
            return this.Load(false, out lessonData);
        }

        /// <summary>
        /// オーバーロード　授業データの取得
        /// </summary>
        /// <param name="isCommon"></param>
        /// <param name="lessonData"></param>
        /// <returns></returns>
        public ClassSelectResult Load(bool isCommon, out LessonData lessonData)
        {
            // 共通データの場合
            if (isCommon)
            {
                // The out value is a fresh container that accumulates the merged classes from
                // every readable file. If an exception stops the scan, it keeps whatever was
                // merged before that point.
                lessonData = new LessonData();
                int successCount = 0;
                var dirPath = this.CommonDataDirPath;
                // A missing directory is not an error: successCount stays 0 and the method returns
                // FileNotFound.
                if (Directory.Exists(dirPath))
                {
                    try
                    {
                        List<string> filePathes = new List<string>();
                        // Files with either of the two Define extensions are collected. Each is
                        // parsed with the XML reader regardless of its extension.
                        filePathes.AddRange(Directory.GetFiles(dirPath, string.Format("*.{0}", Define.CLASS_INFO_EXTENSION)));
                        filePathes.AddRange(Directory.GetFiles(dirPath, string.Format("*.{0}", Define.CLASS_INFO_XML_EXTENSION)));
                        foreach (string path in filePathes)
                        {
                            var io = new LessonDataXmlIO();
                            // A separate reader per file leaves DataIO and its user-file path
                            // untouched.
                            io.ClassDataFilePath = path;
                            LessonData collectLesson = new LessonData();
                            ClassSelectResult commonResult = io.Read(out collectLesson);
                            if (commonResult == ClassSelectResult.Success)
                            {
                                successCount++;
                                // Tagging each class with its source file name is what lets
                                // StartSelection restore a selection by name plus CommonFileName.
                                collectLesson.SetCommonFileName(Path.GetFileName(path));
                                lessonData.AddDoNotOverwriteSameClassName(collectLesson);
                            }
                            else
                            {
                                // A file that fails to read is logged and skipped; the rest of the
                                // folder is still merged.
                                Utility.Log.Logger.Instance?.Warning(string.Format(
                                    "CLASSSELECT, ClassSelectManager.Load(), error={0}, file={1}", commonResult, path));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from listing or reading files end the whole scan with Error,
                        // after logging the directory and the exception.
                        Utility.Log.Logger.Instance?.Warning(string.Format(
                                    "CLASSSELECT, ClassSelectManager.Load(), Exception, directoryPath={0}", dirPath));
                        Utility.Log.Logger.Instance?.Warning(string.Format(
                                    "CLASSSELECT, ClassSelectManager.Load(), Exception={0}", ex));
                        return ClassSelectResult.Error;
                    }
                }

                // One readable file is enough. For example, 3 files with 1 unreadable gives
                // successCount 2 and Success; 0 readable files gives FileNotFound.
                if (successCount > 0)
                    return ClassSelectResult.Success;
                else
                    return ClassSelectResult.FileNotFound;
            }
            else
            {
                // The non-common branch reads only the user file through DataIO.
                return this.DataIO.Read(out lessonData);
            }
        }

        /// <summary>
        /// クラス情報のエクスポート
        /// </summary>
        /// <param name="lessonData"></param>
        /// <param name="exportFilePath"></param>
        /// <returns></returns>
        public ClassSelectResult Export(LessonData lessonData, string exportFilePath)
        {
            // A temporary XML writer aimed at the export path, so the configured user-file path is
            // not disturbed.
            var tempManager = new LessonDataXmlIO() { ClassDataFilePath = exportFilePath };
            return tempManager.Write(lessonData);
        }

        /// <summary>
        /// クラス情報のインポート
        /// </summary>
        /// <param name="lessonData"></param>
        /// <param name="importFilePath"></param>
        /// <returns></returns>
        public ClassSelectResult Import(out LessonData lessonData, string importFilePath)
        {
            // Reads through a temporary reader in the same way, so importing never changes
            // DataIO's path.
            var tempManager = new LessonDataXmlIO() { ClassDataFilePath = importFilePath };
            return tempManager.Read(out lessonData);
        }

        /// <summary>
        /// クラス情報をリストに追加
        /// </summary>
        /// <param name="lessonData"></param>
        /// <param name="importFilePath"></param>
        /// <returns></returns>
        public ClassSelectResult ImportClassInfo(LessonData lessonData, string importFilePath)
        {
            LessonData createdLessonData = new LessonData();
            ClassSelectResult result = this.Import(out createdLessonData, importFilePath);
            // Every failure is logged before it is classified below.
            if (result != ClassSelectResult.Success)
            {
                Utility.Log.Logger.Instance?.Warning(string.Format(
                    "CLASSSELECT, ClassSelectManager.ImportClassInfo(), error={0}, file={1}", result, importFilePath));
            }

            if (result != ClassSelectResult.Success)
            {
                // FileNotFound shows a dialog and is returned unchanged. Any other failure is
                // reported to the caller as Error, without a dialog.
                if(result == ClassSelectResult.FileNotFound)
                {
                    Application.Current?.Dispatcher.Invoke(() =>
                    {
                        ShowDialogUseStringResource("str_TabletLearning_ImportClassInfo_Dialog_FileNotFound", DIALOG_BUTTON.Ok);
                    });
                }
                else
                {
                    result = ClassSelectResult.Error;
                }
            }

            if (result != ClassSelectResult.Success)
                return result;

            // Only a successful read reaches this point; the imported classes are added into the
            // caller's lessonData and are not saved here.
            lessonData.Add(createdLessonData);

            return result;
        }

        /// <summary>
        /// Excel形式でクラス情報をインポート
        /// </summary>
        /// <param name="selectedClassData"></param>
        /// <param name="importFilePath"></param>
        /// <returns></returns>
        public ClassSelectResult ImportClassInfoExcel(LessonClassData selectedClassData, string importFilePath)
        {
            ClassSelectResult result = ClassSelectResult.Success;

            // With no target class there is nothing to import into, so the method reports Success
            // and touches no file.
            if (selectedClassData == null)
                return result;

            // 読み込み結果
            List<LessonStudentData> readResult = new List<LessonStudentData>();
            // The existence check catches a missing path before the analyzer runs. The analyzer's
            // own FileNotFound result gets the same dialog and result.
            if (File.Exists(importFilePath))
            {
                // 読み込み
                List<StudentInfo> loadData = new List<StudentInfo>();
                switch (CLSClassInfoUtility.AnalyzeExcelFile(importFilePath, ref loadData))
                {
                    case AnalyzeProcResult.Success:
                        // A roster with no rows leaves readResult empty, so the append below adds
                        // nothing and the result stays Success.
                        if (loadData.Count > 0)
                        {
                            readResult = ConvertStudentInfoToLessonStudentData(loadData);
                        }
                        break;

                    // Each failure result shows its own resource dialog and maps to a distinct
                    // ClassSelectResult. Any value not matched here leaves result as Success with
                    // an empty readResult.
                    case AnalyzeProcResult.Failed_FileNotFound:
                        Application.Current?.Dispatcher.Invoke(() =>
                        {
                            ShowDialogUseStringResource("str_TabletLearning_ImportClassInfoExcel_FileNotFound", DIALOG_BUTTON.Ok);
                        });
                        result = ClassSelectResult.FileNotFound;
                        break;

                    case AnalyzeProcResult.Failed_CanNotOpenFile:
                        Application.Current?.Dispatcher.Invoke(() =>
                        {
                            ShowDialogUseStringResource("str_TabletLearning_ImportClassInfoExcel_FileInUse", DIALOG_BUTTON.Ok);
                        });
                        result = ClassSelectResult.IOError;
                        break;

                    case AnalyzeProcResult.Failed_NotStudentRosterFile:
                        Application.Current?.Dispatcher.Invoke(() =>
                        {
                            ShowDialogUseStringResource("str_TabletLearning_ImportClassInfoExcel_FileDifferent", DIALOG_BUTTON.Ok);
                        });
                        result = ClassSelectResult.ExcelError;
                        break;

                    case AnalyzeProcResult.Failed_Unknown:
                        Application.Current?.Dispatcher.Invoke(() =>
                        {
                            ShowDialogUseStringResource("str_TabletLearning_ImportClassInfoExcel_ERROR", DIALOG_BUTTON.Ok, DIALOG_ICON.Warning);
                        });
                        result = ClassSelectResult.Error;
                        break;
                }
            }
            else
            {
                Application.Current?.Dispatcher.Invoke(() =>
                {
                    ShowDialogUseStringResource("str_TabletLearning_ImportClassInfoExcel_FileNotFound", DIALOG_BUTTON.Ok);
                });
                result = ClassSelectResult.FileNotFound;
            }

            // After a failure, the class's students are left unchanged.
            if (result != ClassSelectResult.Success)
            {
                Utility.Log.Logger.Instance?.Warning(string.Format(
                    "CLASSSELECT, ClassSelectManager.ImportClassInfoExcel(), error, error={0}, file={1}", result, importFilePath));
                return result;
            }

            // サブジェクトを一旦消して登録する手法だと、選択による許容上限数に引っかかったときに処理がおかしくなる（たぶん）ので、この方法に変更する。
            int existCount = selectedClassData.Students.Count;
            {
                // The import is capped so the class never goes past Define.STUDENT_COUNT_MAX. For
                // example, with a limit of 40, 35 existing students and 10 read, addCount is 5, so
                // only the first 5 rows are added. When existCount is already at or above the
                // limit, addCount is zero or negative and the loop does not run.
                int addCount = existCount + readResult.Count <= Define.STUDENT_COUNT_MAX
                    ? readResult.Count
                    : Define.STUDENT_COUNT_MAX - existCount;

                for (int i = 0; i < addCount; i++)
                {
                    // Rows are appended after the existing students, in file order; existing
                    // entries are never removed.
                    selectedClassData.Students.Add(readResult[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// xSync Classroomのフォルダを作成します。不足しているフォルダを補填します。
        /// </summary>
        /// <returns></returns>
        public ClassSelectResult CreateCommonDataDirectory()
        {
            try
            {
                // ディレクトリがない場合には作る
                if (!Directory.Exists(CommonDataDirPath))
                {
                    // CreateDirectory also creates any missing parent folders of the common path.
                    Directory.CreateDirectory(CommonDataDirPath);
                }
            }
            catch (Exception ex)
            {
                // Permission or IO failures are logged and returned as Error instead of being
                // thrown.
                Utility.Log.Logger.Instance?.Warning(string.Format("CLASSSELECT, ClassSelectManager.CreateCommonDataDirectory(), Exception={0}", ex));
                return ClassSelectResult.Error;
            }

            return ClassSelectResult.Success;
        }

        /// <summary>
        /// 新規作成用の規定データを作成
        /// </summary>
        /// <param name="selectLessonData"></param>
        /// <param name="className"></param>
        /// <returns></returns>
        public ClassSelectResult CreateDefaultLessonData(out SelectLessonData selectLessonData, string className)
        {
            // Builds a new selection from scratch; no file is read or written, and the result is
            // always Success.
            selectLessonData = new SelectLessonData();
            selectLessonData.Class = new LessonClassData();
            selectLessonData.Class.Name = className;

            // Starting from an empty list, the class receives placeholder students numbered from
            // 01 up to Define.STUDENT_COUNT_MAX.
            FillDefaultStudents(selectLessonData.Class.Students);

            selectLessonData.Subject = new LessonSubjectData();

            // 規定はSubjectのみ内容が変わる
            selectLessonData.Subject.Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_Common");
            return ClassSelectResult.Success;
        }

        #endregion パブリック メソッド

        #region プライベート メソッド

        /// <summary>
        /// 規定値を適用した選択肢の教科リストを作成します。
        /// </summary>
        /// <returns></returns>
        private List<LessonSubjectData> GetDefaultSubjects()
        {
            // The subjects come in a fixed order, each named from a string resource, so their
            // display text follows the active resource language.
            return new List<LessonSubjectData>
            {
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_Japanese")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_Arithmetic")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_Science")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_SocialStudies")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_Music")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_DrawingAndCrafts")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_HomeEconomics")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_PhysicalEducation")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_MoralEducation")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_ForeignLanguage")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_IntegratedStudies")},
                new LessonSubjectData {Name = WPFHelper.FindStringResource("str_TabletLearning_ClassSelect_Edit_Subject_SpecialActivities")},
            };
        }

        /// <summary>
        /// 読み込む生徒情報を変換して返却
        /// </summary>
        /// <param name="studentInfo"></param>
        /// <returns></returns>
        private List<LessonStudentData> ConvertStudentInfoToLessonStudentData(List<StudentInfo> studentInfo)
        {
            List<LessonStudentData> toRet = new List<LessonStudentData>();

            foreach (StudentInfo stInfo in studentInfo)
            {
                // A row is skipped only when both its name and its phonetic reading are empty.
                if (string.IsNullOrEmpty(stInfo.Name) && string.IsNullOrEmpty(stInfo.Phonetic))
                    continue;

                // Name and Kana are cut to their Define maximum lengths. For example, with a limit
                // of 10, a 12-character name keeps its first 10 characters. The gender text is
                // converted by JudgmentGender.JudgmentGenderProc.
                LessonStudentData data = new LessonStudentData()
                {
                    Name = stInfo.Name.Length <= Define.STUDENT_NAME_MAX_LENGTH ? stInfo.Name : stInfo.Name.Substring(0, Define.STUDENT_NAME_MAX_LENGTH),
                    Kana = stInfo.Phonetic.Length <= Define.STUDENT_KANA_MAX_LENGTH ? stInfo.Phonetic : stInfo.Phonetic.Substring(0, Define.STUDENT_KANA_MAX_LENGTH),
                    Sex = JudgmentGender.JudgmentGenderProc(stInfo.Gender),
                };
                toRet.Add(data);
            }

            return toRet;
        }
        #endregion プライベート メソッド
    }
}
