/*
 * Holds one cell of a result interpretation matrix clause: a column reference and a value that is
 * either an enumerable value reference or free text. Each reference is kept as a nullable id plus
 * an XmlIgnore object. Assigning the object copies its Id into the id field, so XML stores only
 * ids and text.
 */
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
    public class ResultInterpretationMatrixClauseValueDescription : DescriptionBase
    {
        private long? idMatrixClauseColumn;
        private ResultInterpretationMatrixClauseColumnDescription matrixClauseColumn;

        private long? idAvailableValue;
        private EnumerableValueDescription availableValue;
        private string clauseValue;

        public long? IdMatrixClauseColumn
        {
            get { return idMatrixClauseColumn; }
            set { idMatrixClauseColumn = value; NotifyPropertyChanged("IdMatrixClauseColumn"); }
        }

        [XmlIgnore]
        public ResultInterpretationMatrixClauseColumnDescription MatrixClauseColumn
        {
            get { return matrixClauseColumn; }
            set 
            {
                // Assigning the same instance again does nothing and raises no notifications, and
                // null clears the id. The id is copied at assignment time, so a later change to
                // the column's Id is not reflected.
                if (!ReferenceEquals(matrixClauseColumn, value))
                {
                    matrixClauseColumn = value;
                    if (matrixClauseColumn != null)
                    {
                        idMatrixClauseColumn = matrixClauseColumn.Id;
                    }
                    else
                    {
                        idMatrixClauseColumn = null;
                    }
                    NotifyPropertyChanged("IdMatrixClauseColumn");
                    NotifyPropertyChanged("MatrixClauseColumn");
                }
            }
        }

        public long? IdAvailableValue
        {
            get { return idAvailableValue; }
            set { idAvailableValue = value; NotifyPropertyChanged("IdAvailableValue"); }
        }

        [XmlIgnore]
        public EnumerableValueDescription AvailableValue
        {
            get { return availableValue; }
            set
            {
                // Same rule as MatrixClauseColumn; ClauseValue is also notified because its getter
                // depends on this object.
                if (!ReferenceEquals(availableValue, value))
                {
                    availableValue = value;
                    if (availableValue != null)
                    {
                        idAvailableValue = availableValue.Id;
                    }
                    else
                    {
                        idAvailableValue = null;
                    }
                    NotifyPropertyChanged("IdAvailableValue");
                    NotifyPropertyChanged("AvailableValue");
                    NotifyPropertyChanged("ClauseValue");
                }
            }
        }

        public string ClauseValue
        {
            // With an AvailableValue whose Value1 is Positive, this reads Positive whatever text
            // was set, and serialization writes that. After loading, the object is null, so the
            // stored text is returned.
            get { return availableValue == null ? clauseValue : availableValue.Value1; }
            set { clauseValue = value; NotifyPropertyChanged("ClauseValue"); }
        }
    }
}
