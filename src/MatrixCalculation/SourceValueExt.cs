/*
 * Extends SourceValue with an enumerable value and a key string used to match matrix cells.
 */
using System;
using CalculationLib.MatrixAutoFill;
using System.Xml.Serialization;
using DeviceDriverLib;

namespace MethodicDescriptionLib.MatrixCalculation
{
	[Serializable]
	public class SourceValueExt : SourceValue
	{
		EnumerableValueDescription enumerableValue;

		[XmlIgnore]
		public EnumerableValueDescription EnumerableValue
		{
			get { return enumerableValue; }
			set { enumerableValue = value; }
		}

		[XmlIgnore]
		public string KeyValue
		{
			// Reverses the mapping in MakeSourceValue: a threshold Value gives '+', '-' or '?' and
			// takes precedence; otherwise the result is the enumerable value's Designation; with
			// neither, ArgumentOutOfRangeException is thrown.
			get
			{
				if (Value.HasValue)
				{
					switch (Value.Value)
					{
						case ThreasholdResultValue.Activated:
							return "+";
						case ThreasholdResultValue.Deactivated:
							return "-";
						case ThreasholdResultValue.NotClassified:
							return "?";
					}
				}
				if (enumerableValue != null)
					return enumerableValue.Designation;
				else
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
