/*
 * Declares an Enums class that has no members.
 */
namespace MethodicDescriptionLib.Enums
{
    public class Enums
    {
    }
}
