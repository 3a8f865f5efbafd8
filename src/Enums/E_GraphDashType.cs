/*
 * Line dash styles for graphs, from solid through dotted and dashed combinations.
 */
namespace MethodicDescriptionLib.Enums
{
    public enum E_GraphDashType
    {
        Solid,
        SmallDot,
        Dot,
        Dash,
        DashAndDot,
        LongDash,
        LongDashAndDot,
        LongDashAndTwoDots
    }
}
