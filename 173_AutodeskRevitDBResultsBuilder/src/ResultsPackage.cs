/*
 * Holds one results package: its descriptive metadata, the element and load ids it covers, its
 * measurement descriptions, and a results tree keyed by element id, then load id, then measurement
 * index. A package can be bound to a provider descriptor: AttachProvider copies the descriptor's
 * metadata and marks the package Provided, and ConvertToLocalPackage later hands the stored tree
 * to a builder in create mode, moves the descriptor into ProviderDescriptorReference and sets the
 * state to New. Finish brings a builder's tree into storage, either by cloning it or by adding
 * only the entries that are missing, and records which elements, loads and measurements have data.
 * Unit conversion and the filtering of deleted elements change the stored tree in place, under
 * static locks that every package shares.
 */
using Autodesk.Revit.DB.ResultsBuilder.RemoteResults;
using Autodesk.Revit.DB.ResultsBuilder.Storage;
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder
{
	public partial class ResultsPackage
	{
		/// <summary>
		/// Descriptor of the provider this package is bound to. While it is non-null
		/// IsProviderPackage is true, and ConvertToLocalPackage moves it into
		/// providerDescriptorReference.
		/// </summary>
		private Autodesk.Revit.DB.ResultsBuilder.RemoteResults.ResultsPackageDescriptor providerDescriptor;

		/// <summary>
		/// Keeps the descriptor after conversion to a local package, so its results status stays
		/// reachable once providerDescriptor is cleared.
		/// </summary>
		private Autodesk.Revit.DB.ResultsBuilder.RemoteResults.ResultsPackageDescriptor providerDescriptorReference;

		/// <summary>
		/// Stored results: element id maps to load id, which maps to ESData. ESData.data maps a
		/// measurement index (a position in measurements) to its values. The field is null until
		/// Finish or ConvertToLocalPackage fills it.
		/// </summary>
		private Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> resultsTreeStorage;

		private Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> resultsTreeStorageBase;

		/// <summary>
		/// These three locks are static, so one package's unit conversion, filtering or conversion
		/// to local blocks the same work on every other package.
		/// </summary>
		private static object lockerCalculate = new object();

		private static object lockerFilter = new object();

		private static object lockerConvert = new object();

		private int packageSize;

		private string name;

		private string vendorId;

		private string vendorDescription;

		private string modelName;

		private string modelInfo;

		private string providerName;

		private string analysisName;

		private string analysisInfo;

		private string description;

		private Guid modelId;

		private Guid guid;

		private string password;

		private State state;

		internal ElementId dataStorageId = ElementId.InvalidElementId;

		/// <summary>
		/// The position in this list is the measurement key used in ESData.data. Finish sets
		/// HasResults through that key, so a key outside the list throws.
		/// </summary>
		internal List<MeasurementDescription> measurements = new List<MeasurementDescription>();

		/// <summary>
		/// Finish adds an id only when no entry with the same integer value exists, so ids stay
		/// unique. AttachProvider may replace this list with the one the descriptor returns.
		/// </summary>
		private List<ElementId> elements = new List<ElementId>();

		private List<ElementId> loads = new List<ElementId>();

		private DateTimeOffset creationTime;

		private ElementId phaseId = ElementId.InvalidElementId;

		private ElementId designOptionId = ElementId.InvalidElementId;

		private ResultsPackageTypes resultsPackageTypes;

		/// <summary>
		/// Ids of the schemas that hold this package (the package itself, its per-element results,
		/// the per-load-case map and the measurement descriptions); made on first use.
		/// </summary>
		internal string ResultsPackageSchemaGuid;

		internal string ElementPackageSchemaGuid;

		internal string LoadsMapSchemaGuid;

		internal string MeasurementDescriptionSchemaGuid;

		/// <summary>
		/// Names of the stored schemas for values, the load case map and per-element results.
		/// </summary>
		private const string ValuesSchemaName = "ResultsValues";

		private const string LoadCasesMapSchemaName = "ResultsLoadCasesMap";

		private const string AnalysisResultSchemaName = "ResultsElement";

		// Names of the stored fields, one per value that a package writes.
		private readonly string fieldGuid = "Guid";
		private readonly string fieldNameName = "Name";
		private readonly string fieldNameCreationTime = "CreationTime";
		private readonly string fieldNamePhaseId = "PhaseId";
		private readonly string fieldNameDesignOptionId = "DesignOptionId";
		private readonly string fieldElementsId = "ElementsId";
		private readonly string fieldLoadsId = "LoadsId";
		private readonly string fieldMeasurements = "Measurements";
		private readonly string fieldNameResultsGuid = "ResultsGuid";
		private readonly string fieldNameLoadsGuid = "LoadsGuid";
		private readonly string fieldNameMeasurementsGuid = "MeasurementsGuid";
		private readonly string fieldNameResultsStatus = "ResultsStatus";
		private readonly string fieldNameVendorId = "VendorId";
		private readonly string fieldNameVendorDescription = "VendorDescription";
		private readonly string fieldNameModelName = "ModelName";
		private readonly string fieldNameDescription = "Description";
		private readonly string fieldNameModelId = "ModelId";
		private readonly string fieldNamePackageGuid = "PackageGuid";
		private readonly string fieldNameAnalysisName = "AnalysisName";
		private readonly string fieldNameResultsPackageType = "ResultsPackageType";
		private readonly string fieldNamePackageSize = "PackageSize";
		private readonly string fieldNamePass = "Pass";
		private readonly string fieldNameProviderName = "ProviderName";
		private readonly string fieldNameModelInfo = "ModelInfo";
		private readonly string fieldNameAnalysisInfo = "AnalysisInfo";
		private readonly string fieldNameMeasurementName = "MeasurementName";
		private readonly string fieldNameUnitType = "UnitType";
		private readonly string fieldNameUnit = "Unit";
		private readonly string fieldNameResultType = "ResultType";
		private readonly string fieldNameMeasurementGuid = "MeasurementGuid";
		private readonly string fieldNameDependencyType = "DependencyType";
		private readonly string fieldNameHasResults = "HasResults";
		private readonly string fieldNameValuesArray = "ValuesArray";
		private readonly string fieldNameValuesMode = "ValuesMode";
		private readonly string fieldNameDirectionX = "DirectionX";
		private readonly string fieldNameDirectionZ = "DirectionZ";
		private readonly string fieldNameLinesLengths = "LinesLengths";
		private readonly string fieldNameReacsLengths = "ReacsLengths";
		private readonly string fieldLoadCasesMap = "LoadCasesMap";
		private readonly string fieldLoadCase = "LoadCase";

		/// <summary>
		/// Load key for results that belong to no load case; it equals the integer value of the
		/// invalid element id.
		/// </summary>
		internal static int loadCaseIndependentId = ElementId.InvalidElementId.IntegerValue;

		internal ResultsAccess resultsAccess;

		/// <summary>
		/// A rectangular array, so every row must hold exactly three names.
		/// </summary>
		private static string[,] threes = new string[,]
		{
			// Surface results that turn together with the local axes: XX, YY and XY of one tensor.
			{ nameof(SurfaceResultType.Mxx), nameof(SurfaceResultType.Myy), nameof(SurfaceResultType.Mxy) },
			{ nameof(SurfaceResultType.Fxx), nameof(SurfaceResultType.Fyy), nameof(SurfaceResultType.Fxy) },
			{ nameof(SurfaceResultType.Sxx), nameof(SurfaceResultType.Syy), nameof(SurfaceResultType.Sxy) }
		};

		/// <summary>
		/// Every row must hold exactly four names.
		/// </summary>
		private static string[,] fours = new string[,]
		{
			// Reinforcement areas that turn together: X and Y at the top face, X and Y at the bottom.
			{ nameof(SurfaceResultType.AxxTop), nameof(SurfaceResultType.AyyTop), nameof(SurfaceResultType.AxxBottom), nameof(SurfaceResultType.AyyBottom) }
		};

		public ResultsPackageDescriptor ProviderDescriptor
		{
			get
			{
				return this.providerDescriptor;
			}
		}

		public ResultsPackageDescriptor ProviderDescriptorReference
		{
			get
			{
				return this.providerDescriptorReference;
			}
			internal set
			{
				this.providerDescriptorReference = value;
			}
		}

		/// <summary>
		/// Also true after DetachProvider, because detaching clears the descriptor but leaves the
		/// state at Provided.
		/// </summary>
		public bool IsProviderPackage
		{
			get
			{
				if (this.providerDescriptor != null)
				{
					return true;
				}
				else
				{
					return this.state == ResultsPackage.State.Provided;
				}
			}
		}

		/// <summary>
		/// Shows the package by its name.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// The start that both package constructors share. The units system of a new package is
		/// not kept: each read names the units it wants.
		/// </summary>
		private ResultsPackage(ResultsAccess resultsAccess, UnitsSystem unitsSystem, ResultsPackageTypes types)
		{
			this.resultsAccess = resultsAccess;
			this.resultsPackageTypes = types;
		}

		/// <summary>
		/// A bar measurement that is the derivative of another (SFx of Fx, ShearY of Fy, ShearZ of
		/// Fz); baseIndex is where that other one stands, or -1 when the package lacks it.
		/// </summary>
		private bool IsDerivativeMeasurement(int index, out int baseIndex)
		{
			string baseName;
			switch (measurements[index].Name)
			{
				case nameof(LinearResultType.SFx): baseName = nameof(LinearResultType.Fx); break;
				case nameof(LinearResultType.ShearY): baseName = nameof(LinearResultType.Fy); break;
				case nameof(LinearResultType.ShearZ): baseName = nameof(LinearResultType.Fz); break;
				default: baseIndex = -1; return false;
			}
			// The base is looked up with the derivative's own result type. Note that the method
			// returns true even when baseIndex comes back as -1, so callers must check baseIndex
			// as well.
			baseIndex = FindMeasurementIndex(baseName, measurements[index].ResultType);
			return true;
		}

		internal string Password
		{
			get
			{
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}

		/// <summary>
		/// Links both ways (the descriptor's ResultsPackage points back here) and copies the
		/// descriptor's metadata. Null element or load lists leave the current lists in place;
		/// otherwise the package uses the list the descriptor returns.
		/// </summary>
		internal void AttachProvider(ResultsPackageDescriptor descriptor)
		{
			descriptor.ResultsPackage = this;
			if (descriptor.Loads != null)
			{
				this.loads = descriptor.Loads;
			}
			if (descriptor.Elements != null)
			{
				this.elements = descriptor.Elements;
			}
			this.creationTime = descriptor.CreationTime;
			this.modelId = descriptor.ModelId;
			this.modelName = descriptor.ModelName;
			this.modelInfo = descriptor.ModelInfo;
			this.providerName = descriptor.ProviderName;
			this.analysisName = descriptor.AnalysisName;
			this.analysisInfo = descriptor.AnalysisInfo;
			this.description = descriptor.PackageDescription;
			this.name = descriptor.PackageName;
			this.vendorDescription = descriptor.Provider.VendorDescription;
			this.vendorId = descriptor.Provider.VendorId;
			this.state = ResultsPackage.State.Provided;
			this.providerDescriptor = descriptor;
		}

		/// <summary>
		/// Breaks both links but leaves the state unchanged.
		/// </summary>
		internal void DetachProvider()
		{
			if (this.providerDescriptor != null)
			{
				this.providerDescriptor.ResultsPackage = null;
				this.providerDescriptor = null;
			}
		}

		/// <summary>
		/// First records coverage. For a tree {5: {7: data keyed 0 and 2}}, element 5 and load 7
		/// are added if absent, and measurements 0 and 2 get HasResults. Create mode then replaces
		/// storage with a deep copy, so later changes to the builder's tree don't reach it. Update
		/// mode merges into storage, creating it if null. Any other mode only records coverage.
		/// </summary>
		internal void Finish(Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> resultsTree, CreationMode creationMode)
		{
			foreach (KeyValuePair<int, Dictionary<int, ResultsBuilder.ESData>> elementResults in resultsTree)
			{
				if (this.elements.FindIndex((ElementId e) => e.IntegerValue == elementResults.Key) == -1)
				{
					this.elements.Add(new ElementId(elementResults.Key));
				}
				foreach (KeyValuePair<int, ResultsBuilder.ESData> loadResults in elementResults.Value)
				{
					if (this.loads.FindIndex((ElementId e) => e.IntegerValue == loadResults.Key) == -1)
					{
						this.loads.Add(new ElementId(loadResults.Key));
					}
					foreach (int key in loadResults.Value.data.Keys)
					{
						this.measurements[key].HasResults = true;
					}
				}
			}
			if (creationMode == CreationMode.modeCreate)
			{
				this.resultsTreeStorage = ResultsPackage.CloneResults(resultsTree);
				return;
			}
			if (creationMode == CreationMode.modeUpdate)
			{
				if (this.resultsTreeStorage == null)
				{
					this.resultsTreeStorage = new Dictionary<int, Dictionary<int, ResultsBuilder.ESData>>();
				}
				ResultsPackage.UpdateResults(this.resultsTreeStorage, resultsTree);
			}
		}

		/// <summary>
		/// Values within 1E-09 of zero count as zero. An empty list returns true.
		/// </summary>
		private static bool AllZeros(IList<double> l)
		{
			foreach (double value in l)
			{
				if (System.Math.Abs(value) > 1E-09)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Copies every level, including each value list and the lengths lists, so the clone and
		/// the source can be changed independently. directionX and directionZ are copied by
		/// assignment.
		/// </summary>
		internal static Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> CloneResults(Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> resultsTree)
		{
			Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> clone = new Dictionary<int, Dictionary<int, ResultsBuilder.ESData>>();
			foreach (KeyValuePair<int, Dictionary<int, ResultsBuilder.ESData>> elementResults in resultsTree)
			{
				Dictionary<int, ResultsBuilder.ESData> clonedElementResults = new Dictionary<int, ResultsBuilder.ESData>();
				clone.Add(elementResults.Key, clonedElementResults);
				foreach (KeyValuePair<int, ResultsBuilder.ESData> loadResults in elementResults.Value)
				{
					ResultsBuilder.ESData clonedData = new ResultsBuilder.ESData();
					clonedData.directionX = loadResults.Value.directionX;
					clonedData.directionZ = loadResults.Value.directionZ;
					clonedData.loadsLengths = new List<int>(loadResults.Value.loadsLengths);
					clonedData.reacsLengths = new List<int>(loadResults.Value.reacsLengths);
					clonedElementResults.Add(loadResults.Key, clonedData);
					foreach (KeyValuePair<int, List<double>> measurementData in loadResults.Value.data)
					{
						clonedData.data.Add(measurementData.Key, new List<double>(measurementData.Value));
					}
				}
			}
			return clone;
		}

		/// <summary>
		/// The first write wins. A measurement already stored is never overwritten, and direction
		/// values are set only when a load entry is first created. The lengths lists are replaced
		/// only when the new ones are non-empty. For example, storing {5: {7: {0: [1]}}} and
		/// merging {5: {7: {0: [9], 1: [2]}}} keeps [1] for key 0 and adds [2] for key 1.
		/// </summary>
		internal static void UpdateResults(Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> resultsTree, Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> newResultsTree)
		{
			foreach (KeyValuePair<int, Dictionary<int, ResultsBuilder.ESData>> elementResults in newResultsTree)
			{
				if (!resultsTree.ContainsKey(elementResults.Key))
				{
					resultsTree.Add(elementResults.Key, new Dictionary<int, ResultsBuilder.ESData>());
				}
				Dictionary<int, ResultsBuilder.ESData> storedElementResults = resultsTree[elementResults.Key];
				foreach (KeyValuePair<int, ResultsBuilder.ESData> loadResults in elementResults.Value)
				{
					if (!storedElementResults.ContainsKey(loadResults.Key))
					{
						ResultsBuilder.ESData newData = new ResultsBuilder.ESData();
						newData.directionX = loadResults.Value.directionX;
						newData.directionZ = loadResults.Value.directionZ;
						storedElementResults.Add(loadResults.Key, newData);
					}
					ResultsBuilder.ESData storedData = storedElementResults[loadResults.Key];
					if (loadResults.Value.loadsLengths.Count > 0)
					{
						storedData.loadsLengths = new List<int>(loadResults.Value.loadsLengths);
					}
					if (loadResults.Value.reacsLengths.Count > 0)
					{
						storedData.reacsLengths = new List<int>(loadResults.Value.reacsLengths);
					}
					foreach (KeyValuePair<int, List<double>> measurementData in loadResults.Value.data)
					{
						if (!storedData.data.ContainsKey(measurementData.Key))
						{
							storedData.data.Add(measurementData.Key, new List<double>(measurementData.Value));
						}
					}
				}
			}
		}

		/// <summary>
		/// Converts values in place. Each data key is turned into a name through
		/// measurementsIndexes, and that name is found in the input and output lists.
		/// </summary>
		internal static void CalculateResultsUnits(Dictionary<int, Dictionary<int, ResultsBuilder.ESData>> resultsTree, List<ResultsBuilder.MeasurementDescription> measurementsIndexes, List<ResultsBuilder.MeasurementDescription> measurementsInput, List<ResultsBuilder.MeasurementDescription> measurementsOutput)
		{
			lock (ResultsPackage.lockerCalculate)
			{
				foreach (KeyValuePair<int, Dictionary<int, ResultsBuilder.ESData>> elementResults in resultsTree)
				{
					foreach (KeyValuePair<int, ResultsBuilder.ESData> loadResults in elementResults.Value)
					{
						foreach (KeyValuePair<int, List<double>> measurementData in loadResults.Value.data)
						{
							int inputIndex = -1;
							int outputIndex = -1;
							// Keys beyond measurementsIndexes are skipped rather than throwing.
							if (measurementData.Key >= measurementsIndexes.Count)
							{
								continue;
							}
							inputIndex = measurementsInput.FindIndex((ResultsBuilder.MeasurementDescription m) => m.Name == measurementsIndexes[measurementData.Key].Name);
							outputIndex = measurementsOutput.FindIndex((ResultsBuilder.MeasurementDescription m) => m.Name == measurementsIndexes[measurementData.Key].Name);
							// The values are left untouched if the name is missing from either
							// list or either display unit is invalid. For example, key 3 named
							// "Fx", found at input 1 and output 4, has each value converted from
							// input[1]'s unit to output[4]'s unit.
							if (inputIndex <= -1 || outputIndex <= -1 || !UnitUtils.IsValidDisplayUnit(measurementsInput[inputIndex].DisplayUnitType) || !UnitUtils.IsValidDisplayUnit(measurementsOutput[outputIndex].DisplayUnitType))
							{
								continue;
							}
							for (int i = 0; i < measurementData.Value.Count; i++)
							{
								measurementData.Value[i] = UnitUtils.Convert(measurementData.Value[i], measurementsInput[inputIndex].DisplayUnitType, measurementsOutput[outputIndex].DisplayUnitType);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The package's own measurements serve as both the index list and the target, and the
		/// descriptor's measurements give the source units. Nothing happens unless both the tree
		/// and the descriptor exist.
		/// </summary>
		internal void CalculateResultsUnits()
		{
			if (this.resultsTreeStorage != null && this.providerDescriptor != null)
			{
				ResultsPackage.CalculateResultsUnits(this.resultsTreeStorage, this.measurements, this.providerDescriptor.Measurements, this.measurements);
			}
		}

		/// <summary>
		/// Fixed pairs of unit type and display unit. This map and the metric one have the same
		/// keys, including -1 mapped to -1.
		/// </summary>
		private static Dictionary<UnitType, DisplayUnitType> GetDefaultImperialUnitsMap()
		{
			Dictionary<UnitType, DisplayUnitType> unitTypes = new Dictionary<UnitType, DisplayUnitType>();
			unitTypes.Add(0, (DisplayUnitType)4);
			unitTypes.Add((UnitType)26, (DisplayUnitType)91);
			unitTypes.Add((UnitType)29, (DisplayUnitType)115);
			unitTypes.Add((UnitType)48, (DisplayUnitType)143);
			unitTypes.Add((UnitType)3, (DisplayUnitType)214);
			unitTypes.Add((UnitType)27, (DisplayUnitType)99);
			unitTypes.Add((UnitType)45, (DisplayUnitType)107);
			unitTypes.Add((UnitType)104, (DisplayUnitType)20);
			unitTypes.Add((UnitType)105, (DisplayUnitType)208);
			unitTypes.Add((UnitType)(-1), (DisplayUnitType)(-1));
			return unitTypes;
		}

		private static Dictionary<UnitType, DisplayUnitType> GetDefaultMetricUnitsMap()
		{
			Dictionary<UnitType, DisplayUnitType> unitTypes = new Dictionary<UnitType, DisplayUnitType>();
			unitTypes.Add(0, 0);
			unitTypes.Add((UnitType)26, (DisplayUnitType)87);
			unitTypes.Add((UnitType)29, (DisplayUnitType)111);
			unitTypes.Add((UnitType)48, (DisplayUnitType)139);
			unitTypes.Add((UnitType)3, (DisplayUnitType)214);
			unitTypes.Add((UnitType)27, (DisplayUnitType)95);
			unitTypes.Add((UnitType)45, (DisplayUnitType)103);
			unitTypes.Add((UnitType)104, (DisplayUnitType)12);
			unitTypes.Add((UnitType)105, (DisplayUnitType)211);
			unitTypes.Add((UnitType)(-1), (DisplayUnitType)(-1));
			return unitTypes;
		}

		/// <summary>
		/// Drops stored results for elements that the document no longer returns. The elements list
		/// itself is not changed.
		/// </summary>
		internal void FilterRemovedElements()
		{
			lock (ResultsPackage.lockerFilter)
			{
				if (this.resultsTreeStorage != null && this.providerDescriptor != null)
				{
					// The keys are copied first, because removing from a dictionary while
					// enumerating it throws.
					List<int> elementIds = new List<int>(this.resultsTreeStorage.Keys);
					foreach (int elementId in elementIds)
					{
						if (this.resultsAccess.Document.GetElement(new ElementId(elementId)) != null)
						{
							continue;
						}
						this.resultsTreeStorage.Remove(elementId);
					}
				}
			}
		}

		/// <summary>
		/// A package that is not a provider package is left as it is.
		/// </summary>
		internal void ConvertToLocalPackage()
		{
			if (!this.IsProviderPackage)
			{
				return;
			}
			if (ProviderDispatcher.Current != null)
			{
				// Calls from another thread are re-run on the dispatcher's thread through the
				// synchronous Invoke, then return, so the work below always runs on that thread.
				if (!ProviderDispatcher.Current.CheckAccess())
				{
					ProviderDispatcher.Current.Dispatcher.Invoke(new System.Action(this.ConvertToLocalPackage));
					return;
				}
			}
			lock (ResultsPackage.lockerConvert)
			{
				ResultsPackageBuilder resultsPackageBuilder = this.resultsAccess.CreateResultsPackageBuilder(this.providerDescriptor, CreationMode.modeCreate);
				if (resultsPackageBuilder != null)
				{
					// The builder gets the stored tree itself, not a copy. If the builder or the
					// tree is null, the package stays a provider package.
					resultsPackageBuilder.resultsTree = this.resultsTreeStorage;
					if (resultsPackageBuilder.resultsTree != null)
					{
						// The state and the descriptor links change before the builder finishes,
						// so the package is already local by then. The descriptor stays available
						// through providerDescriptorReference, whose results status is applied
						// once the builder has finished.
						this.state = ResultsPackage.State.New;
						this.providerDescriptor.ResultsPackage = null;
						this.providerDescriptorReference = this.providerDescriptor;
						this.providerDescriptor = null;
						resultsPackageBuilder.Finish();
						this.SetResultsStatus(this.providerDescriptorReference.ResultsStatus);
					}
				}
			}
		}

		/// <summary>
		/// Sets only the field. Unlike AttachProvider, it neither links the descriptor back to this
		/// package nor copies any metadata or state.
		/// </summary>
		internal void SetDescriptor(ResultsPackageDescriptor resultsPackageDescriptor)
		{
			this.providerDescriptor = resultsPackageDescriptor;
		}
	}
}
