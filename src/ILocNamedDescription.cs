/*
 * Contract for objects carrying two read-write names, Name1 and Name2.
 */
namespace MethodicDescriptionLib
{
    public interface ILocNamedDescription
    {
        string Name1 { get; set; }
        string Name2 { get; set; }
    }
}
