/*
 * Separates control reagents from calibrator reagents, with a custom type converter attached.
 */
using System.ComponentModel;
using CommonLib;

namespace MethodicDescriptionLib
{
    [TypeConverter(typeof(E_ReagentTypeTypeConverter))]
    public enum E_ReagentType
    {
        Control,
        Calibrator
    }
}
