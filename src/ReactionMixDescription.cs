/*
 * Describes a reaction mix as names, a designation and a change-tracked collection of channel
 * descriptions, with a change reset that covers the collection as well as the object itself.
 */
using Utilities.SpecialCollections;

namespace MethodicDescriptionLib
{
    /// <summary>
    /// Описатель состава реакционной смеси
    /// </summary>
    public class ReactionMixDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
    {
        /// <summary>
        /// Starts as an empty collection, so Channels is non-null until something assigns null to
        /// it.
        /// </summary>
        private ObservableChangesControlCollection<ChannelDescription> channels = new ObservableChangesControlCollection<ChannelDescription>();

        /// <summary>
        /// Глобальный индентификатор
        /// </summary>
        public System.Guid Guid { get; set; }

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

        string designation;
        public string Designation
        {
            get { return designation; }
            set
            {
                designation = value;
                NotifyPropertyChanged("Designation");
            }
        }

        public ObservableChangesControlCollection<ChannelDescription> Channels
        {
            get { return channels; }
            // Replacing the collection raises Channels; a later ResetToNonChanged acts on
            // whichever collection is assigned at that moment.
            set
            {
                channels = value;
                NotifyPropertyChanged("Channels");
            }
        }

        public override void ResetToNonChanged()
        {
            // The channels' change marks are cleared before the base class clears this object's
            // own.
            channels.ResetToNonChanges();
            base.ResetToNonChanged();
        }


        public ReactionMixDescription() : base() { }
    }
}
