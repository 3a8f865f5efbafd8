using System;
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Столбец матрицы интерпретации результатов
	/// </summary>
	public class ResultInterpretationMatrixResultColumnDescription:DescriptionBase
	{
		private long? idReagent;
		/// <summary>
		/// Id реагента
		 /// </summary>
		public long? IdReagent
		{
			get { return idReagent; }
			set
			{
				idReagent = value;
				NotifyPropertyChanged("IdReagent");
			}
		}

		/// <summary>
		/// Only IdReagent is serialized. Setting IdReagent directly leaves Reagent unchanged, so
		/// the two can differ.
		/// </summary>
		private ReagentDescription reagent;
		/// <summary>
		/// Реагент
		/// </summary>
		[XmlIgnore]
		public ReagentDescription Reagent
		{
			get { return reagent; }
			set
			{
				// On any change, the Id is copied from the new reagent or cleared for null, and
				// then both notifications fire.
				if (reagent != value)
				{
					reagent = value;
					if (reagent != null)
					{
						idReagent = reagent.Id;
					}
					else
					{
						idReagent = null;
					}
					NotifyPropertyChanged("IdReagent");
					NotifyPropertyChanged("Reagent");
				}
			}
		}

		private long? idTest;
		/// <summary>
		/// Id теста
		 /// </summary>
		public long? IdTest
		{
			get { return idTest; }
			set
			{
				idTest = value;
				NotifyPropertyChanged("IdTest");
			}
		}

		/// <summary>
		/// Only IdTest is serialized. Setting IdTest directly leaves Test unchanged, so the two can
		/// differ.
		/// </summary>
		private TestDescription test;
		/// <summary>
		/// Тест
		/// </summary>
		[XmlIgnore]
		public TestDescription Test
		{
			get { return test; }
			set
			{
				// On any change, the Id is copied from the new test or cleared for null, and then
				// both notifications fire.
				if (test != value)
				{
					test = value;
					if (test != null)
					{
						idTest = test.Id;
					}
					else
					{
						idTest = null;
					}
					NotifyPropertyChanged("IdTest");
					NotifyPropertyChanged("Test");
				}
			}
		}
				
		private long? idMatrixAutoFill;
		/// <summary>
		/// Id вкладки таблицы интерпретации результатов, откуда данный столбец
		/// был автоматически заполнен (для случая, когда результаты были порождены тестом из вкладки методики измерений)
		 /// </summary>
		public long? IdMatrixAutoFill
		{
			get { return idMatrixAutoFill; }
			set
			{
				idMatrixAutoFill = value;
				NotifyPropertyChanged("IdMatrixAutoFill");
			}
		}

		private int index;
		/// <summary>
		/// Индекс
		/// </summary>
		public int Index
		{
			get { return index; }
			set
			{
				index = value;
				NotifyPropertyChanged("Index");
			}
		}
	}
}
