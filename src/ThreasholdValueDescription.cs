using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Описание значения, для которого пороговым является результат интерпретации
	 /// </summary>
	public class ThreasholdValueDescription:DescriptionBase
	{
		/// <summary>
		/// Null means no threshold is set. When it is set, this value and every value above it
		/// count as the threshold.
		/// </summary>
		private double? threasholdValue;
		/// <summary>
		/// Значение измерения, начиная с которого и все выше оно является пороговым
		 /// </summary>
		public double? ThreasholdValue
		{
			get { return threasholdValue; }
			set
			{
				threasholdValue = value;
				NotifyPropertyChanged("ThreasholdValue");
			}
		}

		private long? idResultFunctionParameter;
		/// <summary>
		/// id параметра функции интерпретации для падающего значения (в тестах с функциями интерпретации в качестве результата теста)
		 /// </summary>
		public long? IdResultFunctionParameter
		{
			get { return idResultFunctionParameter; }
			set
			{
				idResultFunctionParameter = value;
				NotifyPropertyChanged("IdResultFunctionParameter");
			}
		}

		/// <summary>
		/// Only IdResultFunctionParameter is serialized. This object is not written to XML.
		/// </summary>
		private ResultCalculationFunctionResultDescription resultFunctionParameter;
		/// <summary>
		/// Параметр функции интерпретации для падающего значения
		 /// </summary>
		[XmlIgnore]
		public ResultCalculationFunctionResultDescription ResultFunctionParameter
		{
			get { return resultFunctionParameter; }
			set
			{
				// Assigning the same instance again does nothing. A non-null value copies its Id,
				// null clears the id, and both notifications fire.
				if (resultFunctionParameter!= value)
				{
					resultFunctionParameter = value;
					if (resultFunctionParameter != null)
					{
						idResultFunctionParameter = resultFunctionParameter.Id;
					}
					else
					{
						idResultFunctionParameter = null;
					}
					NotifyPropertyChanged("IdResultFunctionParameter");
					NotifyPropertyChanged("ResultFunctionParameter");
				}
			}
		}

		private long? idConfigurableParameter;
		/// <summary>
		/// Id параметра прибора для падающего значения
		 /// </summary>
		public long? IdConfigurableParameter
		{
			get { return idConfigurableParameter; }
			set
			{
				idConfigurableParameter = value;
				NotifyPropertyChanged("IdConfigurableParameter");
			}
		}

		/// <summary>
		/// Only IdConfigurableParameter is serialized. This object is not written to XML.
		/// </summary>
		private ConfigurableParameterDescription configurableParameter;
		/// <summary>
		/// Параметр прибора для падающего значения
		 /// </summary>
		[XmlIgnore]
		public ConfigurableParameterDescription ConfigurableParameter
		{
			get { return configurableParameter; }
			set
			{
				// Follows the same rule as ResultFunctionParameter: a non-null value copies its Id,
				// null clears the id, and both notify.
				if (configurableParameter != value)
				{
					configurableParameter = value;
					if (configurableParameter != null)
					{
						idConfigurableParameter = configurableParameter.Id;
					}
					else
					{
						idConfigurableParameter = null;
					}
					NotifyPropertyChanged("IdConfigurableParameter");
					NotifyPropertyChanged("ConfigurableParameter");
				}
			}
		}
	}
}
