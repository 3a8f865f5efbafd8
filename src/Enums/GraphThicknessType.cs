/*
 * ThicknessTypes returns a new array holding all five E_GraphThicknessType values on each read.
 */
using System;

namespace MethodicDescriptionLib.Enums
{
    public class GraphThicknessType
    {
        public static Array ThicknessTypes
        {
            get { return Enum.GetValues(typeof(E_GraphThicknessType)); }
        }
    }
}
