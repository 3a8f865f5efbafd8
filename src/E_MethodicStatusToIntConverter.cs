/*
 * WPF binding converter for method statuses: Convert hands the bound value on as an
 * E_MethodicStatus, and ConvertBack unboxes the edited value as an int.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Констрактор для преобразования типа статуса метода в int
	 /// </summary>
	public class E_MethodicStatusToIntConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// An unboxing cast, so a null value throws here and the binding source must always
			// hold a status.
			return (E_MethodicStatus)value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (int)value;
		}

		#endregion
	}
}
