/*
 * Lists the kinds of graph component, with conversion through a custom type converter.
 */
using System.ComponentModel;
using CommonLib;

namespace MethodicDescriptionLib
{
    [TypeConverter(typeof(E_GraphComponentTypeTypeConverter))]
    public enum E_GraphComponentType
    {
        Point,

        Line,

        Polygone,

        Points
    }
}
