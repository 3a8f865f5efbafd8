/*
 * Describes one result parameter of a calculation function: its value type, two names, a
 * designation, and flags for per-point, per-channel and per-sample output and for showing with
 * results. Each setter stores its value and raises a change notification; Guid is stored without
 * one.
 */
using System;
using DeviceDriverLib;

namespace MethodicDescriptionLib
{
	public class ResultCalculationFunctionResultDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
	{
		E_ValueType parameterType;
		string name1;
		string name2;
		string designation;
		/// <summary>
		/// IsForEachPoint and IsForEachChannel are what ResultIntepretationMatrixSourceDescription
		/// reports when this object is its function-parameter source.
		/// </summary>
		bool isForEachPoint;
		bool isForEachChannel;
		bool isForEachSample;
		bool isShowWithResults;

		System.Guid guid;
		public System.Guid Guid
		{
			get { return guid; }
			set { guid = value; }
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

		/// <summary>
		/// Designation serves as the matrix source's Name and as the ValueName that MakeSourceValue
		/// builds.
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

		public bool IsForEachPoint
		{
			get { return isForEachPoint; }
			set
			{
				isForEachPoint = value;
				NotifyPropertyChanged("IsForEachPoint");
			}
		}

		public bool IsForEachChannel
		{
			get { return isForEachChannel; }
			set
			{
				isForEachChannel = value;
				NotifyPropertyChanged("IsForEachChannel");
			}
		}

		public bool IsForEachSample
		{
			get { return isForEachSample; }
			set
			{
				isForEachSample = value;
				NotifyPropertyChanged("IsForEachSample");
			}
		}

		public bool IsShowWithResults
		{
			get { return isShowWithResults; }
			set
			{
				isShowWithResults = value;
				NotifyPropertyChanged("IsShowWithResults");
			}
		}
	}
}
