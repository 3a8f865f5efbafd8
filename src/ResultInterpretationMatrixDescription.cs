/*
 * Describes a result interpretation matrix as a name, a reagent flag and five change-tracked
 * collections: records, clause columns, result columns, source data and biomaterial tests. Each
 * collection starts empty and can be replaced through its property, which raises a notification
 * under the property's name. ResetToNonChanged clears the change marks of all five collections and
 * then of the matrix itself, so a collection added here needs a matching line there to be covered
 * by the reset.
 */
using Utilities.SpecialCollections;

namespace MethodicDescriptionLib
{
    /// <summary>
    /// Описание матрицы для интерпретации результатов анализов
    /// </summary>
    public class ResultInterpretationMatrixDescription: DescriptionBase
    {
        /// <summary>
        /// Created empty at construction, so the properties return non-null collections until null
        /// is assigned.
        /// </summary>
        private ObservableChangesControlCollection<ResultInterpretationMatrixRecordDescription> records = new ObservableChangesControlCollection<ResultInterpretationMatrixRecordDescription>();
        private ObservableChangesControlCollection<ResultInterpretationMatrixClauseColumnDescription> clauseColumns = new ObservableChangesControlCollection<ResultInterpretationMatrixClauseColumnDescription>();
        private ObservableChangesControlCollection<ResultInterpretationMatrixResultColumnDescription> resultColumns = new ObservableChangesControlCollection<ResultInterpretationMatrixResultColumnDescription>();
        private ObservableChangesControlCollection<ResultIntepretationMatrixSourceDescription> sourceData = new ObservableChangesControlCollection<ResultIntepretationMatrixSourceDescription>();
        private ObservableChangesControlCollection<MatrixBiomaterialTestDescription> biomaterialTests = new ObservableChangesControlCollection<MatrixBiomaterialTestDescription>();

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

        public ObservableChangesControlCollection<ResultInterpretationMatrixRecordDescription> Records
        {
            get { return records; }
            // Assigning a new collection does not reset its change marks; they stay as they were
            // in the assigned object until ResetToNonChanged runs.
            set { records = value; NotifyPropertyChanged("Records"); }
        }

        public ObservableChangesControlCollection<ResultInterpretationMatrixClauseColumnDescription> ClauseColumns
        {
            get { return clauseColumns; }
            set { clauseColumns = value; NotifyPropertyChanged("ClauseColumns"); }
        }

        public ObservableChangesControlCollection<ResultInterpretationMatrixResultColumnDescription> ResultColumns
        {
            get { return resultColumns; }
            set { resultColumns = value; NotifyPropertyChanged("ResultColumns"); }
        }

        public ObservableChangesControlCollection<ResultIntepretationMatrixSourceDescription> SourceData
        {
            get { return sourceData; }
            set { sourceData = value; NotifyPropertyChanged("SourceData"); }
        }

        public ObservableChangesControlCollection<MatrixBiomaterialTestDescription> BiomaterialTests
        {
            get { return biomaterialTests; }
            set { biomaterialTests = value; NotifyPropertyChanged("BiomaterialTests"); }
        }

        private bool isForReagents;
        public bool IsForReagents
        {
            get { return isForReagents; }
            // Like the other setters here, it notifies on every write without comparing to the
            // current value.
            set { isForReagents = value; NotifyPropertyChanged("IsForReagents"); }
        }

        public override void ResetToNonChanged()
        {
            // The collections are reset before the base call, so every child collection is already
            // clean by the time the base clears this object's own mark.
            records.ResetToNonChanges();
            sourceData.ResetToNonChanges();
            resultColumns.ResetToNonChanges();
            clauseColumns.ResetToNonChanges();
            biomaterialTests.ResetToNonChanges();
            base.ResetToNonChanged();
        }
    }
}
