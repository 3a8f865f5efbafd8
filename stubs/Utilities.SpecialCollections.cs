// Stand-in for Utilities.SpecialCollections, the maker's collections library: only the members
// MethodicDescriptionLib uses.
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Utilities.SpecialCollections
{
	/// <summary>
	/// An observable collection that records whether items were added, removed or replaced since
	/// the last ResetToNonChanges. XmlSerializer writes and reads it as a plain list.
	/// </summary>
	public class ObservableChangesControlCollection<T> : ObservableCollection<T>
	{
		public bool IsChanged { get; private set; }

		public void ResetToNonChanges()
		{
			IsChanged = false;
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (e.Action != NotifyCollectionChangedAction.Move) IsChanged = true;
			base.OnCollectionChanged(e);
		}
	}
}
