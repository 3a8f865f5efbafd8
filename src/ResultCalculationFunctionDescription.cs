/*
 * Describes a result calculation function: the tests it computes, the results it produces and a
 * file name, with change notification on each property.
 */
using CalculationLib.FilterFunctions;
using Utilities.SpecialCollections;

namespace MethodicDescriptionLib
{
	public class ResultCalculationFunctionDescription : DescriptionBase
	{
		/// <summary>
		/// Both collections start empty rather than null, so ResetToNonChanged can run before
		/// either setter is used.
		/// </summary>
		ObservableChangesControlCollection<TestDescription> calculatedTests =new ObservableChangesControlCollection<TestDescription>(); 
		public ObservableChangesControlCollection<TestDescription> CalculatedTests 
		{
			get { return calculatedTests; } 
			set
			{
				// A replaced collection becomes the one that ResetToNonChanged resets; assigning
				// null would make that call throw.
				calculatedTests=value;
				NotifyPropertyChanged("CalculatedTests");
			}
		}
		
		ObservableChangesControlCollection<ResultCalculationFunctionResultDescription> calculatedResults = new ObservableChangesControlCollection<ResultCalculationFunctionResultDescription>();
		public ObservableChangesControlCollection<ResultCalculationFunctionResultDescription> CalculatedResults
		{
			get { return calculatedResults; }
			set
			{
				calculatedResults = value;
				NotifyPropertyChanged("CalculatedResults");
			}
		}

		private string fileName;
		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
				NotifyPropertyChanged("FileName");
			}
		}

		public override void ResetToNonChanged()
		{
			// Clears the change tracking of both collections before the base class resets its own
			// state.
			calculatedTests.ResetToNonChanges();
			calculatedResults.ResetToNonChanges();
			base.ResetToNonChanged();
		}
	}
}
