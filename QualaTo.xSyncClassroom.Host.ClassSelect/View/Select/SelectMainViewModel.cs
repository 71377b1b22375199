using Dorlaren.xSyncUILib.UI;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View.Select
{
    /// <summary>
    /// 授業選択画面の ViewModel
    /// </summary>
    public class SelectMainViewModel : ViewModelBase
    {
        private LessonClassData _SelectedClass;
        private LessonSubjectData _SelectedSubject;

        /// <summary>
        /// The teacher's classes followed by the shared ones (same names kept side by side), and
        /// the subjects of both without repeats.
        /// </summary>
        public LessonData Data { get; private set; }

        public LessonClassData SelectedClass
        {
            get { return _SelectedClass; }
            set
            {
                if (SetProperty(ref _SelectedClass, value, nameof(SelectedClass)))
                {
                    OnPropertyChanged(nameof(CanSelect));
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
                    OnPropertyChanged(nameof(CanSelect));
                }
            }
        }

        /// <summary>
        /// A class and a subject are chosen.
        /// </summary>
        public bool CanSelect
        {
            get { return SelectedClass != null && SelectedSubject != null; }
        }

        public SelectMainViewModel(ClassSelectManager manager, LessonData originalData, LessonData commonData)
        {
            Data = new LessonData();
            Data.AddDoNotOverwriteSameClassName(originalData);
            Data.AddDoNotOverwriteSameClassName(commonData);
        }

        /// <summary>
        /// 選択されたクラスと教科
        /// </summary>
        public SelectLessonData GetSelect()
        {
            return new SelectLessonData()
            {
                Class = SelectedClass,
                Subject = SelectedSubject,
            };
        }
    }
}
