/*
 * Result codes for an analysis step: zero is success, one to four name the failure.
 */
using System.Windows.Controls;
using System.Windows;

namespace CLSClassInfo
{
	// 生徒情報解析処理の結果コード
	public enum AnalyzeProcResult
	{
		Success = 0,
		Failed_FileNotFound = 1,
		Failed_NotStudentRosterFile = 2,
		Failed_CanNotOpenFile = 3,
		Failed_Unknown = 4
	}
}
