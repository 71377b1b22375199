namespace QualaTo.xSyncClassroom.Host.ClassSelect
{
	/// <summary>
	/// 授業生徒選択処理で使用する定数クラス
	/// </summary>
	public class Define
	{
		#region 定数定義
		/// <summary>
		/// 登録可能クラス数
		/// </summary>
		public const int CLASS_COUNT_MAX = 50;
		/// <summary>
		/// 登録可能科目数
		/// </summary>
		public const int SUBJECT_COUNT_MAX = 50;
		/// <summary>
		/// 登録可能生徒数
		/// </summary>
		public const int STUDENT_COUNT_MAX = 50;
		/// <summary>
		/// クラス名文字数制限
		/// </summary>
		public const int CLASS_NAME_MAX_LENGTH = 15;
		/// <summary>
		/// 科目名文字数制限
		/// </summary>
		public const int SUBJECT_NAME_MAX_LENGTH = 15;
		/// <summary>
		/// 生徒名文字数制限
		/// </summary>
		public const int STUDENT_NAME_MAX_LENGTH = 20;
		/// <summary>
		/// 生徒名ふりがな文字数制限
		/// </summary>
		public const int STUDENT_KANA_MAX_LENGTH = 40;
		/// <summary>
		/// 性別不明
		/// </summary>
		public const int UNSPECIFIED = 0;
		/// <summary>
		/// 男子
		/// </summary>
		public const int MALE = 1;
		/// <summary>
		/// 女子
		/// </summary>
		public const int FEMALE = 2;
		/// <summary>
		/// クラス情報ファイル拡張子
		/// </summary>
		public const string CLASS_INFO_EXTENSION = "xcci";
		/// <summary>
		/// クラス情報ファイル(XML)拡張子
		/// </summary>
		public const string CLASS_INFO_XML_EXTENSION = "xml";
		/// <summary>
		/// Excelファイル拡張子
		/// </summary>
		public const string EXCEL_FILE_EXTENSION_XLS = "xls";
		/// <summary>
		/// Excelファイル拡張子
		/// </summary>
		public const string EXCEL_FILE_EXTENSION_XLSX = "xlsx";
		/// <summary>
		/// クラス情報ファイルの日付表記
		/// </summary>
		public const string CLASS_INFO_FILENAME_DATE_FORMAT = "yyyyMMdd";
		#endregion
	}
}
