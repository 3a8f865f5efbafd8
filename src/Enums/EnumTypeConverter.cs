/*
 * Generic type converter that reads members of enum T from their names; conversion to string is
 * declared possible but left to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace MethodicDescriptionLib.Enums
{
	/// <summary>
	/// Преобразователь строки в значение перечисления
	/// </summary>
	public class EnumTypeConverter<T> : TypeConverter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Enum.Parse is case-sensitive here and also accepts numeric text such as "2"; an
			// unknown name throws ArgumentException.
			return Enum.Parse(typeof(T), (string)value);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return (sourceType == typeof(string));
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return (destinationType == typeof(string));
		}
	}
}
