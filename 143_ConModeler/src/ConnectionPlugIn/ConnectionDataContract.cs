/*
 * Holds one connection's full model as a header plus int-keyed dictionaries of serializable
 * records, and keeps that model in step with recorded edits. Default builds an instance whose
 * every dictionary exists and is empty. Clone starts from Default and refills it entry by entry,
 * mostly through each record type's static Copy. DataRecorderUpdate applies add, delete and update
 * records in order, with GetDict turning each record's type name into the dictionary it edits.
 * ConnectionHeaderData carries the per-connection settings with Copy and IsEqual helpers, and
 * ConnectionDrawingSetup stores view state with the defaults its constructor sets.
 */
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Dictionaries are keyed by the Id that DataRecorderUpdate records carry, except
	/// ConnectionsInProject, which is keyed by Guid. DataContractSerializer builds instances
	/// without running a constructor, so a member absent from the data stays null; Clone checks
	/// each one for that reason.
	/// </summary>
	[DataContract]
	public class ConnectionDataContract
	{
		/// <summary>
		/// A new object is built on every read, so callers can fill its dictionaries without
		/// touching any other instance. Its HeaderData comes from ConnectionHeaderData.Default and
		/// so carries a newly generated ConnectionID.
		/// </summary>
		public static ConnectionDataContract Default
		{
			get
			{
				return new ConnectionDataContract
				{
					HeaderData = ConnectionHeaderData.Default,
					CodeSetup = new Dictionary<int, WsLibData>(),
					Materials = new Dictionary<int, MaterialData>(),
					CrossSections = new Dictionary<int, CrossSectionData>(),
					Beams = new Dictionary<int, BeamData>(),
					Loads = new Dictionary<int, LoadEffectData>(),
					Forces = new Dictionary<int, InternalForcesData>(),
					ForcesPercentage = new Dictionary<int, InternalForcesData>(),
					OpCommands = new Dictionary<int, OpCommandData>(),
					DissipativeZones = new Dictionary<int, DissipativeItemData>(),
					ReportSetup = new Dictionary<int, ReportSetupData>(),
					BoltAssembly = new Dictionary<int, BoltAssemblyData>(),
					ConnectionsInProject = new Dictionary<Guid, string>(),
					Parameters = new Dictionary<int, ParameterData>(),
					ParamModelLinks = new Dictionary<int, ParameterModelLink>(),
					ClippingBox = new Dictionary<int, ClippingBoxData>(),
					CostEstimationResults = new CostEstimationResults(),
				};
			}
		}

		[DataMember]
		public ConnectionHeaderData HeaderData { get; set; }

		[DataMember]
		public Dictionary<int, WsLibData> CodeSetup { get; set; }

		[DataMember]
		public Dictionary<int, MaterialData> Materials { get; set; }

		[DataMember]
		public Dictionary<int, CrossSectionData> CrossSections { get; set; }

		[DataMember]
		public Dictionary<int, BeamData> Beams { get; set; }

		[DataMember]
		public Dictionary<int, LoadEffectData> Loads { get; set; }

		[DataMember]
		public Dictionary<int, InternalForcesData> Forces { get; set; }

		[DataMember]
		public Dictionary<int, InternalForcesData> ForcesPercentage { get; set; }

		[DataMember]
		public Dictionary<int, OpCommandData> OpCommands { get; set; }

		[DataMember]
		public Dictionary<int, DissipativeItemData> DissipativeZones { get; set; }

		[DataMember]
		public Dictionary<int, ReportSetupData> ReportSetup { get; set; }

		[DataMember]
		public Dictionary<int, BoltAssemblyData> BoltAssembly { get; set; }

		/// <summary>
		/// GetDict has no case for this dictionary, so DataRecorderUpdate cannot add, remove or
		/// update its entries.
		/// </summary>
		[DataMember]
		public Dictionary<Guid, string> ConnectionsInProject { get; set; }
		[DataMember]
		public Dictionary<int, ParameterData> Parameters { get; set; }
		[DataMember]
		public Dictionary<int, ParameterModelLink> ParamModelLinks { get; set; }
		[DataMember]
		public Dictionary<int, ClippingBoxData> ClippingBox { get; set; }

		/// <summary>
		/// This member is an object, not a dictionary, and Clone does not carry its content over.
		/// </summary>
		[DataMember]
		public CostEstimationResults CostEstimationResults { get; set; }
		/// <summary>
		/// For each non-null source dictionary, every entry is copied under the same key into the
		/// clone's empty dictionary. A null source dictionary leaves Default's empty one in place,
		/// so the clone never has a null dictionary. Add cannot meet a duplicate key, because each
		/// target starts empty and the source keys are already unique.
		/// </summary>
		public ConnectionDataContract Clone()
		{
			ConnectionDataContract newData = ConnectionDataContract.Default;
			// With no source header, the clone keeps Default's header and its fresh ConnectionID.
			if (HeaderData != null)
			{
				// Copy overwrites the ConnectionID that Default just generated, so the clone keeps
				// the source's ID.
				ConnectionHeaderData.Copy(HeaderData, newData.HeaderData);
			}
			if (CodeSetup != null)
			{
				foreach (KeyValuePair<int, WsLibData> dictItem in CodeSetup)
				{
					var newCss = new WsLibData();
					WsLibData.Copy(dictItem.Value, newCss);
					newData.CodeSetup.Add(dictItem.Key, newCss);
				}
			}
			if (Materials != null)
			{
				foreach (KeyValuePair<int, MaterialData> dictItem in Materials)
				{
					// Materials, CrossSections and BoltAssembly call the value's own Clone. The
					// other typed dictionaries create a new instance and fill it with the type's
					// static Copy.
					newData.Materials.Add(dictItem.Key, dictItem.Value.Clone());
				}
			}
			if (CrossSections != null)
			{
				foreach (KeyValuePair<int, CrossSectionData> dictItem in CrossSections)
				{
					newData.CrossSections.Add(dictItem.Key, dictItem.Value.Clone());
				}
			}
			if (BoltAssembly != null)
			{
				foreach (KeyValuePair<int, BoltAssemblyData> dictItem in BoltAssembly)
				{
					newData.BoltAssembly.Add(dictItem.Key, dictItem.Value.Clone());
				}
			}
			if (Beams != null)
			{
				foreach (KeyValuePair<int, BeamData> dictItem in Beams)
				{
					var newBeam = new BeamData();
					BeamData.Copy(dictItem.Value, newBeam);
					newData.Beams.Add(dictItem.Key, newBeam);
				}
			}
			if (Loads != null)
			{
				foreach(KeyValuePair<int,LoadEffectData> dictItem in Loads)
				{
					var newLoad = new LoadEffectData();
					LoadEffectData.Copy(dictItem.Value, newLoad);
					newData.Loads.Add(dictItem.Key, newLoad);
				}
			}
			if (Parameters != null)
			{
				foreach (KeyValuePair<int, ParameterData> dictItem in Parameters)
				{
					var newParams = new ParameterData();
					ParameterData.Copy(dictItem.Value, newParams);
					newData.Parameters.Add(dictItem.Key, newParams);
				}
			}
			if (ParamModelLinks != null)
			{
				foreach (KeyValuePair<int, ParameterModelLink> dictItem in ParamModelLinks)
				{
					var newParamLink = new ParameterModelLink();
					ParameterModelLink.Copy(dictItem.Value, newParamLink);
					newData.ParamModelLinks.Add(dictItem.Key, newParamLink);
				}
			}
			if (Forces != null)
			{
				foreach (KeyValuePair<int, InternalForcesData> dictItem in Forces)
				{
					// InternalForcesData.Copy transfers every non-obsolete member, so AbsPosition
					// and ForceIn keep their defaults on the copied force.
					var newForce = new InternalForcesData();
					InternalForcesData.Copy(dictItem.Value, newForce);
					newData.Forces.Add(dictItem.Key, newForce);
				}
			}
			if (ForcesPercentage != null)
			{
				foreach (KeyValuePair<int, InternalForcesData> dictItem in ForcesPercentage)
				{
					// ForcesPercentage gets its own InternalForcesData objects, separate from the
					// ones copied into Forces.
					var newForce = new InternalForcesData();
					InternalForcesData.Copy(dictItem.Value, newForce);
					newData.ForcesPercentage.Add(dictItem.Key, newForce);
				}
			}
			if (OpCommands != null)
			{
				foreach (KeyValuePair<int, OpCommandData> dictItem in OpCommands)
				{
					var newCmd = new OpCommandData();
					OpCommandData.Copy(dictItem.Value, newCmd);
					newData.OpCommands.Add(dictItem.Key, newCmd);
				}
			}
			if (DissipativeZones != null)
			{
				foreach (KeyValuePair<int, DissipativeItemData> dictItem in DissipativeZones)
				{
					var newCmd = new DissipativeItemData();
					// DissipativeItemData.Copy clones Data through a null-conditional call, so an
					// item with null Data is copied with null Data.
					DissipativeItemData.Copy(dictItem.Value, newCmd);
					newData.DissipativeZones.Add(dictItem.Key, newCmd);
				}
			}
			if (ReportSetup != null)
			{
				foreach (KeyValuePair<int, ReportSetupData> dictItem in ReportSetup)
				{
					var newCmd = new ReportSetupData();
					ReportSetupData.Copy(dictItem.Value, newCmd);
					newData.ReportSetup.Add(dictItem.Key, newCmd);
				}
			}
			if (ConnectionsInProject != null)
			{
				foreach (KeyValuePair<Guid, string> dictItem in ConnectionsInProject)
				{
					// Guid keys and string values are immutable, so copying the references is
					// enough here.
					newData.ConnectionsInProject.Add(dictItem.Key, dictItem.Value);
				}
			}

			if (ClippingBox != null)
			{
				foreach (KeyValuePair<int, ClippingBoxData> dictItem in ClippingBox)
				{
					var newCmd = new ClippingBoxData();
					ClippingBoxData.Copy(dictItem.Value, newCmd);
					newData.ClippingBox.Add(dictItem.Key, newCmd);
				}
			}
			if (CostEstimationResults != null)
			{
				// Both branches end the same way: the clone holds a new, empty
				// CostEstimationResults, and no result values come across.
				newData.CostEstimationResults = new CostEstimationResults();
			}
			return newData;
		}

        /// <summary>
        /// Returns the live property itself, so an edit made through the result changes this model.
        /// Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
        /// TypeIdent member; it also accepts a numeric string such as "3". A member with no case
        /// below throws NotImplementedException. A dictionary property that is null comes back as
        /// null, and the caller's next call on it then throws NullReferenceException.
        /// </summary>
        private IDictionary GetDict(string id)
        {
            TypeIdent valueType = (TypeIdent)Enum.Parse(typeof(TypeIdent), id);

            switch (valueType)
            {
                case TypeIdent.cnCodeSetup:
                    return this.CodeSetup;
                case TypeIdent.Material:
                    return this.Materials;
                case TypeIdent.cnCss:
                    return this.CrossSections;
                case TypeIdent.cnBeam:
                    return this.Beams;
                case TypeIdent.cnLoads:
                    return this.Loads;
                case TypeIdent.cnConParameters:
                    return this.Parameters;
                case TypeIdent.cnParamModelLinks:
                    return this.ParamModelLinks;
                case TypeIdent.cnIForces:
                    return this.Forces;
				case TypeIdent.cnIForcesPercentage:
					return this.ForcesPercentage;
                case TypeIdent.cnOpCommand:
                    return this.OpCommands;
                case TypeIdent.cnDissipativeItem:
                    return this.DissipativeZones;
                case TypeIdent.cnReportSetup:
                    return this.ReportSetup;
                case TypeIdent.cnBoltAssembly:
                    return this.BoltAssembly;
                case TypeIdent.cnHeader:
                    return new Dictionary<int, ConnectionHeaderData> { { 1, null } };

               case TypeIdent.cnClippingBox:
                    return this.ClippingBox;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Records are applied strictly in list order, so an Add followed by an Update of the same
        /// Id ends with the updated value. Nothing is rolled back, so an exception midway leaves
        /// the earlier records applied.
        /// </summary>
        public void DataRecorderUpdate(List<WsDataRecord> data)
        {
            foreach (var r in data)
            {
                switch (r.Action)
                {
                    case WsDataRecordAction.Add:
                        // Through the non-generic IDictionary, Add throws ArgumentException when
                        // the Id already exists or when the key or value does not match the
                        // dictionary's types.
                        this.GetDict(r.Type).Add(r.Id, r.Value);
                        break;
                    case WsDataRecordAction.Delete:
                        // Removing an Id that is not present changes nothing and does not throw.
                        this.GetDict(r.Type).Remove(r.Id);
                        break;
                    case WsDataRecordAction.Update:
                        // The indexer replaces an existing value or inserts one when the Id is
                        // absent, so Update also works as an insert.
                        this.GetDict(r.Type)[r.Id] = r.Value;
                        break;
                    default:
                        // An unknown action throws and stops the loop at that record.
                        throw new NotImplementedException();
                }
            }
        }
	}

	//---------------------------------------------------------------------------------------------

	[Serializable]
	[DataContract]
	[WsDataRecord]
	public class ConnectionHeaderData
	{
		[DataMember]
		public int NodeId { get; set; }

		[DataMember]
		public Guid ConnectionID { get; set; }

		[DataMember]
		public String Name { get; set; }

		[DataMember]
		public String Description { get; set; }

		[DataMember]
		public Boolean IsBolted { get; set; }

		[DataMember]
		public Boolean Is3D { get; set; }

		[DataMember]
		public Double Weight { get; set; }

		/// <summary>
		/// This flag has three states. Default sets it to null, and IsEqual treats null, true and
		/// false as three different values.
		/// </summary>
		[DataMember]
		public bool? IsChecked { get; set; }

		[DataMember]
		public Boolean IsExternal { get; set; }

		[DataMember]
		public Boolean IsReportON { get; set; }

		[DataMember]
		public AnalysisCheckType AnalysisCheck { get; set; }

		[DataMember]
		public Boolean CheckEquilibrium { get; set; }

		[DataMember]
		public Boolean PercentageLoad { get; set; }

		[DataMember]
		public int DefaultMaterialID { get; set; }

		/// <summary>
		/// The initializer runs only when the object is constructed. Deserialized data that lacks
		/// DesignCode leaves the enum's zero value instead.
		/// </summary>
		[DataMember]
		public CodeType DesignCode { get; set; } = CodeType.AISC_360_10;

		[DataMember]
		public AmericanSubcode DesignSubcode { get; set; }

		[DataMember]
		public String ReportCommentary { get; set; } = String.Empty;

		[DataMember]
		public String Thumbnail { get; set; }

		/// <summary>
		/// Every read generates a new ConnectionID, so two Default headers differ only in their ID.
		/// IsEqual, with its default withoutID of true, therefore reports them equal.
		/// DefaultMaterialID stays 0 and Thumbnail stays null.
		/// </summary>
		public static ConnectionHeaderData Default
		{
			get
			{
				return new ConnectionHeaderData
				{
					ConnectionID = Guid.NewGuid(),
					Name = String.Empty,
					NodeId = 0,
					Description = String.Empty,
					Is3D = false,
					IsExternal = false,
					Weight = 0,
					IsChecked = null,
					IsBolted = false,
					IsReportON = true,
					AnalysisCheck = AnalysisCheckType.eStress,
					CheckEquilibrium = false,
					DesignCode = CodeType.AISC_360_10,
					DesignSubcode = AmericanSubcode.SUB_CASE__1,
					ReportCommentary = String.Empty,
					PercentageLoad = false
				};
			}
		}

		/// <summary>
		/// The first five members get the implicit values 0 to 4 (eStress = 0, eFatigue = 4). The
		/// explicit values continue from 5 up to 60 without a gap, so the next member would take
		/// 61.
		/// </summary>
		public enum AnalysisCheckType
		{
			eStress,
			eStiffness,
			eMaxCapacity,
			eTotalCapacity,
			eFatigue,

			// Values that files of another version name (AddLoadDiagram, AddLoads, AddSupports, AnalysisExecutor, AnalysisTypeToCanEquilibriumConverter, AnalysisTypeToCanPercentageConverter, AnalysisTypeToVisibilityConverter, BeamVM, CaclTypeConverter, CalcTypeEnabledConverter, CheckDispatcher.TotalStiffness, CheckDispatcher.Summary, CheckResultsReport, CheckResultsReportCAN_Obsolete, CheckResultsReportCAN_Obsolete.StiffnessBuckling, CommonReports, ConnEditorItem, ConnReportModel, ConnectionEditorWr, ConnectionModelChecker, GeometryView.xaml, InternalForcesGridEditor, LoadEffectDataVM, MainConReport, NewConnItemWizardVM, TaskCheckVM, TaskGeometryVM, TaskLoadsVM): appended, so stored numbers keep theirs.
			All = 5,
			AllBeamsResistance = 6,
			Assembly = 7,
			Bearing = 8,
			CBFEM = 9,
			CD = 10,
			CHECK_ANALYSIS = 11,
			CHECK_BUCKLING = 12,
			CHECK_EN = 13,
			CHECK_LEVELNG = 14,
			CHECK_YIELDING = 15,
			CheckBearing = 16,
			CheckConnection = 17,
			CheckToAISC = 18,
			CheckToDnv = 19,
			CheckToEC = 20,
			Combine = 21,
			DR = 22,
			DeformationsAndStiffnessEvaluation = 23,
			EPS = 24,
			EmpiricStiffness = 25,
			EmpiricStiffnessUkk = 26,
			EvaluationOfCapacity = 27,
			FAT = 28,
			Frame = 29,
			GMNA = 30,
			LIMIT_CHECK = 31,
			LINEAR_ANALYSIS = 32,
			MaxCapacity = 33,
			MaximumCapacity = 34,
			MemberEquilibrium = 35,
			MultiStageCapacity = 36,
			MultiStageCapacityDesign = 37,
			MultiStageDesign = 38,
			MultiStageStiffness = 39,
			OnlyBeamResistance = 40,
			PlasticAnalysis = 41,
			SEISMIC = 42,
			ST = 43,
			Spine = 44,
			Standard = 45,
			Stiffness = 46,
			StiffnessEvaluation = 47,
			StiffnessSemiRigid = 48,
			Stress = 49,
			StressRigid = 50,
			StressSemiRigid = 51,
			TotalCapacity = 52,
			ULS = 53,
			UnitY = 54,
			UnitYZ = 55,
			UnitZ = 56,
			eCapacity = 57,
			eOptimal = 58,
			eStressStrain = 59,
			ResistanceOfJoint = 60
		}

		/// <summary>
		/// Overwrites the target's members with the source's, ConnectionID included. Both arguments
		/// must be non-null.
		/// </summary>
		public static void Copy(ConnectionHeaderData from, ConnectionHeaderData to)
		{
			to.ConnectionID = from.ConnectionID;
			to.Name = from.Name;
			to.Description = from.Description;
			to.Is3D = from.Is3D;
			to.Weight = from.Weight;
			to.IsChecked = from.IsChecked;
			to.IsExternal = from.IsExternal;
			to.IsBolted = from.IsBolted;
			to.IsReportON = from.IsReportON;
			to.AnalysisCheck = from.AnalysisCheck;
			to.CheckEquilibrium = from.CheckEquilibrium;
			to.PercentageLoad = from.PercentageLoad;
			to.DefaultMaterialID = from.DefaultMaterialID;
			to.DesignSubcode = from.DesignSubcode;
			to.DesignCode = from.DesignCode;
			to.ReportCommentary = from.ReportCommentary;
			to.NodeId = from.NodeId;
		}

		/// <summary>
		/// Returns false at the first member that differs. With withoutID at its default of true,
		/// ConnectionID is skipped, so a copy carrying another ID still counts as equal. Weight is
		/// compared with !=, so a NaN weight never matches. Strings compare by value. A null
		/// argument throws NullReferenceException.
		/// </summary>
		public static bool IsEqual(ConnectionHeaderData dt1, ConnectionHeaderData dt2, bool withoutID = true)
		{
			if (dt1.Weight != dt2.Weight)
			{
				return false;
			}
			// This is a nullable comparison: null differs from both true and false.
			if (dt1.IsChecked != dt2.IsChecked)
			{
				return false;
			}
			if (dt1.IsBolted != dt2.IsBolted)
			{
				return false;
			}
			if (dt1.Name != dt2.Name)
			{
				return false;
			}
			if (dt1.Description != dt2.Description)
			{
				return false;
			}
			if (dt1.Is3D != dt2.Is3D)
			{
				return false;
			}
			if (dt1.IsExternal != dt2.IsExternal)
			{
				return false;
			}
			if (dt1.IsReportON != dt2.IsReportON)
			{
				return false;
			}
			if (dt1.AnalysisCheck != dt2.AnalysisCheck)
			{
				return false;
			}
			if (dt1.CheckEquilibrium != dt2.CheckEquilibrium)
			{
				return false;
			}
			if (dt1.PercentageLoad != dt2.PercentageLoad)
			{
				return false;
			}
			if (dt1.DesignSubcode != dt2.DesignSubcode)
			{
				return false;
			}
			if (dt1.ReportCommentary != dt2.ReportCommentary)
			{
				return false;
			}
			if (!withoutID)
			{
				if (dt1.ConnectionID != dt2.ConnectionID)
				{
					return false;
				}
			}
			return true;
		}
	}

	//---------------------------------------------------------------------------------------------

	[DataContract]
	public class ConnectionDrawingSetup
	{
		[DataMember]
		public TaskIdent ActualTaskID { get; set; }
		[DataMember]
		public TaskIdent ActualViewType { get; set; }
		[DataMember]
		public eSelectedPresentation SelectedPresentation { get; set; }
		[DataMember]
		public eConnectionTransparency Transparency { get; set; }
		[DataMember]
		public bool AnalysisModelDeformed { get; set; }

		[DataMember]
		public bool DrawMesh { get; set; }

		[DataMember]
		public bool DrawBeamLCS { get; set; }

		[DataMember]
		public bool AnalysisResultsReady { get; set; }

		[DataMember]
		public bool BucklingAnalysisResultsReady { get; set; }

		[DataMember]
		public double DeformationIncrease { get; set; }

		[DataMember]
		public eResultNodesElements ResultNodesElements { get; set; }

		[DataMember]
		public eSceneView SceneView { get; set; }
		[DataMember]
		public bool PerspectiveProjection { get; set; }
		[DataMember]
		public bool DisplayLoad { get; set; }
		[DataMember]
		public int ActualIdLoadCase { get; set; }
		[DataMember]
		public int ActualBeamId { get; set; }
		[DataMember]
		public int ActualIdOfLoadEffect { get; set; }
		[DataMember]
		public int ActualIdOfOPCommand { get; set; }
		[DataMember]
		public int ActualClippingBoxId { get; set; }
		[DataMember]
		public int ActualDissipativeItemId { get; set; }
		[DataMember]
		public eSceneAction SceneAction { get; set; }
		[DataMember]
		public bool BoltForces { get; set; }
		[DataMember]
		public bool DisplayNodeLabel { get; set; }
		[DataMember]
		public bool DisplayMemberLabel { get; set; }
		[DataMember]
		public bool DisplayConnectionLabel { get; set; }
		[DataMember]
		public bool DisplayPlateLabel { get; set; }
		[DataMember]
		public bool IsClippingBox { get; set; }

		[DataMember]
		public PrideZa.Structure.SetupAnalysisType AnalysisType { get; set; }

		/// <summary>
		/// Members not set here keep their type defaults, among them ActualTaskID, ActualViewType,
		/// Transparency, DisplayNodeLabel and DisplayConnectionLabel. DisplayLoad and
		/// DisplayMemberLabel are the only flags that start true. These defaults apply only to
		/// constructed setups, not to deserialized ones.
		/// </summary>
		public ConnectionDrawingSetup()
		{
			SelectedPresentation = eSelectedPresentation.eDefault;
			AnalysisModelDeformed = false;
			DrawMesh = false;
			AnalysisResultsReady = false;
			BucklingAnalysisResultsReady = false;
			DeformationIncrease = 10.0;
			ResultNodesElements = eResultNodesElements.eNodes;
			DisplayLoad = true;
			ActualIdLoadCase = 0;
			SceneAction = eSceneAction.defaultAction;
			BoltForces = false;
			ActualBeamId = 0;
			SceneView = eSceneView.axo;
			PerspectiveProjection = false;
			DisplayMemberLabel = true;
			DisplayPlateLabel = false;
			DrawBeamLCS = false;
			ActualClippingBoxId = 0;
			IsClippingBox = false;

			// Each setup gets its own SetupAnalysisType object, so changing one setup's analysis
			// type does not affect another.
			AnalysisType = new PrideZa.Structure.SetupAnalysisType
			{
				AnalysisType = AnalysisModel.SolverAnalysisType.Linear,
				ModelType = PrideZa.Structure.StructureModelType._3D,
			};
		}

		/// <summary>The scene view and transparency that a new setup starts with (the constructor's).</summary>
		public static eSceneView PropertyDefaultSceneView => new ConnectionDrawingSetup().SceneView;

		/// <summary>
		/// Each read constructs a whole setup, AnalysisType included. Because the constructor never
		/// assigns Transparency, the result is the enum's zero value.
		/// </summary>
		public static eConnectionTransparency PropertyDefaultsTransparency => new ConnectionDrawingSetup().Transparency;
	}
}
