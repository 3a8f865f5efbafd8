/*
 * Holds one filter function parameter as a Guid, a name and a designation; the name and
 * designation setters raise change notifications through DescriptionBase.
 */
namespace MethodicDescriptionLib
{
    /// <summary>
    /// Описание параметра функции фильтра
    /// </summary>
    public class FilterFunctionParameterDescription : DescriptionBase, INamedDescription, IGuidDescription
    {
        /// <summary>
        /// Глобальный идентификатор
        /// </summary>
        public System.Guid Guid { get; set; }

        /// <summary>
        /// Name and Designation notify on every write, even an unchanged one, while Guid raises no
        /// notification.
        /// </summary>
        string name;
        /// <summary>
        /// Наименование
        /// </summary>
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                NotifyPropertyChanged("Name");
            }
        }

        string designation;
        /// <summary>
        /// Обозначение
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
    }
}
