/*
 * Describes a filter function by name, text description, file, class and executable paths and
 * device model, plus a collection of FilterFunctionParameterDescription items. Every setter except
 * Guid's raises NotifyPropertyChanged. ResetToNonChanged passes down to the parameter collection
 * before the DescriptionBase reset.
 */
using Utilities.SpecialCollections;

namespace MethodicDescriptionLib
{
    public class FilterFunctionDescription : DescriptionBase, INamedDescription, IGuidDescription
    {
        public System.Guid Guid { get; set; }
        private string name;
        private string description;
        private string filePath;
        private string deviceModelName;
        private string classPath;
        private string exePath;
        /// <summary>
        /// Starts as an empty collection so Parameters and ResetToNonChanged work on a new
        /// instance; assigning null through Parameters would make ResetToNonChanged throw
        /// NullReferenceException.
        /// </summary>
        private ObservableChangesControlCollection<FilterFunctionParameterDescription> parameters = new ObservableChangesControlCollection<FilterFunctionParameterDescription>();

        public string Name
        {
            get { return name; }
            set { name = value; NotifyPropertyChanged("Name"); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; NotifyPropertyChanged("Description"); }
        }

        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; NotifyPropertyChanged("FilePath"); }
        }

        public string DeviceModelName
        {
            get { return deviceModelName; }
            set { deviceModelName = value; NotifyPropertyChanged("DeviceModelName"); }
        }

        public string ClassPath
        {
            get { return classPath; }
            set { classPath = value; NotifyPropertyChanged("ClassPath"); }
        }

        public string ExePath
        {
            get { return exePath; }
            set { exePath = value; NotifyPropertyChanged("ExePath"); }
        }

        public ObservableChangesControlCollection<FilterFunctionParameterDescription> Parameters
        {
            get { return parameters; }
            set { parameters = value; NotifyPropertyChanged("Parameters"); }
        }

        /// <summary>
        /// Reads the parameters field at call time, so a collection swapped in through Parameters
        /// is the one reset, and it is handled before base.ResetToNonChanged.
        /// </summary>
        public override void ResetToNonChanged()
        {
            parameters.ResetToNonChanges();
            base.ResetToNonChanged();
        }
    }
}
