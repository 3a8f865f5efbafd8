/*
 * Bundles active methodic descriptions with the string ids of inactive ones and a publication
 * date, saved to and loaded from a single XML file through XmlSerializer. Nothing here raises
 * change notifications.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
    public class MethodicPackage
    {
        public DateTime PublicationDate { get; set; }
        private List<MethodicDescription> activeMethodics = new List<MethodicDescription>();
        private List<string> inactiveMethodicIds = new List<string>();

        public List<MethodicDescription> ActiveMethodics
        {
            get { return activeMethodics; }
            set { activeMethodics = value; }
        }

        public List<string> InactiveMethodicIds
        {
            get { return inactiveMethodicIds; }
            set { inactiveMethodicIds = value; }
        }

        public void ExportTo(string filePath)
        {
            // Stamps the current local time on this in-memory object before writing, so both the
            // file and the object carry the export time.
            PublicationDate = DateTime.Now;
            var ser = new XmlSerializer(typeof (MethodicPackage));
            using (var fileStream = new FileStream(filePath, FileMode.Create))
            {
                ser.Serialize(fileStream, this);
            }
        }

        public static MethodicPackage LoadFrom(string filePath)
        {
            var ser = new XmlSerializer(typeof(MethodicPackage));
            using (var fileStream = new FileStream(filePath, FileMode.Open))
            using (var reader = XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (MethodicPackage) ser.Deserialize(reader);
            }
        }
    }
}
