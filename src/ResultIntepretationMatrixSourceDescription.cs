/*
 * Describes where a matrix column takes its value: a device measured value, a test or a
 * calculation-function result parameter. XmlSerializer skips the object references, so only the
 * device result name and the two ids persist. The object setters keep those values in step and
 * notify both properties. Setting an id or the name directly does not resolve or clear the
 * matching object.
 */
using System.Xml.Serialization;
using DeviceDriverLib;

namespace MethodicDescriptionLib
{
	public class ResultIntepretationMatrixSourceDescription : DescriptionBase
	{
		string deviceResultName;
		DeviceMeasuredValueDescription deviceValue;

		long? idTest;
		TestDescription test;

		long? idResultFunctionParameter;
		ResultCalculationFunctionResultDescription resultFunctionParameter;

		public string DeviceResultName
		{
			get { return deviceResultName; }
			set
			{
				deviceResultName = value;
				NotifyPropertyChanged("DeviceResultName");
			}
		}

		[XmlIgnore]
		public DeviceMeasuredValueDescription DeviceValue
		{
			get { return deviceValue; }
			set
			{
				// Assigning the same reference does nothing; a new device value copies its Name,
				// and null clears the name.
				if (deviceValue != value)
				{
					deviceValue = value;
					if (deviceValue != null)
						deviceResultName = deviceValue.Name;
					else
						deviceResultName = null;
					NotifyPropertyChanged("DeviceResultName");
					NotifyPropertyChanged("DeviceValue");
				}
			}
		}

		public long? IdTest
		{
			get { return idTest; }
			set
			{
				idTest = value;
				NotifyPropertyChanged("IdTest");
			}
		}

		[XmlIgnore]
		public TestDescription Test
		{
			get { return test; }
			set
			{
				// Setting a test does not clear a device value, so the read-only properties below
				// still prefer the device.
				if (test != value)
				{
					test = value;
					if (test != null)
						idTest = test.Id;
					else
						idTest = null;
					NotifyPropertyChanged("IdTest");
					NotifyPropertyChanged("Test");
				}
			}
		}

		public long? IdResultFunctionParameter
		{
			get { return idResultFunctionParameter; }
			set
			{
				idResultFunctionParameter = value;
				NotifyPropertyChanged("IdResultFunctionParameter");
			}
		}

		[XmlIgnore]
		public ResultCalculationFunctionResultDescription ResultFunctionParameter
		{
			get { return resultFunctionParameter; }
			set
			{
				if (resultFunctionParameter != value)
				{
					resultFunctionParameter = value;
					// The id follows the parameter's Id, or becomes null when the parameter is
					// cleared.
					if (resultFunctionParameter != null)
						idResultFunctionParameter = resultFunctionParameter.Id;
					else
						idResultFunctionParameter = null;
					NotifyPropertyChanged("IdResultFunctionParameter");
					NotifyPropertyChanged("ResultFunctionParameter");
				}
			}
		}

		[XmlIgnore]
		public bool IsForEachPoint
		{
			get
			{
				// The device value wins, then the function parameter; a test alone, or no source
				// at all, gives false.
				if (deviceValue != null)
					return deviceValue.IsForEachPoint;
				else
					if (resultFunctionParameter != null)
						return resultFunctionParameter.IsForEachPoint;
					else
						if (test != null)
							return false;
						else
							return false;
			}
		}

		[XmlIgnore]
		public bool IsForEachChannel
		{
			get
			{
				if (deviceValue != null)
					return deviceValue.IsForEachChannel;
				else
					if (resultFunctionParameter != null)
						return resultFunctionParameter.IsForEachChannel;
					else
						if (test != null)
							return false;
						else
							return false;
			}
		}

		[XmlIgnore]
		public string Name
		{
			get
			{
				// A device value or parameter gives its Designation, a test gives its Name1, and
				// no source gives an empty string.
				if (deviceValue != null)
					return deviceValue.Designation;
				else
				if (resultFunctionParameter != null)
					return resultFunctionParameter.Designation;
				else
				if (test != null)
					return test.Name1;
				else
					return "";
			}
		}
	}
}
