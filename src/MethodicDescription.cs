/*
 * Describes a complete analysis methodic: localized names and short names, code, flags, status,
 * version and key, references to a compatibility group, a methodic group and a filter function,
 * and collections of biomaterials, reaction mixes, configurable parameters, reagents, tests,
 * interpretation matrixes, graphs, channel settings and filter parameter values. ExportTo and
 * LoadFrom write and read the whole object graph as XML through XmlSerializer. Members marked
 * XmlIgnore are left out, so after loading the group references are null and the Id properties
 * fall back to their stored ids. ResetToNonChanged cascades to the owned collections before the
 * DescriptionBase reset.
 */
using DeviceDriverLib;
using MethodicDescriptionLib.Enums;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Utilities.SpecialCollections;

namespace MethodicDescriptionLib
{
    public class MethodicDescription : DescriptionBase, ILocNamedDescription, IGuidDescription
    {
        /// <summary>
        /// Guid and PublicationDate are auto-properties and raise no change notification.
        /// </summary>
        public System.Guid Guid { get; set; }
        public DateTime PublicationDate { get; set; }
        private string name1;
        private string name2;
        private string shortName1;
        private string shortName2;
        private string code;
        private bool isAllowReuseCalibration;
        private bool isUseIntermideateProcessing;
        /// <summary>
        /// A new methodic starts as Draft until Status is assigned.
        /// </summary>
        private E_MethodicStatus status = E_MethodicStatus.Draft;

        /// <summary>
        /// Each group is kept as an id plus an optional loaded object, and only the ids are written
        /// to XML.
        /// </summary>
        private long idMethodicCmptGroup;
        private MethodicCompatibilityDescription methodicCmptGroup;
        private long idMethodicGroup;
        private MethodicGroupDescription methodicGroup;

        /// <summary>
        /// A nullable id with no paired object, so its getter returns exactly what was assigned.
        /// </summary>
        private long? idFilterFunction;

        /// <summary>
        /// Biomaterials is skipped by XML and only biomaterialIds is written; nothing in this class
        /// copies ids between the two collections.
        /// </summary>
        private ObservableChangesControlCollection<BiomaterialDescription> biomaterials = new ObservableChangesControlCollection<BiomaterialDescription>();
        private ObservableChangesControlCollection<long> biomaterialIds = new ObservableChangesControlCollection<long>();
        private ObservableChangesControlCollection<ReactionMixDescription> reactionMixes = new ObservableChangesControlCollection<ReactionMixDescription>();
        private ObservableChangesControlCollection<ConfigurableParameterDescription> configurableParameters = new ObservableChangesControlCollection<ConfigurableParameterDescription>();
        private ObservableChangesControlCollection<ReagentDescription> reagents = new ObservableChangesControlCollection<ReagentDescription>();
        private ObservableChangesControlCollection<TestDescription> tests = new ObservableChangesControlCollection<TestDescription>();
        private ObservableChangesControlCollection<ResultInterpretationMatrixDescription> matrixes = new ObservableChangesControlCollection<ResultInterpretationMatrixDescription>();
        /// <summary>
        /// A single optional object rather than a collection, so it is null until assigned and is
        /// not touched by ResetToNonChanged.
        /// </summary>
        private ResultCalculationFunctionDescription resultCalculationFunction;
        private ObservableChangesControlCollection<GraphDescription> graphs = new ObservableChangesControlCollection<GraphDescription>();
        private ObservableChangesControlCollection<ChannelSettingsDescription> channelsSettings = new ObservableChangesControlCollection<ChannelSettingsDescription>();
        private ObservableChangesControlCollection<FilterFunctionParameterValueDescription> filterFunctionParameterValues = new ObservableChangesControlCollection<FilterFunctionParameterValueDescription>();

        private string printTemplateFileName1;
        private string printTemplateFileName2;

        private long version;
        private string key;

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

        public string ShortName1
        {
            get { return shortName1; }
            set { shortName1 = value; NotifyPropertyChanged("ShortName1"); }
        }

        public string ShortName2
        {
            get { return shortName2; }
            set { shortName2 = value; NotifyPropertyChanged("ShortName2"); }
        }

        /// <summary>
        /// PrintTemplateFileName1 and 2, Version and Key store their values without calling
        /// NotifyPropertyChanged, so bindings are not told when they change.
        /// </summary>
        public string PrintTemplateFileName1
        {
            get { return printTemplateFileName1; }
            set { printTemplateFileName1 = value; }
        }

        public string PrintTemplateFileName2
        {
            get { return printTemplateFileName2; }
            set { printTemplateFileName2 = value; }
        }

        public string Code
        {
            get { return code; }
            set { code = value; NotifyPropertyChanged("Code"); }
        }

        public bool IsAllowReuseCalibration
        {
            get { return isAllowReuseCalibration; }
            set { isAllowReuseCalibration = value; NotifyPropertyChanged("IsAllowReuseCalibration"); }
        }

        public bool IsUseIntermideateProcessing
        {
            get { return isUseIntermideateProcessing; }
            set { isUseIntermideateProcessing = value; NotifyPropertyChanged("IsUseIntermideateProcessing"); }
        }

        public E_MethodicStatus Status
        {
            get { return status; }
            set { status = value; NotifyPropertyChanged("Status"); }
        }

        public long Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Prefers the loaded group's Id: with MethodicCmptGroup Id 4 and stored id 9, this reads
        /// 4. The setter does not clear the object, so an assigned id only shows once
        /// MethodicCmptGroup is null, as it is after LoadFrom.
        /// </summary>
        public long IdMethodicCmptGroup
        {
            get { return methodicCmptGroup != null ? methodicCmptGroup.Id : idMethodicCmptGroup; }
            set { idMethodicCmptGroup = value; NotifyPropertyChanged("IdMethodicCmptGroup"); }
        }

        /// <summary>
        /// Not serialized. Setting it also raises the IdMethodicCmptGroup notification, because
        /// that getter now returns this object's Id.
        /// </summary>
        [XmlIgnore]
        public MethodicCompatibilityDescription MethodicCmptGroup
        {
            get { return methodicCmptGroup; }
            set
            {
                methodicCmptGroup = value;
                NotifyPropertyChanged("MethodicCmptGroup");
                NotifyPropertyChanged("IdMethodicCmptGroup");
            }
        }

        /// <summary>
        /// Same rule as IdMethodicCmptGroup: a non-null MethodicGroup's Id hides the stored
        /// idMethodicGroup, and assigning here does not clear the object.
        /// </summary>
        public long IdMethodicGroup
        {
            get { return methodicGroup != null ? methodicGroup.Id : idMethodicGroup; }
            set { idMethodicGroup = value; NotifyPropertyChanged("IdMethodicGroup"); }
        }

        [XmlIgnore]
        public MethodicGroupDescription MethodicGroup
        {
            get { return methodicGroup; }
            set
            {
                methodicGroup = value;
                NotifyPropertyChanged("MethodicGroup");
                NotifyPropertyChanged("IdMethodicGroup");
            }
        }

        public long? IdFilterFunction
        {
            get { return idFilterFunction; }
            set { idFilterFunction = value; NotifyPropertyChanged("IdFilterFunction"); }
        }

        [XmlIgnore]
        public ObservableChangesControlCollection<BiomaterialDescription> Biomaterials
        {
            get { return biomaterials; }
            set { biomaterials = value; NotifyPropertyChanged("Biomaterials"); }
        }

        /// <summary>
        /// The serialized form of the biomaterial list; it is among the collections reset in
        /// ResetToNonChanged.
        /// </summary>
        public ObservableChangesControlCollection<long> BiomaterialIds
        {
            get { return biomaterialIds; }
            set { biomaterialIds = value; NotifyPropertyChanged("BiomaterialIds"); }
        }

        /// <summary>
        /// Collection setters replace the whole collection and notify under the property name.
        /// ResetToNonChanged reads the fields, so it acts on whichever collections are current.
        /// </summary>
        public ObservableChangesControlCollection<ReactionMixDescription> ReactionMixes
        {
            get { return reactionMixes; }
            set { reactionMixes = value; NotifyPropertyChanged("ReactionMixes"); }
        }

        public ObservableChangesControlCollection<ConfigurableParameterDescription> ConfigurableParameters
        {
            get { return configurableParameters; }
            set { configurableParameters = value; NotifyPropertyChanged("ConfigurableParameters"); }
        }

        public ObservableChangesControlCollection<ReagentDescription> Reagents
        {
            get { return reagents; }
            set { reagents = value; NotifyPropertyChanged("Reagents"); }
        }

        public ObservableChangesControlCollection<TestDescription> Tests
        {
            get { return tests; }
            set { tests = value; NotifyPropertyChanged("Tests"); }
        }

        public ObservableChangesControlCollection<ResultInterpretationMatrixDescription> Matrixes
        {
            get { return matrixes; }
            set { matrixes = value; NotifyPropertyChanged("Matrixes"); }
        }

        public ResultCalculationFunctionDescription ResultCalculationFunction
        {
            get { return resultCalculationFunction; }
            set { resultCalculationFunction = value; NotifyPropertyChanged("ResultCalculationFunction"); }
        }

        public ObservableChangesControlCollection<GraphDescription> Graphs
        {
            get { return graphs; }
            set { graphs = value; NotifyPropertyChanged("Graphs"); }
        }

        public ObservableChangesControlCollection<ChannelSettingsDescription> ChannelsSettings
        {
            get { return channelsSettings; }
            set { channelsSettings = value; NotifyPropertyChanged("ChannelsSettings"); }
        }

        public ObservableChangesControlCollection<FilterFunctionParameterValueDescription> FilterFunctionParameterValues
        {
            get { return filterFunctionParameterValues; }
            set { filterFunctionParameterValues = value; NotifyPropertyChanged("FilterFunctionParameterValues"); }
        }

        /// <summary>
        /// Serializes this whole object with XmlSerializer. FileMode.Create makes a new file or
        /// truncates an existing one, and file or serialization errors propagate to the caller.
        /// </summary>
        public void ExportTo(string filePath)
        {
            var ser = new XmlSerializer(typeof(MethodicDescription));
            using (var fileStream = new FileStream(filePath, FileMode.Create))
            {
                ser.Serialize(fileStream, this);
            }
        }

        /// <summary>
        /// Builds a new instance from XML. FileMode.Open throws FileNotFoundException if the path
        /// does not exist. The result has null MethodicCmptGroup and MethodicGroup and an empty
        /// Biomaterials collection, since those are not serialized.
        /// </summary>
        public static MethodicDescription LoadFrom(string filePath)
        {
            var ser = new XmlSerializer(typeof(MethodicDescription));
            using (var fileStream = new FileStream(filePath, FileMode.Open))
            using (var reader = XmlReader.Create(fileStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (MethodicDescription)ser.Deserialize(reader);
            }
        }

        /// <summary>
        /// Resets each serialized collection, biomaterialIds included, then the base state.
        /// Biomaterials and resultCalculationFunction are not reset here, and a collection set to
        /// null through its property would make this throw NullReferenceException.
        /// </summary>
        public override void ResetToNonChanged()
        {
            tests.ResetToNonChanges();
            reagents.ResetToNonChanges();
            reactionMixes.ResetToNonChanges();
            matrixes.ResetToNonChanges();
            graphs.ResetToNonChanges();
            configurableParameters.ResetToNonChanges();
            channelsSettings.ResetToNonChanges();
            filterFunctionParameterValues.ResetToNonChanges();
            biomaterialIds.ResetToNonChanges();
            base.ResetToNonChanged();
        }
    }
}
