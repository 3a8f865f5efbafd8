/*
 * Represents one matrix row as change-tracked collections of clause values and result values;
 * ResetToNonChanged clears both collections and then the record's own flag.
 */
using Utilities.SpecialCollections;
using CalculationLib.MatrixAutoFill;

namespace MethodicDescriptionLib
{
	public class ResultInterpretationMatrixRecordDescription : DescriptionBase
	{
		/// <summary>
		/// Both collections start empty rather than null.
		/// </summary>
		ObservableChangesControlCollection<ResultInterpretationMatrixClauseValueDescription> recordClauseValues = new ObservableChangesControlCollection<ResultInterpretationMatrixClauseValueDescription>();
		public ObservableChangesControlCollection<ResultInterpretationMatrixClauseValueDescription> RecordClauseValues
		{
			get { return recordClauseValues; }
			// A replaced collection is the one ResetToNonChanged later clears, so neither
			// collection may be set to null.
			set
			{
				recordClauseValues = value;
				NotifyPropertyChanged("RecordClauseValues");
			}
		}

		ObservableChangesControlCollection<ResultInterpretationMatrixResultValueDescription> recordResultValues = new ObservableChangesControlCollection<ResultInterpretationMatrixResultValueDescription>();
		public ObservableChangesControlCollection<ResultInterpretationMatrixResultValueDescription> RecordResultValues
		{
			get { return recordResultValues; }
			set
			{
				recordResultValues = value;
				NotifyPropertyChanged("RecordResultValues");
			}
		}

		public override void ResetToNonChanged()
		{
			recordResultValues.ResetToNonChanges();
			recordClauseValues.ResetToNonChanges();
			base.ResetToNonChanged();
		}
	}
}
