/*
 * Describes a test with a value type, two names, a designation, two units, a code and a collection
 * of allowed enumerable values. The allowed values can also be carried as a list of ids, which is
 * read from the collection until ids are assigned. Equality uses Name1, TestType and Unit1 only,
 * and ResetToNonChanged cascades to the values collection.
 */
using DeviceDriverLib;
using System.Collections.Generic;
using System.Linq;
using Utilities.SpecialCollections;

namespace MethodicDescriptionLib
{
    public class TestDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
    {
        public const string EncriptionSign = "=v1=";
        public System.Guid Guid { get; set; }
        private E_ValueType testType;
        private string name1;
        private string name2;
        private string designation;
        private string unit1;
        private string unit2;
        private string code;
        private ObservableChangesControlCollection<EnumerableValueDescription> availableValues = new ObservableChangesControlCollection<EnumerableValueDescription>();
        private List<long> availableValuesIds;
        /// <summary>
        /// Becomes true on the first AvailableValuesIds assignment, even an assignment of null, and
        /// is never cleared.
        /// </summary>
        private bool availableValuesIdsSet;

        public E_ValueType TestType
        {
            get { return testType; }
            set { testType = value; NotifyPropertyChanged("TestType"); }
        }

        public string Name1
        {
            get { return name1; }
            set { name1 = value; NotifyPropertyChanged("Name1"); }
        }

        public string Name2
        {
            get { return name2; }
            set { name2 = value; NotifyPropertyChanged("Name2"); }
        }

        public string Designation
        {
            get { return designation; }
            set { designation = value; NotifyPropertyChanged("Designation"); }
        }

        public string Unit1
        {
            get { return unit1; }
            set { unit1 = value; NotifyPropertyChanged("Unit1"); }
        }

        public string Unit2
        {
            get { return unit2; }
            set { unit2 = value; NotifyPropertyChanged("Unit2"); }
        }

        public string Code
        {
            get { return code; }
            set { code = value; NotifyPropertyChanged("Code"); }
        }

        public List<long> AvailableValuesIds
        {
            // Before any assignment, each read builds a new list: values with Ids 3 and 7 give a
            // fresh [3, 7], so edits to it are lost. After assignment the stored list is returned,
            // and later AvailableValues changes no longer show here.
            get { return availableValuesIdsSet ? availableValuesIds : availableValues.Select(o => o.Id).ToList(); }
            set { availableValuesIds = value; availableValuesIdsSet = true; NotifyPropertyChanged("AvailableValuesIds"); }
        }

        public ObservableChangesControlCollection<EnumerableValueDescription> AvailableValues
        {
            get { return availableValues; }
            set { availableValues = value; NotifyPropertyChanged("AvailableValues"); }
        }

        /// <summary>
        /// Two tests that differ in Guid, Name2 or Code still compare equal when Name1, TestType
        /// and Unit1 match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var o = obj as TestDescription;
            if (o == null) return false;
            return Name1 == o.Name1 && TestType == o.TestType && Unit1 == o.Unit1;
        }

        public override int GetHashCode()
        {
            // Hashes Name1 only, which keeps equal tests in the same bucket; a null Name1 gives 0.
            return name1 == null ? 0 : Name1.GetHashCode();
        }

        public override void ResetToNonChanged()
        {
            availableValues.ResetToNonChanges();
            base.ResetToNonChanged();
        }
    }
}
