/*
 * Contract for any object exposing a single read-write Name string.
 */
namespace MethodicDescriptionLib
{
    public interface INamedDescription
    {
        string Name { get; set; }
    }
}
