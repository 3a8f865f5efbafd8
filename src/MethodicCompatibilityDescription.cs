/*
 * Links a methodic to an analysis template and, when a template is assigned, looks up the device
 * model that the template names. Setting AnalisysTemplate resets DeviceInfo. When the static
 * LoadDeviceInfo flag allows it, the setter then searches
 * DeviceManager.DeviceModelManager.DeviceModels by the template's DeviceModelName. It raises
 * change notifications for both the template and its id.
 */
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
    /// <summary>
    /// Описатель совместимости методик
    /// </summary>
    public class MethodicCompatibilityDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
    {
        private DeviceDriverLib.DeviceModel deviceInfo;

        /// <summary>
        /// Глобальный индентификатор
        /// </summary>
        public System.Guid Guid { get; set; }

        [XmlIgnore]
        public DeviceDriverLib.DeviceModel DeviceInfo
        {
            get { return deviceInfo; }
        }

        /// <summary>
        /// Shared by every instance: when false, assigning AnalisysTemplate leaves DeviceInfo null.
        /// </summary>
        [XmlIgnore]
        public static bool LoadDeviceInfo = true;

        string name1;
        public string Name1
        {
            get { return name1; }
            set
            {
                name1 = value;
                NotifyPropertyChanged("Name1");
            }
        }

        string name2;
        public string Name2
        {
            get { return name2; }
            set
            {
                name2 = value;
                NotifyPropertyChanged("Name2");
            }
        }

        string description;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                NotifyPropertyChanged("Description");
            }
        }


        private long idAnalisysTemplate;
        public long IdAnalisysTemplate
        {
            // While a template object is attached its Id wins, so a value written through the
            // setter shows only once AnalisysTemplate is null.
            get
            {
                if (analisysTemplate != null) return analisysTemplate.Id;
                return idAnalisysTemplate;
            }
            set
            {
                idAnalisysTemplate = value;
                NotifyPropertyChanged("IdAnalisysTemplate");
            }
        }

        private AnalisysTemplateDescription analisysTemplate;
        public AnalisysTemplateDescription AnalisysTemplate
        {
            get
            {
                return analisysTemplate;
            }
            set
            {
                analisysTemplate = value;

                // Cleared first, so a template with no model name, with no matching model or with
                // the lookup disabled never keeps the previous template's device.
                deviceInfo = null;

                if (LoadDeviceInfo && analisysTemplate != null)
                {
                    if (!string.IsNullOrEmpty(analisysTemplate.DeviceModelName))
                    {
                        foreach (var item in DeviceManager.DeviceModelManager.DeviceModels)
                        {
                            // The loop does not stop at a match, so with duplicate names the last
                            // matching model is kept; string Equals here compares ordinally and is
                            // case-sensitive.
                            if (item.Name.Equals(analisysTemplate.DeviceModelName)) deviceInfo = item;
                        }
                    }
                }

                NotifyPropertyChanged("AnalisysTemplate");
                NotifyPropertyChanged("IdAnalisysTemplate");
            }
        }

        public MethodicCompatibilityDescription() : base() { }
    }
}
