using System;
using System.ComponentModel;
using System.Windows.Data;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Lists every E_ReagentType member so a binding can use it as an item source.
	/// </summary>
	public static class ReagentType
	{
		public static Array ReagentTypes { get { return Enum.GetValues(typeof(E_ReagentType)); } }
	}

	public class E_ReagentTypeTypeConverter : TypeConverter
	{
		/// <summary>
		/// The Russian text returned by ConvertTo and the enum member names are recognized, and any
		/// other string gives Control. Non-string input must be a boxed int and comes back as the
		/// enum.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				foreach (E_ReagentType type in Enum.GetValues(typeof(E_ReagentType)))
					if ((string)value == (string)ConvertTo(context, culture, type, typeof(string))) return type;
				if ((string)value == E_ReagentType.Control.ToString())
					return E_ReagentType.Control;
				else if ((string)value == E_ReagentType.Calibrator.ToString())
					return E_ReagentType.Calibrator;
				else
					return E_ReagentType.Control;
			}
			else
				return (E_ReagentType)(int)value;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Unlisted members give an empty string. int gets the number of the value, other
			// targets the value cast back to E_ReagentType.
			if (destinationType == typeof(string))
			{
				switch ((E_ReagentType)value)
				{
					case E_ReagentType.Control:
						return "Контроль";
					case E_ReagentType.Calibrator:
						return "Калибратор";
					default:
						return "";
				}
			}
			else
				return destinationType == typeof(int) ? (object)(int)(E_ReagentType)value : (E_ReagentType)value;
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
	/// Convert casts to E_ReagentType and ConvertBack casts to int. Both need a boxed enum or int;
	/// null or any other type throws.
	/// </summary>
	public class E_ReagentTypeToIntConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return (E_ReagentType)value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return (int)value;
		}
	}
}
