/*
 * WPF value converter that maps an E_GraphThicknessType to a double from 1.0 to 5.0, following
 * declaration order.
 */
using System;
using System.Windows.Data;

namespace MethodicDescriptionLib.Enums
{
    public class E_GraphThicknessTypeToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is E_GraphThicknessType)
            {
                switch ((E_GraphThicknessType)value)
                {
                    case E_GraphThicknessType.Normal: return 1.0;
                    case E_GraphThicknessType.Thin: return 2.0;
                    case E_GraphThicknessType.Middle: return 3.0;
                    case E_GraphThicknessType.Thick: return 4.0;
                    case E_GraphThicknessType.VeryThick: return 5.0;
                }
            }
            // Reached for null, for a non-enum value, or for an out-of-range cast such as
            // (E_GraphThicknessType)9, all of which fall back to 1.0.
            return 1.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always throws, so bindings that use this converter must not write values back.
            throw new NotSupportedException();
        }
    }
}
