/*
 * Describes one allowed value of an enumerable result: two value texts, a designation and a code,
 * and each setter raises a change notification.
 */
using System;
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
	[Serializable]
	public class EnumerableValueDescription : DescriptionBase, IGuidDescription
	{
		string enumValue1;
		string enumValue2;
		string designation;
		string code;

		System.Guid guid;
		/// <summary>
		/// Guid is stored without a notification.
		/// </summary>
		public System.Guid Guid { get { return guid; } set { guid = value; } }

		public string Value1
		{
			get { return enumValue1; }
			set
			{
				enumValue1 = value;
				NotifyPropertyChanged("Value1");
			}
		}

		public string Value2
		{
			get { return enumValue2; }
			set
			{
				enumValue2 = value;
				NotifyPropertyChanged("Value2");
			}
		}

		/// <summary>
		/// SourceValueExt.KeyValue returns this Designation as the key for enumerable source
		/// values.
		/// </summary>
		public string Designation
		{
			get { return designation; }
			set
			{
				designation = value;
				NotifyPropertyChanged("Designation");
			}
		}

		public string Code
		{
			get { return code; }
			set
			{
				code = value;
				NotifyPropertyChanged("Code");
			}
		}
	}
}
