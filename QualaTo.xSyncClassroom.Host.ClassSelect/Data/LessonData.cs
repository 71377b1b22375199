/*
 * Holds the classes, subjects and students that the class-select host edits and saves as XML, as
 * bindable view-model objects. LessonData is the root: it owns one ObservableCollection of classes
 * and one of subjects, and each class owns its students. SelectLessonData pairs one chosen class
 * with one chosen subject. Update, Add and Clone on LessonData copy through the Clone methods, so
 * they never leave a class or subject shared with the source, while LessonClassData.Update does
 * share student objects. Merging matches classes and subjects only by Name.
 */
using System.Linq;
using System.Collections.ObjectModel;
using Dorlaren.xSyncUILib.UI;
using System.Xml.Serialization;
using QualaTo.xSyncClassroom.Common.Utility;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.Data
{
    /// <summary>
    /// 複数クラスの複数教科用の授業データ
    /// </summary>
    public class SelectLessonData : ViewModelBase
    {
        #region Field
        private LessonClassData _Class;
        private LessonSubjectData _Subject;
        #endregion

        #region Property
        /// <summary>
        /// クラス
        /// </summary>
        public LessonClassData Class
        {
            get { return _Class; }
            // Whatever is assigned is stored as given; no clone is taken, so edits made through
            // Class or Subject change the object the caller passed in.
            set { SetProperty(ref _Class, value, nameof(Class)); }
        }

        /// <summary>
        /// 教科
        /// </summary>
        public LessonSubjectData Subject
        {
            get { return _Subject; }
            set { SetProperty(ref _Subject, value, nameof(Subject)); }
        }
        #endregion
    }

    /// <summary>
    /// クラスと教科のデータ
    /// </summary>
    public class LessonData : ViewModelBase
    {
        #region Field
        /// <summary>
        /// Both lists are created in the constructor, so they are non-null unless a caller assigns
        /// null through the setters.
        /// </summary>
        private ObservableCollection<LessonClassData> _Classes;
        private ObservableCollection<LessonSubjectData> _Subjects;
        #endregion

        #region Property
        /// <summary>
        /// クラス
        /// </summary>
        public ObservableCollection<LessonClassData> Classes
        {
            get { return _Classes; }
            set { SetProperty(ref _Classes, value, nameof(Classes)); }
        }

        /// <summary>
        /// 教科
        /// </summary>
        public ObservableCollection<LessonSubjectData> Subjects
        {
            get { return _Subjects; }
            set { SetProperty(ref _Subjects, value, nameof(Subjects)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// 初期化
        /// </summary>
        public LessonData()
        {
            _Classes = new ObservableCollection<LessonClassData>();
            _Subjects = new ObservableCollection<LessonSubjectData>();
        }
        #endregion

        #region Method
        /// <summary>
        /// 指定したデータを使い上書き
        /// </summary>
        /// <param name="data">指定したデータ</param>
        public void Update(LessonData data)
        {
            // Clearing first makes the result an exact copy of data rather than a merge. If data
            // is this same object, its lists are emptied before they are read, and both end up
            // empty.
            this.Classes.Clear();
            foreach (var classData in data.Classes)
            {
                // Each entry is cloned, so later edits to data's classes, or to their students, do
                // not reach this instance.
                this.Classes.Add(classData.Clone());
            }

            this.Subjects.Clear();
            foreach (var subjectData in data.Subjects)
            {
                this.Subjects.Add(subjectData.Clone());
            }
        }

        /// <summary>
        /// 指定したデータを追加
        /// </summary>
        /// <param name="data">指定したデータ</param>
        public void Add(LessonData data)
        {
            // Replaces classes that have the same Name and skips subjects that have the same Name.
            Add(data, true, true);
        }

        /// <summary>
        /// 指定したデータを追加（同じ名前のデータは上書きしない）
        /// </summary>
        /// <param name="data">指定したデータ</param>
        public void AddDoNotOverwriteSameClassName(LessonData data)
        {
            // Passing false for classes means a class whose Name already exists is added again
            // beside the old one, and both stay in the list. Subjects are still de-duplicated by
            // name.
            Add(data, false, true);
        }

        /// <summary>
        /// 指定したデータを追加
        /// </summary>
        /// <param name="data">指定したデータ</param>
        /// <param name="overwriteSameClassName">
        /// <para> true     ：同じ名前のクラスはデータ追加（上書き）を行う</para>
        /// <para> false    ：同じ名前のクラスはデータ追加（上書き）を行わない</para>
        /// </param>
        /// <param name="overwriteSameSubjectName">
        /// <para> true     ：同じ名前の教科は追加しない</para>
        /// <para> false    ：同じ名前の教科も追加する</para>
        /// </param>
        private void Add(LessonData data, bool overwriteSameClassName, bool overwriteSameSubjectName)
        {
            // Classes are handled in source order. Example: this holds A and B, and data holds A,
            // so A is removed and a clone of data's A is appended, giving B, A. If data holds the
            // same name twice, the second removes the clone just added for the first, so only the
            // last survives.
            foreach (var item in data.Classes)
            {
                if (overwriteSameClassName)
                {
                    // The == comparison is ordinal and case-sensitive. FirstOrDefault finds only
                    // one match, so if this list already held two classes with that Name, one of
                    // them stays.
                    var sameClass = this.Classes.FirstOrDefault(classData => classData.Name == item.Name);
                    if (sameClass != null)
                    {
                        ObservableCollectionHelper.OnRemoveItem(this.Classes, sameClass);
                    }
                }
                this.Classes.Add(item.Clone());
            }
            foreach (var item in data.Subjects)
            {
                // With the flag set, a subject is added only when no existing subject has its
                // Name, including subjects added earlier in this loop. Duplicates within data
                // therefore collapse to the first, unlike classes. Both public callers pass true.
                if (!overwriteSameSubjectName || !this.Subjects.Any(subjectData => subjectData.Name == item.Name))
                {
                    this.Subjects.Add(item.Clone());
                }
            }
        }


        /// <summary>
        /// データを複製
        /// </summary>
        /// <returns></returns>
        public LessonData Clone()
        {
            // MemberwiseClone copies every field, including the two collection references, so the
            // lists are replaced next. Without that, the copy and the source would share one list.
            LessonData newData = (LessonData)this.MemberwiseClone();

            newData.Classes = new ObservableCollection<LessonClassData>();
            foreach (var item in this.Classes)
            {
                newData.Classes.Add(item.Clone());
            }

            newData.Subjects = new ObservableCollection<LessonSubjectData>();
            foreach (var item in this.Subjects)
            {
                newData.Subjects.Add(item.Clone());
            }

            return newData;
        }

        /// <summary>
        /// 共通ファイル名をセットする
        /// </summary>
        /// <param name="commonFileName">共通ファイル名</param>
        public void SetCommonFileName(string commonFileName)
        {
            // Only classes receive the name. CommonFileName is XmlIgnore, so reading the XML file
            // does not restore it.
            foreach (var cls in this.Classes)
            {
                cls.CommonFileName = commonFileName;
            }
        }
        #endregion
    }

    /// <summary>
    /// 生徒のデータ
    /// </summary>
    public class LessonStudentData : ViewModelBase
    {
        #region Field
        private string _Name;
        private string _Kana;
        private int _Sex;
        #endregion

        #region Property

        /// <summary>
        /// Name, Kana and Sex are written as XML attributes of the student element rather than as
        /// child elements.
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value, nameof(Name)); }
        }

        [XmlAttribute]
        public string Kana
        {
            get { return _Kana; }
            set { SetProperty(ref _Kana, value, nameof(Kana)); }
        }

        [XmlAttribute]
        public int Sex
        {
            get { return _Sex; }
            set { SetProperty(ref _Sex, value, nameof(Sex)); }
        }
        #endregion

        #region Method
        /// <summary>
        /// 指定したデータを使い上書き
        /// </summary>
        /// <param name="data">指定したデータ</param>
        public void Update(LessonStudentData data)
        {
            // Copies the three values one by one through the property setters.
            Name = data.Name;
            Kana = data.Kana;
            Sex = data.Sex;
        }


        /// <summary>
        /// クローンを作成
        /// </summary>
        /// <returns>クローン</returns>
        public LessonStudentData Clone()
        {
            // A shallow copy is enough for the fields declared here, because they are strings and
            // an int; strings are immutable, so nothing mutable is shared.
            return (LessonStudentData)this.MemberwiseClone();
        }
        #endregion
    }

    /// <summary>
    /// 教科のデータ
    /// </summary>
    public class LessonSubjectData : ViewModelBase
    {
        #region Field
        private string _Name;
        #endregion

        #region Property
        /// <summary>
        /// 教科名
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value, nameof(Name)); }
        }
        #endregion

        #region Method
        /// <summary>
        /// 指定したデータを使い上書き
        /// </summary>
        /// <param name="data">指定したデータ</param>
        public void Update(LessonSubjectData data)
        {
            this.Name = data.Name;
        }


        /// <summary>
        /// クローンを作成
        /// </summary>
        /// <returns>クローン</returns>
        public LessonSubjectData Clone()
        {
            // Name is the only field declared here and it is an immutable string, so a shallow
            // copy is a full copy.
            return (LessonSubjectData)this.MemberwiseClone();
        }
        #endregion
    }


    /// <summary>
    /// クラスのデータ
    /// </summary>
    public class LessonClassData : ViewModelBase
    {
        #region Field
        private string _Name;
        /// <summary>
        /// Unlike Name, Students has no XmlAttribute, so it is serialized as nested student
        /// elements.
        /// </summary>
        private ObservableCollection<LessonStudentData> _Students;
        #endregion

        #region Property
        /// <summary>
        /// クラス名
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value, nameof(Name)); }
        }

        /// <summary>
        /// 生徒のデータコレクション
        /// </summary>
        public ObservableCollection<LessonStudentData> Students
        {
            get { return _Students; }
            set { SetProperty(ref _Students, value, nameof(Students)); }
        }

        /// <summary>
        /// 共通ファイル名
        /// </summary>
        [XmlIgnore]
        public string CommonFileName { get; set; } = string.Empty;
        #endregion

        #region Constructor
        /// <summary>
        /// 初期化
        /// </summary>
        public LessonClassData()
        {
            _Students = new ObservableCollection<LessonStudentData>();
        }
        #endregion

        #region Method
        /// <summary>
        /// 指定したデータを使い上書き
        /// </summary>
        /// <param name="data">指定したデータ</param>
        public void Update(LessonClassData data)
        {
            // Students are added as the same objects that data holds, not as clones, so an edit to
            // one student shows in both classes. Only the collection itself stays separate. If
            // data is this object, the Clear below empties the source as well.
            this.Name = data.Name;
            this.Students.Clear();
            foreach (var student in data.Students)
            {
                this.Students.Add(student);
            }
        }


        /// <summary>
        /// クローンを作成
        /// </summary>
        /// <returns>クローン</returns>
        public LessonClassData Clone()
        {
            // MemberwiseClone also copies Name and CommonFileName. The Students reference is then
            // replaced, so the copy gets its own list of cloned students.
            LessonClassData newData = (LessonClassData)this.MemberwiseClone();

            newData.Students = new ObservableCollection<LessonStudentData>();
            foreach (var item in this.Students)
            {
                newData.Students.Add(item.Clone());
            }
            return newData;
        }
        #endregion
    }
}
