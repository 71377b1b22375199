using QualaTo.xSyncClassroom.Host.ClassSelect.Data;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.DataIO
{
	/// <summary>
	/// レッスンデータの入出力クラス、基本
	/// </summary>
	public class LessonDataIOBase
	{
		/// <summary>
		/// レッスンデータ書き込み
		/// </summary>
		/// <param name="data">レッスンデータ</param>
		/// <returns>成否</returns>
		public virtual ClassSelectResult Write( LessonData data )
		{
			// The base stores nothing and always reports Success; derived classes override this.
			return ClassSelectResult.Success;
		}

		/// <summary>
		/// レッスンデータ読み込み
		/// </summary>
		/// <param name="data">読み込んだレッスンデータ</param>
		/// <returns>成否</returns>
		public virtual ClassSelectResult Read( out LessonData data )
		{
			// Always an empty LessonData, never null, so callers need no null check.
			data = new LessonData();
			return ClassSelectResult.Success;
		}
	}
}
