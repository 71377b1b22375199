/*
 * Names the two edit modes: class editing and subject editing.
 */
using System.Windows;
using System.Windows.Controls;
using QualaTo.xSyncClassroom.Common.Utility;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using QualaTo.xSyncClassroom.Host.ClassSelect.Data;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.View.Edit
{
	/// <summary>
	/// 編集画面の列挙型
	/// </summary>
	public enum EnumEditMode
	{
		/// <summary>
		/// As the first member, this has value 0 and is the default.
		/// </summary>
		ClassEdit,
		SubjectEdit
	};
}
