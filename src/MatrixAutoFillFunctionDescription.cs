/*
 * Describes an auto-fill function by name, description, an enum-test flag, executable and class
 * paths, plus a change-tracked collection of values; ResetToNonChanged clears the collection's
 * flags before its own.
 */
using System;
using DeviceDriverLib;
using Utilities.SpecialCollections;
using System.ComponentModel;

namespace MethodicDescriptionLib
{
	public class MatrixAutoFillFunctionDescription : DescriptionBase, IGuidDescription, INamedDescription
	{
		string name;
		string description;
		bool isForEnumTest;

		string exePath;
		string classPath;

		System.Guid guid;
		public System.Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		public string Name
		{
			get { return name; }
			set
			{
				name = value;
				NotifyPropertyChanged("Name");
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

		public bool IsForEnumTest
		{
			get { return isForEnumTest; }
			set
			{
				isForEnumTest = value;
				NotifyPropertyChanged("IsForEnumTest");
			}
		}

		public string ExePath
		{
			get { return exePath; }
			set
			{
				exePath = value;
				NotifyPropertyChanged("ExePath");
			}
		}

		public string ClassPath
		{
			get { return classPath; }
			set
			{
				classPath = value;
				NotifyPropertyChanged("ClassPath");
			}
		}

		/// <summary>
		/// Created with the instance, so Values is non-null unless a caller assigns null.
		/// </summary>
		ObservableChangesControlCollection<MatrixAutoFillValueDescription> values = new ObservableChangesControlCollection<MatrixAutoFillValueDescription>();
		public ObservableChangesControlCollection<MatrixAutoFillValueDescription> Values
		{
			get { return values; }
			// Replacing the collection notifies Values; ResetToNonChanged then works on the new
			// instance, which must not be null.
			set
			{
				values = value;
				NotifyPropertyChanged("Values");
			}
		}

		public override void ResetToNonChanged()
		{
			// The collection is cleared first, then the base flag, so nothing is left marked
			// changed.
			values.ResetToNonChanges();
			base.ResetToNonChanged();
		}
	}
}
