/*
 * Links a test to a biomaterial by keeping both the object references, which XML serialization
 * skips, and their ids, which it writes. Each id getter prefers the Id of the attached object and
 * falls back to the stored field only when no object is set.
 */
using System.Xml.Serialization;

namespace MethodicDescriptionLib
{
	/// <summary>
	/// Связка тест - биоматериал
	/// </summary>
	public class MatrixBiomaterialTestDescription:DescriptionBase
	{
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
				test = value;
				// IdTest is raised too, because its getter reads test.Id whenever a test is
				// attached.
				NotifyPropertyChanged("Test");
				NotifyPropertyChanged("IdTest");
			}
		}

		private long idTest;
		/// <summary>
		/// Id теста
		 /// </summary>
		public long IdTest
		{
			get
			{
				// While a test is attached, assigning IdTest only changes the fallback field and
				// the getter keeps returning test.Id.
				if(test!=null)
					return test.Id;
				return idTest;
			}
			set
			{
				idTest = value;
				NotifyPropertyChanged("IdTest");
			}
		}

		private BiomaterialDescription biomaterial;
		/// <summary>
		/// Биоматериал
		 /// </summary>
		[XmlIgnore]
		public BiomaterialDescription Biomaterial
		{
			get { return biomaterial; }
			set
			{
				biomaterial = value;
				NotifyPropertyChanged("Biomaterial");
				NotifyPropertyChanged("IdBiomaterial");
			}
		}

		private long? idBiomaterial;
		/// <summary>
		/// Id биоматериала
		 /// </summary>
		public long? IdBiomaterial
		{
			get
			{
				if(biomaterial!=null)
					return biomaterial.Id;
				return idBiomaterial;
			}
			set
			{
				idBiomaterial = value;
				NotifyPropertyChanged("IdBiomaterial");
			}
		}



	}
}
