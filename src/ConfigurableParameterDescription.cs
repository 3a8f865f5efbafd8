/*
 * Describes a configurable parameter: its value type, whether it is a serie value, two names, a
 * designation and a string value. Each of these is stored by a setter that then calls
 * NotifyPropertyChanged, which sets IsChanged and notifies listeners. Guid and Parent are plain
 * fields with no notification.
 */
using System;
using DeviceDriverLib;
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
	public class ConfigurableParameterDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
	{
		object parent;
		E_ValueType parameterType;
		bool isSerieValue;

		string name1;
		string name2;
		string designation;
		string paramValue;

		System.Guid guid;
		public System.Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		/// <summary>
		/// XmlSerializer skips Parent, so it is neither written out nor restored, and it stays null
		/// after deserialization until it is assigned.
		/// </summary>
		[XmlIgnore]
		public object Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		public E_ValueType ParameterType
		{
			get { return parameterType; }
			set
			{
				parameterType = value;
				NotifyPropertyChanged("ParameterType");
			}
		}

		public bool IsSerieValue
		{
			get { return isSerieValue; }
			set
			{
				isSerieValue = value;
				NotifyPropertyChanged("IsSerieValue");
			}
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

		public string Designation
		{
			get { return designation; }
			set
			{
				designation = value;
				NotifyPropertyChanged("Designation");
			}
		}

		public string Value
		{
			get { return paramValue; }
			set
			{
				paramValue = value;
				NotifyPropertyChanged("Value");
			}
		}
	}
}
