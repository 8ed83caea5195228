/*
 * Holds the metadata that describes one results package offered by a provider: the provider, where
 * the package lives (a URI or a string ID), its name and GUID, its unit system, the element and
 * load ids it covers and its measurement descriptions. Each constructor sets the text fields to
 * empty strings, the package types to All and the state to New, leaving either URI or ID null
 * depending on the overload. The element, load and measurement lists are created lazily by their
 * getters. The constructors that take a provider GUID string resolve the provider from the
 * registered providers and throw if none matches. ProviderActionArguments bundles a document id,
 * descriptors and a free object for provider actions.
 */
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    public class ResultsPackageDescriptor
    {
        /// <summary>
        /// Null until the Measurements getter first runs. Code inside the class reads the property,
        /// not this field, so it never sees null.
        /// </summary>
        private List<MeasurementDescription> measurements;
        /// <summary>
        /// The constructors store the caller's list reference, not a copy. Later changes made
        /// through Elements or Loads are visible to whoever passed the list in.
        /// </summary>
        private List<ElementId> elements;
        private List<ElementId> loads;

        // -1 indicates that measurement was not found
        internal int FindMeasurementIndex(string name, MeasurementResultType measurementResultType)
        {
            // A linear scan that matches on both name and result type. Two measurements may share
            // a name if their result types differ. For example, with [("A", t1), ("A", t2)],
            // asking for ("A", t2) returns 1.
            for (int index = 0; index < Measurements.Count; index++)
            {
                MeasurementDescription m = Measurements[index];
                if ((m.Name == name) && (m.ResultType == measurementResultType))
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// The field initializer runs before any constructor body, so this is the moment the object
        /// was created. The public setter can overwrite it.
        /// </summary>
        private DateTimeOffset creationTime = DateTimeOffset.Now;

        /// <summary>
        /// The URI overload leaves ID null. Elements and Loads stay null here and are created empty
        /// on first access.
        /// </summary>
        public ResultsPackageDescriptor(IResultsProvider provider, string packageName, Guid packageGuid, Uri uri, UnitsSystem unitsSystem, ResultsPackageProviderType type = ResultsPackageProviderType.Static)
        {
            Provider = provider;
            URI = uri;
            Type = type;
            PackageName = packageName;
            PackageGuid = packageGuid;
            UnitsSystem = unitsSystem;
            ModelName = "";
            ModelInfo = "";
            AnalysisInfo = "";
            AnalysisName = "";
            ProviderName = "";
            PackageDescription = "";
            ResultsPackageTypes = ResultsPackageTypes.All;
            State = ResultsPackageState.New;
        }

        /// <summary>
        /// The string ID overload leaves URI null.
        /// </summary>
        public ResultsPackageDescriptor(IResultsProvider provider, string packageName, Guid packageGuid, string id, UnitsSystem unitsSystem, ResultsPackageProviderType type = ResultsPackageProviderType.Static)
        {
            Provider = provider;
            ID = id;
            Type = type;
            PackageName = packageName;
            PackageGuid = packageGuid;
            UnitsSystem = unitsSystem;
            ModelName = "";
            ModelInfo = "";
            AnalysisInfo = "";
            AnalysisName = "";
            ProviderName = "";
            PackageDescription = "";
            ResultsPackageTypes = ResultsPackageTypes.All;
            State = ResultsPackageState.New;
        }

        public ResultsPackageDescriptor(IResultsProvider provider, string packageName, Guid packageGuid, string id, List<ElementId> elements, List<ElementId> loads, UnitsSystem unitsSystem, ResultsPackageProviderType type = ResultsPackageProviderType.Static)
        {
            Provider = provider;
            ID = id;
            Type = type;
            this.elements = elements;
            this.loads = loads;
            PackageName = packageName;
            PackageGuid = packageGuid;
            UnitsSystem = unitsSystem;
            ModelName = "";
            ModelInfo = "";
            AnalysisInfo = "";
            AnalysisName = "";
            ProviderName = "";
            PackageDescription = "";
            ResultsPackageTypes = ResultsPackageTypes.All;
            State = ResultsPackageState.New;
        }

        public ResultsPackageDescriptor(IResultsProvider provider, string packageName, Guid packageGuid, Uri uri, List<ElementId> elements, List<ElementId> loads, UnitsSystem unitsSystem, ResultsPackageProviderType type = ResultsPackageProviderType.Static)
        {
            Provider = provider;
            URI = uri;
            Type = type;
            this.elements = elements;
            this.loads = loads;
            PackageName = packageName;
            PackageGuid = packageGuid;
            UnitsSystem = unitsSystem;
            ModelName = "";
            ModelInfo = "";
            AnalysisInfo = "";
            AnalysisName = "";
            ProviderName = "";
            PackageDescription = "";
            ResultsPackageTypes = ResultsPackageTypes.All;
            State = ResultsPackageState.New;
        }

        /// <summary>
        /// The provider is looked up by comparing each registered provider's GUID.ToString() with
        /// the given string by exact, case-sensitive equality. The string must therefore match the
        /// default lowercase hyphenated Guid format.
        /// </summary>
        public ResultsPackageDescriptor(string providerGuid, string id, string packageName, Guid packageGuid, List<ElementId> elements, List<ElementId> loads, UnitsSystem unitsSystem, ResultsPackageProviderType type = ResultsPackageProviderType.Static)
        {
            Provider = ResultsProvidersManager.Providers.Find(p => p.GUID.ToString() == providerGuid);       
            ID = id;
            PackageName = packageName;
            PackageGuid = packageGuid;
            Type = type;
            this.elements = elements;
            this.loads = loads;
            UnitsSystem = unitsSystem;
            ModelName = "";
            ModelInfo = "";
            AnalysisInfo = "";
            AnalysisName = "";
            ProviderName = "";
            PackageDescription = "";
            ResultsPackageTypes = ResultsPackageTypes.All;
            State = ResultsPackageState.New;

            // The check runs only after every field is assigned, so an unregistered provider GUID
            // still ends in an exception and no usable instance.
            if (Provider == null) throw new ArgumentNullException("Provider is not registered.");
        }

        public ResultsPackageDescriptor(string providerGuid, Uri uri, string packageName, Guid packageGuid, List<ElementId> elements, List<ElementId> loads, UnitsSystem unitsSystem, ResultsPackageProviderType type = ResultsPackageProviderType.Static)
        {
            // Same lookup as the ID overload, done through SetProvider. The null check below turns
            // a miss into an exception.
            SetProvider(providerGuid);
            URI = uri;
            PackageName = packageName;
            PackageGuid = packageGuid;
            Type = type;
            this.elements = elements;
            this.loads = loads;
            UnitsSystem = unitsSystem;
            ModelName = "";
            ModelInfo = "";
            AnalysisInfo = "";
            AnalysisName = "";
            ProviderName = "";
            PackageDescription = "";
            ResultsPackageTypes = ResultsPackageTypes.All;
            State = ResultsPackageState.New;

            if (Provider == null) throw new ArgumentNullException("Provider is not registered.");
        }

        /// <summary>
        /// Throws when a measurement with the same name and result type already exists. Duplicates
        /// are therefore rejected, not replaced.
        /// </summary>
        public void AddMeasurement(string name, MeasurementResultType measurementResultType, UnitType unitType, DisplayUnitType displayUnitType, MeasurementDependencyType dependencyType)
        {
            int index = FindMeasurementIndex(name, measurementResultType);
            if (index >= 0)
            {
                throw new ArgumentException("Measurement of specified name and result type already exists.");
            }
            Measurements.Add(new MeasurementDescription(name, displayUnitType, unitType, measurementResultType, dependencyType, "", true));
        }

        /// <summary>
        /// Unlike the GUID-string constructors, this method does not throw. An unknown GUID
        /// silently sets Provider to null.
        /// </summary>
        public void SetProvider(string providerGuid)
        {
            Provider = ResultsProvidersManager.Providers.Find(p => p.GUID.ToString() == providerGuid);
        }

        public DateTimeOffset CreationTime
        {
            get { return creationTime; }
            set { creationTime = value; }
        }
        public String PackageName { get; set; }
        public String PackageDescription { get; set; }
        /// <summary>
        /// RemoteResultsAccess uses this as the identity of a package. It removes, replaces and
        /// de-duplicates stored descriptors by PackageGuid.
        /// </summary>
        public Guid PackageGuid { get; set; }
        public ResultsPackageTypes ResultsPackageTypes { get; set; }
        public String ModelName { get; set; }
        public String ModelInfo { get; set; }
        public String AnalysisInfo { get; set; }
        public Guid ModelId { get; set; }
        public String AnalysisName { get; set; }
        public String ProviderName { get; set; }


        public Uri URI { get; private set; }
        public String ID { get; private set; }
        /// <summary>
        /// RemoteResultsAccess groups descriptors by Provider.GUID, for example to drop every
        /// descriptor of a provider that became inaccessible. A null Provider would fail there.
        /// </summary>
        public IResultsProvider Provider { get; private set; }
        public ResultsPackageProviderType Type { get; private set; }


        /// <summary>
        /// ConvertToLocalPackage returns early while this is Loading. For a queryable package it
        /// moves New to Loading to Loaded, and sets it back to New when the provider's Load throws.
        /// </summary>
        public ResultsPackageState State { get; set; }
        public long PackageSize { get; set; }
        public PackageSizeType PackageSizeType { get; set; }
        public ResultsStatus ResultsStatus { get; set; }
        public int CustomState { get; set; }

        /// <summary>
        /// When this is non-null, CreateResultsPackageBuilder(descriptor) builds in update mode;
        /// otherwise it builds in create mode.
        /// </summary>
        public ResultsPackage ResultsPackage { get; set; }
        public UnitsSystem UnitsSystem { get; private set; }

        /// <summary>
        /// Creates and keeps an empty list on first access, so callers can add to it directly.
        /// </summary>
        public List<ElementId> Elements
        {
            get
            {
                if (elements == null) elements = new List<ElementId>();
                return elements;
            }
        }
        public List<ElementId> Loads
        {
            get
            {
                if (loads == null) loads = new List<ElementId>();
                return loads;
            }
        }

        public List<MeasurementDescription> Measurements
        {
            get
            {
                if (measurements == null) measurements = new List<MeasurementDescription>();
                return measurements;
            }
        }

        /// <summary>
        /// Returns the package name as is, which is null if the constructor was given null.
        /// </summary>
        public override String ToString()
        {
            return PackageName;
        }
    }

    /// <summary>
    /// This object type is used for the ConvertToLocalPackage method invokes via ProviderAction.
    /// </summary>
    public class ProviderActionArguments
    {
        /// <summary>
        /// None of these properties has a default. Descriptors stays null until a caller assigns a
        /// list.
        /// </summary>
        public String DocumentUniqueId { get; set; }
        public List<ResultsPackageDescriptor> Descriptors { get; set; }
        public Object Object { get; set; }
    }
}
