/*
 * Describes a methodic group by two names and a description; each setter stores the value and
 * raises a change notification, while Guid is stored without one.
 */
using System;

namespace MethodicDescriptionLib
{
	public class MethodicGroupDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
	{
		string name1;
		string name2;
		string description;

		System.Guid guid;
		/// <summary>
		/// Assigning Guid does not set IsChanged.
		/// </summary>
		public System.Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		public string Name1
		{
			get { return name1; }
			set
			{
				name1 = value;
				NotifyPropertyChanged("Name1");
			}
		}


		public string Name2
		{
			get { return name2; }
			set
			{
				name2 = value;
				NotifyPropertyChanged("Name2");
			}
		}

		public string Description
		{
			get { return description; }
			set
			{
				description = value;
				NotifyPropertyChanged("Description");
			}
		}
	}
}
