using System;
using System.ComponentModel;
using System.Windows.Data;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Lists every E_GraphSourceType member so a binding can use it as an item source.
	/// </summary>
	public static class GraphSourceType
	{
		public static Array GraphSourceTypes { get { return Enum.GetValues(typeof(E_GraphSourceType)); } }
	}

	public class E_GraphSourceTypeTypeConverter : TypeConverter
	{
		/// <summary>
		/// The display text from ConvertTo and the enum member names are recognized, and any other
		/// string gives Device. Non-string input must be a boxed int and is returned as the enum.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				foreach (E_GraphSourceType type in Enum.GetValues(typeof(E_GraphSourceType)))
					if ((string)value == (string)ConvertTo(context, culture, type, typeof(string))) return type;
				if ((string)value == E_GraphSourceType.Device.ToString())
					return E_GraphSourceType.Device;
				else if ((string)value == E_GraphSourceType.ResultCalculationFunction.ToString())
					return E_GraphSourceType.ResultCalculationFunction;
				else if ((string)value == E_GraphSourceType.SerieValues.ToString())
					return E_GraphSourceType.SerieValues;
				else
					return E_GraphSourceType.Device;
			}
			else
				return (E_GraphSourceType)(int)value;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				// Members without a caption give an empty string. int gets the number of the value,
				// other targets the value cast back to E_GraphSourceType.
				switch ((E_GraphSourceType)value)
				{
					case E_GraphSourceType.Device:
						return "Прибор";
					case E_GraphSourceType.ResultCalculationFunction:
						return  "Функция";
					case E_GraphSourceType.SerieValues:
						return  "Серия реагентов";
					default:
						return "";
				}
			}
			else
				return destinationType == typeof(int) ? (object)(int)(E_GraphSourceType)value : (E_GraphSourceType)value;
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || sourceType == typeof(int);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || destinationType == typeof(int);
		}
	}

	/// <summary>
	/// Convert casts to E_GraphSourceType and ConvertBack casts to int. Null or values of another
	/// type throw.
	/// </summary>
	public class E_GraphSourceTypeToIntConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return (E_GraphSourceType)value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return (int)value;
		}
	}
}
