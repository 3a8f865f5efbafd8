/*
 * Provides the E_GraphComponentType values for display and conversion. GraphComponentType lists
 * all members, and E_GraphComponentTypeTypeConverter maps them to Russian labels and to their int
 * numbers and back. E_GraphComponentTypeToIntConverter moves values between binding target and
 * source by casting. ConvertFrom reuses ConvertTo to build the labels it compares against, so a
 * label changed in ConvertTo is recognised on the way back without other edits.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using System.Globalization;


namespace MethodicDescriptionLib
{
    /// <summary>
    /// Перечисление, содержащее коды способа отображения графических объектов
    /// </summary>
    public static class GraphComponentType
    {
        public static System.Array ComponentTypes { get { return System.Enum.GetValues(typeof(E_GraphComponentType)); } }
    }

    public class E_GraphComponentTypeTypeConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A value that is not a string must be a boxed int, since the other branch unboxes it
            // as int; any other type throws InvalidCastException.
            if (value is string)
            {
                // The Russian labels that ConvertTo produces and the enum member names are both
                // matched. Any unmatched string becomes Point.
                foreach (E_GraphComponentType type in Enum.GetValues(typeof(E_GraphComponentType)))
                    if ((string)value == (string)ConvertTo(context, culture, type, typeof(string))) return type;
                if ((string)value == E_GraphComponentType.Point.ToString()) return E_GraphComponentType.Point;
                else if ((string)value == E_GraphComponentType.Line.ToString()) return E_GraphComponentType.Line;
                else if ((string)value == E_GraphComponentType.Polygone.ToString()) return E_GraphComponentType.Polygone;
                else if ((string)value == E_GraphComponentType.Points.ToString()) return E_GraphComponentType.Points;
                else return E_GraphComponentType.Point;
            }
            else return (E_GraphComponentType)(int)value;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                                 object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                switch ((E_GraphComponentType)value)
                {
                    case E_GraphComponentType.Point: return "Точка";
                    case E_GraphComponentType.Line: return "Прямая линия";
                    case E_GraphComponentType.Polygone: return "Ломаная линия";
                    case E_GraphComponentType.Points: return "Набор точек";
                    // Any member not named above gets an empty label.
                    default: return "";
                }
            }
            // int gets the number of the value, any other target the enum value.
            return destinationType == typeof(int) ? (object)(int)(E_GraphComponentType)value : (E_GraphComponentType)value;
        }

        /// <summary>
        /// Only string and int sources are advertised, matching the two branches of ConvertFrom.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(int);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || destinationType == typeof(int);
        }
    }



    public class E_GraphComponentTypeToIntConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Returns the value as E_GraphComponentType; the cast throws for null or for a boxed type
        /// that cannot be unboxed to the enum.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (E_GraphComponentType)value;
        }

        /// <summary>
        /// Unboxes the target value as int, so null or a boxed value of another type, such as a
        /// string, throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value;
        }

        #endregion
    }
}
