/*
 * Base for the description types: holds a numeric Id and a changed flag that every
 * NotifyPropertyChanged call sets and ResetToNonChanged clears.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
	[Serializable]
	public class DescriptionBase : INotifyPropertyChanged
	{
		long _id;
		private bool isChanged = false;

		public long Id
		{
			get { return _id; }
			set { _id = value; }
		}

		[XmlIgnore]
		public bool IsChanged
		{
			get { return isChanged; }
		}

		public virtual void ResetToNonChanged()
		{
			isChanged = false;
		}

		private PropertyChangedEventHandler changeEvent;
		public event PropertyChangedEventHandler PropertyChanged
		{
			// The synchronized accessors lock on the instance, so subscribe and unsubscribe calls
			// from different threads do not lose handlers.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { this.changeEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { this.changeEvent -= value; }
		}
		public void NotifyPropertyChanged(string propertyName)
		{
			// The flag is set even when nobody is subscribed.
			isChanged = true;
			if (this.changeEvent != null)
				this.changeEvent(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
