/*
 * WPF binding converter for reagent fill constraints: Convert hands the bound value on as an
 * E_ReagentConstraint, and ConvertBack unboxes the value from the target as an int.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Констрактор для преобразования типа обязательности реагента в int
	/// </summary>
	public class E_ReagentConstraintToIntConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// An unboxing cast, so a null value throws here and the bound property must always
			// hold a constraint.
			return (E_ReagentConstraint)value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (int)value;
		}

		#endregion
	}
}
