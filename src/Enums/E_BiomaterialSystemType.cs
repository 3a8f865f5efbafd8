namespace MethodicDescriptionLib.Enums
{
    /// <summary>
    /// None means no value was given, unlike NotDetermined, which is an explicit answer.
    /// </summary>
    public enum E_BiomaterialSystemType
    {
        /// <summary>
        /// Нет значения.
        /// </summary>
        None,
        /// <summary>
        /// Не определен.
        /// </summary>
        NotDetermined,
        /// <summary>
        /// Другой.
        /// </summary>
        Other
    }
}
