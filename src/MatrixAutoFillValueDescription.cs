/*
 * Links an auto-fill value code to an enumerable value, which is kept either as a loaded
 * EnumerableValueDescription or as just its id.
 */
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
    public class MatrixAutoFillValueDescription : DescriptionBase, IGuidDescription
    {
        public System.Guid Guid { get; set; }
        private string valueCode;
        private long idEnumerableValue;
        private EnumerableValueDescription enumerableValue;

        public string ValueCode
        {
            get { return valueCode; }
            set { valueCode = value; NotifyPropertyChanged("ValueCode"); }
        }

        public long IdEnumerableValue
        {
            // The object wins: with EnumerableValue Id 12 and stored id 5, this reads 12. Setting
            // an id clears the object so the id then reads back, and XML, which skips
            // EnumerableValue, stores this number.
            get { return enumerableValue == null ? idEnumerableValue : enumerableValue.Id; }
            set { idEnumerableValue = value; enumerableValue = null; NotifyPropertyChanged("IdEnumerableValue"); }
        }

        [XmlIgnore]
        public EnumerableValueDescription EnumerableValue
        {
            get { return enumerableValue; }
            set { enumerableValue = value; NotifyPropertyChanged("EnumerableValue"); NotifyPropertyChanged("IdEnumerableValue"); }
        }
    }
}
