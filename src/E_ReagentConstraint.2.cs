using System.ComponentModel;
using CommonLib;

namespace MethodicDescriptionLib
{
    /// <summary>
    /// How strictly a method needs a reagent; ConditionnalyRequired depends on conditions defined
    /// elsewhere.
    /// </summary>
    [TypeConverter(typeof(E_ReagentConstraintTypeConverter))]
    public enum E_ReagentConstraint
    {
        /// <summary>
        /// Требуется
        /// </summary>
        Required,
        /// <summary>
        /// Требуется при определенных условиях
        /// </summary>
        ConditionnalyRequired,
        /// <summary>
        /// Не требуется
        /// </summary>
        NotRequired
    }
}
