/*
 * Five thickness levels for graphs, from Normal through VeryThick.
 */
namespace MethodicDescriptionLib.Enums
{
    public enum E_GraphThicknessType
    {
        Normal,
        Thin,
        Middle,
        Thick,
        VeryThick
    }
}
