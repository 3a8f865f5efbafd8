using System;
using System.ComponentModel;
using System.Globalization;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Преобразователь типов для статуса метода
	 /// </summary>
	public class E_MethodicStatusTypeConverter : TypeConverter
	{

		/// <summary>
		/// The display texts of ConvertTo and the enum member names are matched, and any other
		/// string gives Draft. Non-string input must be a boxed int and is returned as the enum.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				foreach (E_MethodicStatus status in Enum.GetValues(typeof(E_MethodicStatus)))
					if ((string)value == (string)ConvertTo(context, culture, status, typeof(string))) return status;
				if ((string)value == E_MethodicStatus.Draft.ToString())
				{
					return E_MethodicStatus.Draft;
				}
				else if ((string)value == E_MethodicStatus.Complete.ToString())
				{
					return E_MethodicStatus.Complete;
				}
				else if ((string)value == E_MethodicStatus.AtPublication.ToString())
				{
					return E_MethodicStatus.AtPublication;
				}
				else if ((string)value == E_MethodicStatus.Analysing.ToString())
				{
					return E_MethodicStatus.Analysing;
				}
				else if ((string)value == E_MethodicStatus.Publicate.ToString())
				{
					return E_MethodicStatus.Publicate;
				}
				else if ((string)value == E_MethodicStatus.Repair.ToString())
				{
					return E_MethodicStatus.Repair;
				}
				else if ((string)value == E_MethodicStatus.Publicated.ToString())
				{
					return E_MethodicStatus.Publicated;
				}
				else if ((string)value == E_MethodicStatus.Archive.ToString())
				{
					return E_MethodicStatus.Archive;
				}
				return E_MethodicStatus.Draft;
			}
			else return (E_MethodicStatus)(int)value;
		}

		/// <summary>
		/// String output is fixed Russian display text, not the member name. ConvertFrom maps these
		/// labels back to their values.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				switch ((E_MethodicStatus)value)
				{
					case E_MethodicStatus.Archive:
						return "Архив";
					case E_MethodicStatus.AtPublication:
						return "На публикации";
					case E_MethodicStatus.Analysing:
						return "На рассмотрении";
					case E_MethodicStatus.Complete:
						return "Готова";
					case E_MethodicStatus.Draft:
						return "Черновик";
					case E_MethodicStatus.Publicate:
						return "Публиковать";
					case E_MethodicStatus.Publicated:
						return "Опубликована";
					case E_MethodicStatus.Repair:
						return "На доработку";
				}
				// This is reached only for a value outside the enum.
				return "";
			}
			// int gets the number of the value, any other target the enum value itself.
			return destinationType == typeof(int) ? (object)(int)(E_MethodicStatus)value : (E_MethodicStatus)value;
		
		}

		/// <summary>
		/// Only string and int are accepted as source types.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return ((sourceType == typeof(string)) || (sourceType == typeof(int)));
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return ((destinationType == typeof(string)) || (destinationType == typeof(int)));
		}

	}
}
