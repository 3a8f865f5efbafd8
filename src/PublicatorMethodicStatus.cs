/*
 * Declares the status enum and attaches a custom type converter to it.
 */
using System.ComponentModel;
namespace MethodicDescriptionLib
{
    [TypeConverter(typeof(E_MethodicStatusTypeConverter))]
    public enum PublicatorMethodicStatus
    {
        Analysing = 4,
        /// <summary>
        /// Values without an explicit number count up from 4: Publicate is 5, Repair 6, Publicated
        /// 7 and Archive 8.
        /// </summary>
        Publicate,
        Repair,
        Publicated,
        Archive
    }
}
