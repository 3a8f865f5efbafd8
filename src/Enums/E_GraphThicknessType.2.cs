namespace MethodicDescriptionLib.Enums
{
    /// <summary>
    /// Line thickness options for chart elements; Normal is the default value.
    /// </summary>
    public enum E_GraphThicknessType
    {
        Normal,
        Thin,
        Middle,
        Thick,
        VeryThick,
    }
}
