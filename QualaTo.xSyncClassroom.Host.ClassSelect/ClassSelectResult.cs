namespace QualaTo.xSyncClassroom.Host.ClassSelect
{
	/// <summary>
	/// 結果
	/// </summary>
	public enum ClassSelectResult
	{
		/// <summary>
		/// Only Success means the operation completed; Cancel is separate from Error so a user
		/// cancel can be told apart.
		/// </summary>
		Success = 0,		// 成功
		Error = 1,			// エラー
		Cancel = 2,			// キャンセル
		FileNotFound = 3,	// ファイルなし
		IOError = 4,		// 入出力エラー
		XmlError = 5,		// XMLエラー
		ExcelError = 6,		// Excelエラー
	}
}
