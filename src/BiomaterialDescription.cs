/*
 * Holds a biomaterial record identified by Guid, with two names, a designation, a code and an
 * E_BiomaterialSystemType. Each setter stores its value and raises NotifyPropertyChanged with the
 * property's name so bound views refresh. Guid is a plain auto-property that raises no
 * notification.
 */
using MethodicDescriptionLib.Enums;

namespace MethodicDescriptionLib
{
    public class BiomaterialDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
    {
        public System.Guid Guid { get; set; }
        private string name1;
        private string name2;
        private string designation;
        private string code;
        /// <summary>
        /// Stays at the enum's default (zero) value until SystemType is assigned.
        /// </summary>
        private E_BiomaterialSystemType systemType;

        public string Name1
        {
            get { return name1; }
            set { name1 = value; NotifyPropertyChanged("Name1"); }
        }

        public string Name2
        {
            get { return name2; }
            set { name2 = value; NotifyPropertyChanged("Name2"); }
        }

        public string Designation
        {
            get { return designation; }
            set { designation = value; NotifyPropertyChanged("Designation"); }
        }

        public string Code
        {
            get { return code; }
            set { code = value; NotifyPropertyChanged("Code"); }
        }

        public E_BiomaterialSystemType SystemType
        {
            get { return systemType; }
            set { systemType = value; NotifyPropertyChanged("SystemType"); }
        }
    }
}
