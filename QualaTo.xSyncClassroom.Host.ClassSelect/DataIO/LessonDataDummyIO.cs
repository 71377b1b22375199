/*
 * Keeps lesson data in memory, in static fields shared by every instance, and serves it through
 * the Read and Write overrides. When UseDefaultData is true at construction time and no seeding
 * has happened yet, the constructor fills the store with resource-named subjects, three classes
 * and a fixed student list. Read then hands out the stored object itself, or a new empty object
 * with FileNotFound while nothing has been seeded or written. Write creates the store if needed
 * and passes the given data into it through LessonData.Update, so the store lasts for the whole
 * process.
 */
using QualaTo.xSyncClassroom.Common.Utility;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.DataIO
{
    /// <summary>
	/// レッスンデータの入出力クラス、ダミー実装
	/// </summary>
    public class LessonDataDummyIO : LessonDataIOBase
    {
		/// <summary>
		/// 固定データを使用するか
		/// </summary>
		public static bool UseDefaultData { get; set; }

		/// <summary>
		/// データ
		/// </summary>
		private static LessonData _LessonData;

		/// <summary>
		/// 固定データを追加済みか
		/// </summary>
		private static bool _DefaultDataAdded;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public LessonDataDummyIO()
		{
			// 固定データを使用する場合、固定データを追加する
			// The fixed data is added to the shared store once, by the first such construction.
			if ( UseDefaultData && !_DefaultDataAdded )
			{
				// The flag is set before any data is added, so every later construction skips this
				// whole block even while UseDefaultData stays true. Because the field is static,
				// this holds across all instances.
				_DefaultDataAdded = true;
				// A Write made earlier through another instance may already have created the
				// store; seeding then appends to what it holds instead of replacing it.
				if ( null == _LessonData )
				{
					// The Add calls that follow use the Subjects and Classes lists at once, so a
					// freshly constructed LessonData has to provide them.
					_LessonData = new LessonData();
				}

				// 科目
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_Japanese" ) } );
				// Subject names, like the one above, are looked up through WPFHelper when the
				// constructor runs, so they depend on the string resources loaded at that moment.
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_Arithmetic" ) } );
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_Science" ) } );
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_SocialStudies" ) } );
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_DrawingAndCrafts" ) } );
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_HomeEconomics" ) } );
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_PhysicalEducation" ) } );
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_MoralEducation" ) } );
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_ForeignLanguage" ) } );
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_IntegratedStudies" ) } );
				// Eleven subjects are added in total; nothing checks for names already present
				// from an earlier Write.
				_LessonData.Subjects.Add( new LessonSubjectData() { Name = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_Subject_SpecialActivities" ) } );

				// クラス
				_LessonData.Classes.Add( new LessonClassData() { Name = "１年２組" } );
				// The student loop below fills these classes and any written before alike.
				_LessonData.Classes.Add( new LessonClassData() { Name = "４年３組" } );
				// Class names are literal strings, not resources. They are added without a check
				// against existing classes, so a store that already held a class of the same name
				// ends up with two.
				_LessonData.Classes.Add( new LessonClassData() { Name = "５年２組" } );

				// 生徒
				foreach ( LessonClassData lessonClass in _LessonData.Classes )
				{
					// Every class gets the same 50 students; with 3 classes that is 150 entries.
					lessonClass.Students.Add( new LessonStudentData() { Name = "柴田 淳", Kana = "しばた あつし", Sex = Define.MALE } );
					// Sex takes the Define constants that NumberToSexStringConverter turns into
					// display text; only MALE and FEMALE are used here, never UNSPECIFIED.
					lessonClass.Students.Add( new LessonStudentData() { Name = "宮川 美和子", Kana = "みやかわ みわこ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "黒川 京子", Kana = "くろかわ きょうこ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "柄本 祐基", Kana = "えもと ゆうき", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "河西 徹", Kana = "かわにし とおる", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "沢 季衣", Kana = "さわ としえ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "国分 晃司", Kana = "こくぶん こうじ", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "松田 祐一", Kana = "まつだ ゆういち", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "塚本 礼子", Kana = "つかもと れいこ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "川瀬 桃子", Kana = "かわせ ももこ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "平良 守", Kana = "ひらら まもる", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "黒崎 雅之", Kana = "くろさき まさゆき", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "大友 美智子", Kana = "おおとも みちこ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "中谷 さゆり", Kana = "なかたに さゆり", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "真田 さとみ", Kana = "さなだ さとみ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "篠原 瞬", Kana = "しのはら しゅん", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "下村 みき", Kana = "しもむら みき", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "神木 しぼり", Kana = "かみき しぼり", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "長谷川 理紗", Kana = "はせがわ りさ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "小沼 六郎", Kana = "こぬま ろくろう", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "甲斐 莉緒", Kana = "かい りお", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "長瀬 里奈", Kana = "ながせ りな", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "三浦 獅童", Kana = "みうら しどう", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "大和田 鉄洋", Kana = "おおわだ てつひろ", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "谷川 だん吉", Kana = "たにかわ だんきち", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "柳田 瞬", Kana = "やなぎだ しゅん", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "黒谷 六郎", Kana = "くろたに ろくろう", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "片山 千夏", Kana = "かたやま ちなつ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "江口 コウ", Kana = "えぐち こう", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "藤山 綾", Kana = "ふじやま あや", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "岩本 隆之介", Kana = "いわもと りゅうのすけ", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "山中 春樹", Kana = "やまなか はるき", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "中川 勤", Kana = "なかがわ つとむ", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "並木 慶二", Kana = "なみき けいじ", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "河原 大", Kana = "かわはら まさる", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "永山 有海", Kana = "ながやま あみ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "今野 愛菜", Kana = "いまの あいな", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "柳原 裕司", Kana = "やなぎはら ゆうじ", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "渡辺 隆", Kana = "わたなべ たかし", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "中 夏希", Kana = "なか なつき", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "植田 悟志", Kana = "うえた さとし", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "鬼頭 礼子", Kana = "きとう れいこ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "中村 守", Kana = "なかむら まもる", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "日比野 さとみ", Kana = "ひびの さとみ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "大森 美佐子", Kana = "おおもり みさこ", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "小幡 ケンイチ", Kana = "おばた けんいち", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "大熊 詩織", Kana = "おおくま しおり", Sex = Define.FEMALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "長田 勇一", Kana = "ながた ゆういち", Sex = Define.MALE } );
					lessonClass.Students.Add( new LessonStudentData() { Name = "矢作 豊", Kana = "やはぎ ゆたか", Sex = Define.MALE } );
					// Each class receives new LessonStudentData objects, so the classes do not
					// share student instances even though their contents match.
					lessonClass.Students.Add( new LessonStudentData() { Name = "村井 愛梨", Kana = "むらい あいり", Sex = Define.FEMALE } );
				}
			}
        }

        /// <summary>
        /// レッスンデータ読み込み
        /// </summary>
        /// <param name="data">読み込んだレッスンデータ</param>
        /// <returns>成否</returns>
        public override ClassSelectResult Read( out LessonData data )
        {
			// An out parameter must be assigned on every path; both branches below replace this
			// null.
			data = null;

			// The store is null only until the first seeding construction or the first Write in
			// this process.
			if ( null == _LessonData )
			{
				// 空のデータ
				data = new LessonData();
				// The caller still gets a non-null, fresh LessonData alongside the FileNotFound
				// code, so it can continue with empty data. Nothing is stored by this call.
				return ClassSelectResult.FileNotFound;
			}
			else
			{
				// The shared instance itself is returned, not a copy, so edits the caller makes to
				// it change the stored data at once, without going through Write.
				data = _LessonData;
				return ClassSelectResult.Success;
			}
        }

		/// <summary>
		/// レッスンデータ書き込み
		/// </summary>
		/// <param name="data">レッスンデータ</param>
		/// <returns>成否</returns>
		public override ClassSelectResult Write( LessonData data )
		{
			// This lets Write run before any Read or seeding; Reads after it then return Success.
			if ( null == _LessonData )
			{
				_LessonData = new LessonData();
			}

			// The stored reference is kept, and the incoming data is handed to Update on it; how
			// the contents are merged or copied is decided by LessonData.Update.
			_LessonData.Update( data );

			// Success is the result on every path that returns; an exception thrown by Update
			// reaches the caller instead.
			return ClassSelectResult.Success;
		}
	}
}
