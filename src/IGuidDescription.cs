using System;

namespace MethodicDescriptionLib
{
    /// <summary>
    /// Contract for any description that is identified by a globally unique value.
    /// </summary>
    public interface IGuidDescription
    {
        /// <summary>
        /// Глобальный уникальный идентификатор.
        /// </summary>
        Guid Guid { get; set; }
    }
}
