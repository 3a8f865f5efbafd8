using System;
using System.ComponentModel;
using System.Globalization;
using MethodicDescriptionLib.Properties;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Преобразователь типов для обязательности заполнения реагента в тесте мультипараметрического теста
	/// </summary>
	public class E_ReagentConstraintTypeConverter : TypeConverter
	{
		/// <summary>
		/// The localized text that ConvertTo produces and the enum member names are matched. Any
		/// other string gives Required. Non-string input must be a boxed int and is returned as the
		/// enum.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				foreach (E_ReagentConstraint constraint in Enum.GetValues(typeof(E_ReagentConstraint)))
					if ((string)value == (string)ConvertTo(context, culture, constraint, typeof(string))) return constraint;
				if ((string)value == E_ReagentConstraint.Required.ToString())
				{
					return E_ReagentConstraint.Required;
				}
				else if ((string)value == E_ReagentConstraint.ConditionnalyRequired.ToString())
				{
					return E_ReagentConstraint.ConditionnalyRequired;
				}
				else if ((string)value == E_ReagentConstraint.NotRequired.ToString())
				{
					return E_ReagentConstraint.NotRequired;
				}
				return E_ReagentConstraint.Required;
			}
			else return (E_ReagentConstraint)(int)value;
		}

		/// <summary>
		/// For string targets this returns localized resource text, and a value outside the enum
		/// gives an empty string. int gets the number of the value, any other target the enum value
		/// itself.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string))
			{
				switch ((E_ReagentConstraint)value)
				{
					case E_ReagentConstraint.Required:
						return Resources.E_ReagentConstraint_Required;
					case E_ReagentConstraint.ConditionnalyRequired:
						return Resources.E_ReagentConstraint_ConditionnalyRequired;
					case E_ReagentConstraint.NotRequired:
						return Resources.E_ReagentConstraint_NotRequired;
				}
				return "";
			}
			return destinationType == typeof(int) ? (object)(int)(E_ReagentConstraint)value : (E_ReagentConstraint)value;
		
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
