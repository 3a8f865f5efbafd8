/*
 * Holds the fixed names of the archives and files in a published package, so that every reader and
 * writer uses the same strings. Because these are const, their values are compiled into each
 * assembly that references them, so a change takes effect only where those assemblies are rebuilt.
 */
namespace MethodicDescriptionLib.Publication
{
    public static class Constants
    {
        public const string FilterFunctionsArchiveName = "FilterFunctions";
        public const string BiomaterialsArchiveName = "Biomaterials";
        public const string MethodicGroupsArchiveName = "MethodicGroups";
        public const string MethodicCmptGroupsArchiveName = "MethodicCmptGroups";
        public const string EnumerableValuesArchiveName = "EnumerableValues";
        public const string MethodicsArchiveName = "Methodics";
        public const string AnalisysTemplatesArchiveName = "AnalisysTemplates";
        public const string MatrixAutoFillFunctionsArchiveName = "MatrixAutoFillFunctions";
        public const string ResourceFileInfoName = "ResourceFileInfo";
        public const string CalculationFunctionFilesArchiveName = "CalculationFunctionFiles";
        public const string PrintTemplateFilesArchiveName = "PrintTemplateFiles";
        public const string FilterFunctionFilesArchiveName = "FilterFunctionFiles";
        public const string AnalisysTemplateFilesArchiveName = "AnalisysTemplateFiles";
        public const string MatrixAutoFillFilesArchiveName = "MatrixAutoFillFiles";
        /// <summary>
        /// Every value here is a bare name, with no extension, folder or path separator.
        /// </summary>
        public const string PackageDescriptionFileName = "PackageDescription";
    }
}
