/*
 * Pairs a parameter id with a double value; both setters raise a change notification, while Guid
 * is stored without one.
 */
using System;

namespace MethodicDescriptionLib
{
	public class FilterFunctionParameterValueDescription : DescriptionBase, IGuidDescription
	{
		long idParameter;
		double parameterValue;

		System.Guid guid;
		public System.Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		/// <summary>
		/// A plain id, with no object reference kept alongside it.
		/// </summary>
		public long IdParameter
		{
			get { return idParameter; }
			set
			{
				idParameter = value;
				NotifyPropertyChanged("IdParameter");
			}
		}

		public double ParameterValue
		{
			get { return parameterValue; }
			set
			{
				parameterValue = value;
				NotifyPropertyChanged("ParameterValue");
			}
		}
	}
}
