/*
 * Represents one result cell of a matrix row: a link to a result column and, optionally, an
 * allowed enumerable value, plus free test texts, error comments and an error flag. The object
 * setters keep the matching id in step. XmlSerializer skips the objects, so only the ids persist.
 */
using System.Xml.Serialization;
using DeviceDriverLib;

namespace MethodicDescriptionLib
{
	public class ResultInterpretationMatrixResultValueDescription : DescriptionBase
	{
		long? idMatrixResultColumn;
		ResultInterpretationMatrixResultColumnDescription matrixResultColumn;

		long? idAvailableValue;
		EnumerableValueDescription availableValue;
		string testValue1;
		string testValue2;
		string errorComment1;
		string errorComment2;
		bool isError;

		public long? IdMatrixResultColumn
		{
			get { return idMatrixResultColumn; }
			set
			{
				idMatrixResultColumn = value;
				NotifyPropertyChanged("IdMatrixResultColumn");
			}
		}

		[XmlIgnore]
		public ResultInterpretationMatrixResultColumnDescription MatrixResultColumn
		{
			get { return matrixResultColumn; }
			set
			{
				// The id follows the column's Id, or becomes null when the column is cleared.
				if (matrixResultColumn != value)
				{
					matrixResultColumn = value;
					if (matrixResultColumn != null)
						idMatrixResultColumn = matrixResultColumn.Id;
					else
						idMatrixResultColumn = null;
					NotifyPropertyChanged("IdMatrixResultColumn");
					NotifyPropertyChanged("MatrixResultColumn");
				}
			}
		}

		public long? IdAvailableValue
		{
			get { return idAvailableValue; }
			// Also notifies AvailableValue, though the object field is left as it was.
			set
			{
				idAvailableValue = value;
				NotifyPropertyChanged("IdAvailableValue");
				NotifyPropertyChanged("AvailableValue");
			}
		}

		[XmlIgnore]
		public EnumerableValueDescription AvailableValue
		{
			get { return availableValue; }
			set
			{
				// Assigning the same reference does nothing; otherwise the id follows the object's
				// Id or becomes null.
				if (availableValue != value)
				{
					availableValue = value;
					if (availableValue != null)
						idAvailableValue = availableValue.Id;
					else
						idAvailableValue = null;
					NotifyPropertyChanged("IdAvailableValue");
					NotifyPropertyChanged("AvailableValue");
				}
			}
		}

		public string TestValue1
		{
			// An assigned AvailableValue overrides the stored text: the getters return its Value1
			// or Value2, while the setters still write only the local field, which shows again
			// once AvailableValue is null.
			get { if (availableValue != null) return availableValue.Value1; else return testValue1; }
			set
			{
				testValue1 = value;
				NotifyPropertyChanged("TestValue1");
			}
		}

		public string TestValue2
		{
			get { if (availableValue != null) return availableValue.Value2; else return testValue2; }
			set
			{
				testValue2 = value;
				NotifyPropertyChanged("TestValue2");
			}
		}

		public string ErrorComment1
		{
			get { return errorComment1; }
			set
			{
				errorComment1 = value;
				NotifyPropertyChanged("ErrorComment1");
			}
		}

		public string ErrorComment2
		{
			get { return errorComment2; }
			set
			{
				errorComment2 = value;
				NotifyPropertyChanged("ErrorComment2");
			}
		}

		public bool IsError
		{
			get { return isError; }
			set
			{
				isError = value;
				NotifyPropertyChanged("IsError");
			}
		}
	}
}
