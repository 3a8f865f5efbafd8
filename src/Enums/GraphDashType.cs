/*
 * Turns E_GraphDashType values into WPF dash patterns. GraphDashType holds the segment lengths and
 * exposes the enum's values as a list. Two IValueConverters map each value either to a
 * space-separated string or to a List<double> of alternating on and off lengths. Both converters
 * return null for Solid, for any input that is not an E_GraphDashType and for any member their
 * switch does not list, so a null result means a continuous line. ConvertBack throws on both, so
 * they suit only one-way bindings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace MethodicDescriptionLib.Enums
{
    public class GraphDashType
    {
        /// <summary>
        /// Enum.GetValues builds a new array on each read, which can serve as the binding source
        /// for a list of choices.
        /// </summary>
        public static System.Array DashTypes { get { return System.Enum.GetValues(typeof(E_GraphDashType)); } }

        /// <summary>
        /// Длина точки
        /// </summary>
        public const double SmallDotLength = 1;

        /// <summary>
        /// Длина точки
        /// </summary>
        public const double DotLength = 3;

        /// <summary>
        /// Длина штриха
        /// </summary>
        public const double DashLength = 6;

        /// <summary>
        /// Длина длинного штриха
        /// </summary>
        public const double LongDashLength = 10;
    }

    public class E_GraphDashTypeToDashStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is E_GraphDashType)
            {
                switch ((E_GraphDashType)value)
                {
                    case E_GraphDashType.Solid: return null;
                    // The pattern is pairs of on and off lengths; here 1 on and 1 off gives "1 1".
                    // The constants are whole numbers, so the formatted text has no decimal
                    // separator in any culture.
                    case E_GraphDashType.SmallDot: return String.Format("{0} {1}", GraphDashType.SmallDotLength, GraphDashType.SmallDotLength);
                    case E_GraphDashType.Dot: return String.Format("{0} {1}", GraphDashType.DotLength, GraphDashType.DotLength);
                    case E_GraphDashType.Dash: return String.Format("{0} {1}", GraphDashType.DashLength, GraphDashType.DotLength);
                    // Four numbers make one repeat: a 6-unit dash, a 3-unit gap, a 1-unit dot and
                    // another 3-unit gap, giving "6 3 1 3".
                    case E_GraphDashType.DashAndDot: return String.Format("{0} {1} {2} {3}", GraphDashType.DashLength, GraphDashType.DotLength,
                           GraphDashType.SmallDotLength, GraphDashType.DotLength);
                    case E_GraphDashType.LongDash: return String.Format("{0} {1}", GraphDashType.LongDashLength, GraphDashType.DashLength);
                    case E_GraphDashType.LongDashAndDot: return String.Format("{0} {1} {2} {3}", GraphDashType.LongDashLength, GraphDashType.DotLength,
                            GraphDashType.DotLength, GraphDashType.DotLength);
                    // Six numbers make one repeat: a 10-unit dash, then five 3-unit segments
                    // alternating off, on, off, on, off, giving "10 3 3 3 3 3".
                    case E_GraphDashType.LongDashAndTwoDots: return String.Format("{0} {1} {2} {3} {4} {5}", GraphDashType.LongDashLength, GraphDashType.DotLength,
                             GraphDashType.DotLength, GraphDashType.DotLength, GraphDashType.DotLength, GraphDashType.DotLength);
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    public class E_GraphDashTypeToDashArrayConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is E_GraphDashType)
            {
                switch ((E_GraphDashType)value)
                {
                    case E_GraphDashType.Solid: return null;
                    // The list holds the same kind of on and off lengths as numbers; SmallDot
                    // gives 1 on and 3 off.
                    case E_GraphDashType.SmallDot: return new List<double>() { GraphDashType.SmallDotLength, GraphDashType.DotLength };
                    case E_GraphDashType.Dot: return new List<double>() { GraphDashType.DotLength, GraphDashType.DotLength };
                    case E_GraphDashType.Dash: return new List<double>() { GraphDashType.DashLength, GraphDashType.DotLength };
                    case E_GraphDashType.DashAndDot: return new List<double>() { GraphDashType.DashLength, GraphDashType.DotLength,
                           GraphDashType.SmallDotLength, GraphDashType.DotLength };
                    case E_GraphDashType.LongDash: return new List<double>() { GraphDashType.LongDashLength, GraphDashType.DashLength };
                    case E_GraphDashType.LongDashAndDot: return new List<double>() { GraphDashType.LongDashLength, GraphDashType.DotLength,
                            GraphDashType.DotLength, GraphDashType.DotLength };
                    case E_GraphDashType.LongDashAndTwoDots: return new List<double>() { GraphDashType.LongDashLength, GraphDashType.DotLength,
                             GraphDashType.DotLength, GraphDashType.DotLength, GraphDashType.DotLength, GraphDashType.DotLength };
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

}
