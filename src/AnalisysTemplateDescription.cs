/*
 * Holds an analysis template record identified by Guid: Name, FileName and DeviceModelName each
 * store the assigned string and raise NotifyPropertyChanged with their own name, while the Guid
 * auto-property raises nothing.
 */
namespace MethodicDescriptionLib
{
    public class AnalisysTemplateDescription : DescriptionBase, INamedDescription, IGuidDescription
    {
        public System.Guid Guid { get; set; }
        private string name;
        private string fileName;
        private string deviceModelName;

        public string Name
        {
            get { return name; }
            set { name = value; NotifyPropertyChanged("Name"); }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; NotifyPropertyChanged("FileName"); }
        }

        public string DeviceModelName
        {
            get { return deviceModelName; }
            set { deviceModelName = value; NotifyPropertyChanged("DeviceModelName"); }
        }
    }
}
