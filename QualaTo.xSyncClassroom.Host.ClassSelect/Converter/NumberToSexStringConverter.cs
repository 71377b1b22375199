/*
 * Turns an integer sex code into a localized display string for a WPF binding; the reverse
 * direction yields only null.
 */
using System;
using System.Globalization;
using QualaTo.xSyncClassroom.Common.Utility;

namespace QualaTo.xSyncClassroom.Host.ClassSelect.Converter
{
	/// <summary>
	/// 性別を整数値からStringへのコンバータ
	/// </summary>
	class NumberToSexStringConverter : System.Windows.Data.IValueConverter
	{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// Any code other than the three cases below leaves this empty string as the result.
			string ret = string.Empty;
			// Unboxing throws if the bound value is null or is not a boxed int.
			switch ( ( int )value )
			{
				case Define.UNSPECIFIED:
					{
						ret = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_SexUnspecified" );
					}
					break;

				case Define.MALE:
					{
						ret = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_SexMale" );
					}
					break;

				case Define.FEMALE:
					{
						ret = WPFHelper.FindStringResource( "str_TabletLearning_ClassSelect_Edit_SexFemale" );
					}
					break;

				default:
					break;
			}

			return ret;
		}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			return null;
		}
	}
}
