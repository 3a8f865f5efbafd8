/*
 * Plain data holders for a package: its description, date and format version, plus a list of
 * entries, each with an Id and device model name.
 */
using System;
using System.Collections.Generic;

namespace MethodicDescriptionLib.Publication
{
    public class PackageInfo
    {
        public string FormatVersion { get; set; }
        public string PackageDescription { get; set; }
        public DateTime PackageDate { get; set; }
        /// <summary>
        /// Not initialised here, so it stays null until a caller assigns a list.
        /// </summary>
        public List<PackagedMethodicInfo> Methodics { get; set; }
    }

    public class PackagedMethodicInfo
    {
        public long Id { get; set; }
        public string DeviceModelName { get; set; }
    }
}
