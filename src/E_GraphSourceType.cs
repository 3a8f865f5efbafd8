/*
 * Lists the sources graph data can come from, with a custom type converter attached.
 */
using System.ComponentModel;
using CommonLib;

namespace MethodicDescriptionLib
{
    [TypeConverter(typeof(E_GraphSourceTypeTypeConverter))]
    public enum E_GraphSourceType
    {
        Device,

        ResultCalculationFunction,

        SerieValues
    }
}
