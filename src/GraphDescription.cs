/*
 * Describes a graph with two names, a designation and a collection of GraphComponentDescription
 * items. Setters raise NotifyPropertyChanged, and ResetToNonChanged resets the component
 * collection before the DescriptionBase reset.
 */
using Utilities.SpecialCollections;

namespace MethodicDescriptionLib
{
    public class GraphDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
    {
        public System.Guid Guid { get; set; }
        private string name1;
        private string name2;
        private string designation;
        /// <summary>
        /// Starts empty; a collection assigned through Components becomes the one ResetToNonChanged
        /// acts on, and assigning null there would make that call throw.
        /// </summary>
        private ObservableChangesControlCollection<GraphComponentDescription> components = new ObservableChangesControlCollection<GraphComponentDescription>();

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

        public ObservableChangesControlCollection<GraphComponentDescription> Components
        {
            get { return components; }
            set { components = value; NotifyPropertyChanged("Components"); }
        }

        public override void ResetToNonChanged()
        {
            components.ResetToNonChanges();
            base.ResetToNonChanged();
        }
    }
}
