using System;
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Описание реагента теста мультипараметрического теста
	/// </summary>
	public class ReagentDescription:DescriptionBase,ILocNamedDescription,IGuidDescription
	{
		private string name1;
		/// <summary>
		/// Наименование реагента на первом языке
		 /// </summary>
		public string Name1
		{
			get { return name1; }
			set
			{
				name1 = value;
				NotifyPropertyChanged("Name1");
			}
		}

		private string name2;
		/// <summary>
		/// Наименование реагента на втором языке
		/// </summary>
		public string Name2
		{
			get { return name2; }
			set
			{
				name2 = value;
				NotifyPropertyChanged("Name2");
			}
		}

		private string designation;
		/// <summary>
		/// Сокращенное наименование реагента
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

		private int order;
		/// <summary>
		/// Порядковый номер
		 /// </summary>
		public int Order
		{
			get { return order; }
			set
			{
				order = value;
				NotifyPropertyChanged("Order");
			}
		}

		private E_ReagentType type;
		/// <summary>
		/// Тип реагента
		 /// </summary>
		public E_ReagentType Type
		{
			get { return type; }
			set
			{
				type = value;
				NotifyPropertyChanged("Type");
			}
		}

		/// <summary>
		/// The default is Required, because it is the first member of the enum.
		/// </summary>
		private E_ReagentConstraint constraint;
		/// <summary>
		/// Тип обязательности заполнения реагента
		 /// </summary>
		public E_ReagentConstraint Constraint
		{
			get { return constraint; }
			set
			{
				constraint = value;
				NotifyPropertyChanged("Constraint");
			}
		}

		/// <summary>
		/// Unlike the other properties, changing Guid raises no property-change notification.
		/// </summary>
		private Guid guid;
		public Guid Guid
		{
			get { return guid; }
			set
			{
				guid = value;
			}
		}

	}
}
