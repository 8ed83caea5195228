/*
 * Manages the finite-element side of one connection item: it turns active load effects into
 * calculation cases keyed by load id, derives one solver input path per case under the project's
 * Archiv folder, and reports whether solver results exist for those cases. Initialize must run
 * first. It creates the main and stiffness analysis models, the result settings and a result
 * manager, and it also runs lazily when ResultManagerFEM is read while unset.
 * FullRegenerateCalcCases then fills CalcCases and NasPaths, and FullRegenerateResults builds a
 * linear eigenvalue stability model from the main model. Many queries repoint a model's Directory
 * at a case folder as a side effect, and Dispose releases every model and the result manager.
 */
namespace ConModeler.ConnectionPlugIn
{
    using AnalysisModel;
    using AnalysisModelCreator;
    using AnalysisModelCreatorConnection;
    using CI.Common.UnitConverters;
    using CI.Math;
    using GALVENO.Results;
    using GALVENO.Results.Presenter;
    using GALVENO.StructModel.Structure;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using SyneLin.WsLibCssService;
    using PrideZa.Diagnostics;
    using PrideZa.License;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// ConItemFEM
    /// </summary>
    public class ConItemFEM : IConItemFEM, IDisposable
    {
        /// <summary>
        /// File name passed to the ConnectionEditorAnalysis path helpers when the derived
        /// stiffness, stability, total and capacity paths are listed for deletion.
        /// </summary>
        private const string SolverFileName = "SolverFile";

        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call releases nothing again.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Calculation cases keyed by the Id of the LoadEffectData they came from; NasPaths uses
        /// the same keys.
        /// </summary>
        private Dictionary<int, ConnectionCalcCase> calcCases;

        private IConItemModel conItemModel;

        /// <summary>
        /// Maps each calculation case key to the full path of its ".nas" solver input file. The
        /// folder part of each path is what gets deleted and what models are repointed to.
        /// </summary>
        private IDictionary<int, string> nasPaths;

        private IAnalysisModel analysisModel;

        private IAnalysisModel analysisModelStiffness;

        private IAnalysisModel analysisModelStability;

        private IAnalysisModel analysisModelTotal;

        /// <summary>
        /// Stays null until Initialize runs. Reading the public property while it is null runs
        /// Initialize.
        /// </summary>
        private ISolverResultManager resultManagerFEM;

        /// <summary>
        /// Created by Initialize with member-oriented 2D result settings; null before that.
        /// </summary>
        private IResultsData resultData;

        /// <summary>
        /// Filled by FullRegenerateResults with the struct members the analysis dispatcher created
        /// for the current connection and main model.
        /// </summary>
        private IList<IMember2D> structMembers2D;

        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ConModeler.ConnectionPlugIn.ConItemFEM");

        /// <summary>
        /// Initializes a new instance of the <see cref="ConItemFEM" /> class.
        /// </summary>
        /// <param name="connItemPersitence">connection between IConnEditorItem and FEMSolve<![CDATA[<T>]]> like HXXX and ANA</param>
        /// <param name="conItemModel">conItemModel</param>
        public ConItemFEM(IConnItemPersitence connItemPersitence, IConItemModel conItemModel)
        {
            this.ConnItemPersitence = connItemPersitence;
            this.ConItemModel = conItemModel;
            // Cases and paths start empty, while the analysis models, result manager and results
            // data stay null until Initialize runs.
            this.calcCases = new Dictionary<int, ConnectionCalcCase>();
            this.NasPaths = new Dictionary<int, string>();
        }

        /// <summary>
        /// Gets CalcCases
        /// </summary>
        public Dictionary<int, ConnectionCalcCase> CalcCases
        {
            get
            {
                return this.calcCases;
            }
        }

        /// <summary>
        /// Gets or sets StructMembers2D
        /// </summary>
        public IList<IMember2D> StructMembers2D
        {
            get
            {
                return this.structMembers2D;
            }
            set
            {
                this.structMembers2D = value;
            }
        }

        /// <summary>
        /// Gets or sets NasPaths
        /// </summary>
        public IDictionary<int, string> NasPaths
        {
            get
            {
                return this.nasPaths;
            }

            set
            {
                this.nasPaths = value;
            }
        }

        /// <summary>
        /// Gets or sets ResultManagerFEM
        /// </summary>
        public ISolverResultManager ResultManagerFEM
        {
            get
            {
                // Lazy creation has wide side effects: Initialize replaces AnalysisModel and
                // AnalysisModelStiffness, creates new ResultsData and resets NasPaths to an empty
                // dictionary. Reading this property on a fresh instance therefore discards any
                // paths set before.
                if (this.resultManagerFEM == null)
                {
                    this.Initialize();
                }

                return this.resultManagerFEM;
            }

            private set
            {
                this.resultManagerFEM = value;
            }
        }

        /// <summary>
        /// Gets or sets AnalysisModel
        /// </summary>
        public IAnalysisModel AnalysisModel
        {
            get
            {
                return this.analysisModel;
            }

            set
            {
                this.analysisModel = value;
            }
        }

        /// <summary>
        /// Gets or sets AnalysisModelStability
        /// </summary>
        public IAnalysisModel AnalysisModelStability
        {
            get
            {
                return this.analysisModelStability;
            }

            set
            {
                this.analysisModelStability = value;
            }
        }

        /// <summary>
        /// Gets or sets AnalysisModelTotal
        /// </summary>
        public IAnalysisModel AnalysisModelTotal
        {
            get
            {
                return this.analysisModelTotal;
            }

            set
            {
                this.analysisModelTotal = value;
            }
        }

        /// <summary>
        /// Gets or sets AnalysisModelStiffness
        /// </summary>
        public IAnalysisModel AnalysisModelStiffness
        {
            get
            {
                return this.analysisModelStiffness;
            }

            set
            {
                this.analysisModelStiffness = value;
            }
        }

        /// <summary>
        /// Supplies the workspace data (header, loads, forces), the analysis setup, the project
        /// root folder and the connection id used throughout.
        /// </summary>
        private IConnItemPersitence ConnItemPersitence { get; set; }

        private IConItemModel ConItemModel
        {
            get
            {
                return this.conItemModel;
            }

            set
            {
                this.conItemModel = value;
            }
        }

        private IConnectionModel ConnectionModel
        {
            get
            {
                // Reads through ConItemModel, so it throws a NullReferenceException if the
                // constructor was given a null model.
                return this.ConItemModel.ConnectionModel;
            }
        }

        /// <summary>
        /// Gets or sets ResultsData
        /// </summary>
        public IResultsData ResultsData
        {
            get
            {
                // Null until Initialize has run; only Initialize assigns it.
                return this.resultData;
            }

            private set
            {
                this.resultData = value;
            }
        }

        /// <summary>
        /// Is stiffness evaluation
        /// </summary>
        /// <returns>true or false</returns>
        public bool IsStiffnessEvaluation()
        {
            // True only when the header asks for a stiffness check and the advanced module is
            // available as well; either condition alone gives false. The two methods below follow
            // the same pattern for their check types.
            return this.ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness &&
                ConnEditorItemsTools.IsAdvancedModuleAvailable();
        }

        /// <summary>
        /// Is total evaluation
        /// </summary>
        /// <returns>true or false</returns>
        public bool IsTotalCapacityEvaluation()
        {
            return this.ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eTotalCapacity &&
                ConnEditorItemsTools.IsAdvancedModuleAvailable();
        }

        /// <summary>
        /// IsMaxCapacityEvaluation
        /// </summary>
        /// <returns>true or false</returns>
        public bool IsMaxCapacityEvaluation()
        {
            return this.ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eMaxCapacity &&
                ConnEditorItemsTools.IsAdvancedModuleAvailable();
        }

        /// <summary>
        /// FullRegenerateCalcCases
        /// </summary>
        public void FullRegenerateCalcCases()
        {
            this.CalcCases.Clear();

            // sap calcount
            bool isMaxcapacity = this.IsMaxCapacityEvaluation();
            // The comparisons group as IsActive && ((Purpose == MaxCapacityCalculation) ==
            // isMaxcapacity). In max capacity mode this keeps only active max-capacity loads, and
            // in any other mode it keeps only active loads with a different purpose.
            var okSaps = this.ConnItemPersitence.DataWs.Loads.Values.Where(l => l.IsActive && l.Purpose == LoadEffectData.ePurpose.MaxCapacityCalculation == isMaxcapacity);
            // When loads are given as percentages, each case is built from ForcesPercentage and
            // then converted to real forces. Otherwise it is built directly from Forces.
            if (this.ConnItemPersitence.DataWs.HeaderData.PercentageLoad)
            {
                // Computed once and reused for every segment of every case, because it depends
                // only on the analysis setup and the header.
                double fyFactor = ConnectionSetupHelper.GetMaterialFyFactor(
                    this.ConnItemPersitence.ConnectionAnalysisSetup,
                    this.ConnItemPersitence.DataWs.HeaderData);
                foreach (LoadEffectData okSap in okSaps)
                {
                    ConnectionCalcCase calcCase = okSap.ToCM(
                        this.ConItemModel.ConnectionModel,
                        this.ConnItemPersitence.DataWs.ForcesPercentage);
                    // ToCM may return null for a load; such loads produce no case and no solver
                    // path.
                    if (calcCase != null)
                    {
                        // calculate the percentage value from the percentage plastic area according to the forces
                        foreach (InternalForceOnSegmentData forceOnSegment in calcCase.ForcesOnSegments)
                        {
                            // Only segments whose beam id exists in the connection model are
                            // converted. A segment whose beam is not found keeps its raw
                            // percentage values.
                            if (this.ConnectionModel.Beams.TryGetValue(forceOnSegment.BeamSegmentId, out IConnectedBeam beam))
                            {
                                var force = AnalysisModelCreatorOperations.CalculatePercentage(forceOnSegment, beam, fyFactor);
                                forceOnSegment.N = force.N;
                                forceOnSegment.Qy = force.Qy;
                                forceOnSegment.Qz = force.Qz;
                                forceOnSegment.Mx = force.Mx;
                                forceOnSegment.My = force.My;
                                forceOnSegment.Mz = force.Mz;
                            }
                        }

                        // Dictionary.Add throws if two kept loads share the same Id.
                        this.CalcCases.Add(okSap.Id, calcCase);
                    }
                }
            }
            else
            {
                foreach (LoadEffectData okSap in okSaps)
                {
                    var calcCase = okSap.ToCM(
                        this.ConItemModel.ConnectionModel,
                        this.ConnItemPersitence.DataWs.Forces);
                    if (calcCase != null)
                    {
                        this.CalcCases.Add(okSap.Id, calcCase);
                    }
                }
            }

            // Rebuilding the paths here keeps NasPaths keyed exactly like the new CalcCases. It
            // requires Initialize to have created the main analysis model.
            this.CreateNasPaths();
        }

        /// <summary>
        /// obtains the max forces.
        /// </summary>
        /// <returns>
        /// A list containing internal forces for the connected beams.
        /// </returns>
        public List<InternalForcesData> CalcResistances()
        {
            var max = new List<InternalForcesData>();

            // The same yield-strength factor used for percentage loads, so resistances and
            // converted percentages stay consistent.
            double fyFactor = ConnectionSetupHelper.GetMaterialFyFactor(
                this.ConnItemPersitence.ConnectionAnalysisSetup,
                this.ConnItemPersitence.DataWs.HeaderData);

            foreach (var beam in this.ConItemModel.ConnectionModel.Beams)
            {
                // Passes the value 1 for every component except Mx, so the result is the per-beam
                // scale that CalculatePercentage applies to a unit input for each component.
                var force = AnalysisModelCreatorOperations.CalculatePercentage(
                    new InternalForceOnSegmentData()
                    {
                        N = 1d,
                        Qy = 1d,
                        Qz = 1d,
                        Mx = 0d,
                        My = 1d,
                        Mz = 1d
                    },
                    beam.Value,
                    fyFactor);

                // Negative results are clamped to 0 and Mx is always 0. One entry is produced per
                // connected beam, in the model's enumeration order.
                var f = new InternalForcesData()
                {
                    N = Math.Max(0, force.N),
                    Vy = Math.Max(0, force.Qy),
                    Vz = Math.Max(0, force.Qz),
                    Mx = 0,
                    My = Math.Max(0, force.My),
                    Mz = Math.Max(0, force.Mz),
                    BeamId = beam.Value.Id
                };
                max.Add(f);
            }

            return max;
        }

        public double GetCapacityDesignPropertyMy()
        {
            // Returns 0 when no beam qualifies as the analysed member, because the private
            // overload returns 0 for a null beam.
            return GetCapacityDesignPropertyMy(GetAnalysedMember());
        }

        public IConnectedBeam GetAnalysedMember()
        {
            // Returns the first non-bearing beam in the dictionary's enumeration order. If the
            // model is empty or every beam is bearing, the result is null.
            foreach (var beam in ConnectionModel.Beams)
            {
                if (!beam.Value.IsBearingMember)
                {
                    return beam.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Deletes calc data
        /// </summary>
        public void DeleteResults()
        {
            ideaLogger.LogDebug($"Deleting results.");
            // Without a result manager no model is cleared and no folder is deleted, but
            // DeleteResultsTotal is still called at the end.
            if (resultManagerFEM == null)
            {
                ideaLogger.LogWarning("DeleteResults() resultManagerFEM not set");
            }
            else
            {
                // Deletes the folder of every case's main solver file, then clears the main model.
                foreach (var nasPath in NasPaths)
                {
                    this.resultManagerFEM.DeleteResults(Path.GetDirectoryName(nasPath.Value));
                }

                if (this.AnalysisModel != null)
                {
                    this.AnalysisModel.Clear();
                }

                // The stiffness result folders and both capacity-limit result sets are removed
                // only when a stiffness model exists.
                if (this.AnalysisModelStiffness != null)
                {
                    foreach (var nasPathStiffness in ConnectionEditorAnalysis.GetNasPathStiffness(this.NasPaths, SolverFileName))
                    {
                        this.resultManagerFEM.DeleteResults(Path.GetDirectoryName(nasPathStiffness.Value));
                    }

                    this.AnalysisModelStiffness.Clear();

                    // Both capacity limits are deleted here. DeleteResultsCapacity itself requires
                    // AnalysisModel to be non-null.
                    this.DeleteResultsCapacity(ConnectionEditorAnalysis.CapacityLimit.Capacity05);
                    this.DeleteResultsCapacity(ConnectionEditorAnalysis.CapacityLimit.Capacity15);
                }

                if (this.AnalysisModelStability != null)
                {
                    foreach (var nasPathStability in ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, SolverFileName))
                    {
                        this.resultManagerFEM.DeleteResults(Path.GetDirectoryName(nasPathStability.Value));
                    }

                    // The stability model gets ClearMaps, not the Clear call used for the other
                    // models.
                    this.AnalysisModelStability.ClearMaps();
                }
            }

            // Total-capacity results are handled by their own method, which does nothing when
            // AnalysisModelTotal is null.
            this.DeleteResultsTotal();
        }

        private ConnectionCalcCase CreateMaxCapacityCase(int lcId)
        {
            // Builds a case named "CD" for the given id. It holds at most one force on a segment:
            // the capacity design moment My at the beginning of the analysed member.
            var calcCase = new ConnectionCalcCase
            {
                Name = "CD",
                Model = this.ConnectionModel,
                Id = lcId
            };

            IConnectedBeam beam = this.GetAnalysedMember();

            if (beam != null)
            {
                _ = ConnectionSetupHelper.GetMaterialFyFactor(
                    this.ConnItemPersitence.ConnectionAnalysisSetup,
                    this.ConnItemPersitence.DataWs.HeaderData);
                // Only My is set; every other component stays at the default value of
                // InternalForceOnSegmentData.
                InternalForceOnSegmentData forceOnSegment = new InternalForceOnSegmentData()
                {
                    BeamSegmentId = beam.Id,
                    My = this.GetCapacityDesignPropertyMy(beam),
                    Position = InternalForceOnSegmentData.ForcePosition.Beginning,
                };

                calcCase.ForcesOnSegments.Add(forceOnSegment);
            }

            return calcCase;
        }

        private double GetCapacityDesignPropertyMy(IConnectedBeam beam)
        {
            // A null beam yields 0 without creating a code bridge, so AnalysisModel is not touched
            // in that case.
            double result = 0;
            if (beam != null)
            {
                const double BeamFactor = 1;

                // Starts from the beam's Mpl value. Multiplying by BeamFactor = 1 leaves it
                // unchanged.
                result = AnalysisModelCreatorOperations.Mpl(beam, 4);
                result *= BeamFactor;

                ICodeBridge codeBridge = this.CreateCodeBridge();
                // If the beam belongs to a dissipative zone whose Setting is a
                // DissipativeZoneSetting, that setting is passed on. Otherwise null is passed.
                IDissipativeZone dz = this.ConnectionModel.DissipativeZones.Values.FirstOrDefault(o => o.DissipativeParts.Contains(beam));
                DissipativeZoneSetting setting = null;
                DissipativeZoneSetting dzSetting = dz?.Setting as DissipativeZoneSetting;
                if (dzSetting != null)
                {
                    setting = dzSetting;
                }

                // The coefficient depends on the material of the first cross-section component
                // only. Example: an Mpl of 100 with a coefficient of 1.1 gives 110.
                double factCap = codeBridge.CapacityCoefficient(beam.CrossSection.Components.Items[0].Material, true, setting);
                // CreateCodeBridge reads analysisModel.MeshSetupData, so this path needs
                // Initialize to have run.
                result *= factCap;
            }

            return result;
        }

        private ICodeBridge CreateCodeBridge()
        {
            // Each bridge is chosen by the header's design code and built from the main model's
            // mesh setup.
            if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.ersAus)
            {
                return new CodeBridgeAUS(this.analysisModel.MeshSetupData);
            }

            if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.ersCAN)
            {
                return new CodeBridgeCAN(this.analysisModel.MeshSetupData);
            }

            if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.ersAISC_LRFD)
            {
                return new CodeBridgeAISC(this.analysisModel.MeshSetupData);
            }

            if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.ersSNIP)
            {
                return new CodeBridgeRUS(this.analysisModel.MeshSetupData);
            }

            if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.ersGB)
            {
                return new CodeBridgeCHN(this.analysisModel.MeshSetupData);
            }

            if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.ersSP)
            {
                return new CodeBridgeIND(this.analysisModel.MeshSetupData);
            }

            if (this.ConnItemPersitence.DataWs.HeaderData.DesignCode == CodeType.ersHK)
            {
                return new CodeBridgeHKG(this.analysisModel.MeshSetupData);
            }
            else
            {
                // Any design code not matched above, including values not listed here, gets the EN
                // bridge.
                return new CodeBridgeEN(this.analysisModel.MeshSetupData);
            }
        }

        private void CreateNasPaths()
        {
            // Existing paths are dropped first, so each key in CalcCases gets exactly one fresh
            // entry.
            this.nasPaths.Clear();

            foreach (var calcCase in this.CalcCases)
            {
                // Each case folder is ProjectPathRoot\Archiv\<connection id>\<case key>. For
                // connection 3 and case 7 the folder ends in Archiv\3\7.
                this.analysisModel.Directory = Path.Combine(
                    this.ConnItemPersitence.ProjectPathRoot,
                    "Archiv",
                    this.ConnItemPersitence.ConnectionID.ToString(),
                    calcCase.Key.ToString());
                // The file name comes from the model after its Directory has been set, so it
                // belongs to this case's folder. After the loop, the main model's Directory is
                // left at the last case's folder.
                string nasPath = this.analysisModel.NameSolverInputFileNoExt + ".nas";
                this.nasPaths.Add(calcCase.Key, nasPath);
            }
        }

        /// <summary>
        /// Implementation of the IDisposable.
        /// </summary>
        public void Dispose()
        {
            // Releases the models and the result manager, then tells the garbage collector no
            // finalization is needed.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Each model and the result manager is disposed only if present and then set to
                // null, so a later null check sees it as gone.
                if (disposing)
                {
                    if (this.AnalysisModel != null)
                    {
                        this.AnalysisModel.Dispose();
                        this.AnalysisModel = null;
                    }

                    if (this.AnalysisModelStiffness != null)
                    {
                        this.AnalysisModelStiffness.Dispose();
                        this.AnalysisModelStiffness = null;
                    }

                    if (this.AnalysisModelTotal != null)
                    {
                        this.AnalysisModelTotal.Dispose();
                        this.AnalysisModelTotal = null;
                    }

                    if (this.AnalysisModelStability != null)
                    {
                        this.AnalysisModelStability.Dispose();
                        this.AnalysisModelStability = null;
                    }

                    if (this.resultManagerFEM != null)
                    {
                        // The null test on the field comes first, so this getter call cannot
                        // trigger Initialize and recreate everything.
                        this.ResultManagerFEM.Dispose();
                        this.ResultManagerFEM = null;
                    }
                }
            }

            // Marks the instance as disposed on every path, including calls with disposing set to
            // false.
            this.disposed = true;
        }

        /// <summary>
        /// DeleteResultsBuckling
        /// </summary>
        public void DeleteResultsBuckling()
        {
            // Same stability cleanup as in DeleteResults, available on its own so buckling results
            // can be discarded without touching the other analyses.
            if (this.AnalysisModelStability != null)
            {
                foreach (var nasPathStability in ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, SolverFileName))
                {
                    this.resultManagerFEM.DeleteResults(Path.GetDirectoryName(nasPathStability.Value));
                }

                this.AnalysisModelStability.ClearMaps();
            }
        }

        /// <summary>
        /// DeleteResultsTotal
        /// </summary>
        public void DeleteResultsTotal()
        {
            // Removes every total-capacity result folder derived from NasPaths, then clears the
            // total model. It does nothing if no total model exists.
            if (this.AnalysisModelTotal != null)
            {
                foreach (var nasPathTotal in ConnectionEditorAnalysis.GetNasPathTotal(this.NasPaths, SolverFileName))
                {
                    this.resultManagerFEM.DeleteResults(Path.GetDirectoryName(nasPathTotal.Value));
                }

                this.AnalysisModelTotal.Clear();
            }
        }

        /// <summary>
        /// DeleteResultsCapacity
        /// </summary>
        /// <param name="capacityLimit">capacityLimit</param>
        public void DeleteResultsCapacity(ConnectionEditorAnalysis.CapacityLimit capacityLimit)
        {
            // Deletes only the folders for the requested capacity limit and leaves the model
            // itself uncleared.
            if (this.AnalysisModel != null)
            {
                foreach (var path in ConnectionEditorAnalysis.GetNasPathCapacity(this.NasPaths, SolverFileName, capacityLimit))
                {
                    this.resultManagerFEM.DeleteResults(Path.GetDirectoryName(path.Value));
                }
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            // A model left over from an earlier run is only logged here; it is replaced without
            // being disposed here.
            if (this.AnalysisModel != null)
            {
                ideaLogger.LogWarning($"AnalysisModel is not disposed");
            }

            if (this.AnalysisModelStiffness != null)
            {
                ideaLogger.LogWarning($"AnalysisModelStiffness is not disposed");
            }

            // Both models live in the connection's Archiv folder. The stiffness model uses its own
            // "AnalysisModelStiffness.dbs" file name.
            this.AnalysisModel = AnalysisModelK2.GetInstance(Path.Combine(
                    this.ConnItemPersitence.ProjectPathRoot,
                    "Archiv",
                    this.ConnItemPersitence.ConnectionID.ToString()));

            this.AnalysisModelStiffness = AnalysisModelK2.GetInstance(Path.Combine(this.ConnItemPersitence.ProjectPathRoot, "Archiv", this.ConnItemPersitence.ConnectionID.ToString()), "AnalysisModelStiffness.dbs");

            // Default display setup: 2D member results at mid location, action direction, critical
            // forces and an undeformed mesh.
            IResultsSettings resultsSettings = new ResultsSettings();
            resultsSettings.TypeResults = TypeResults.F2DMember;
            resultsSettings.ResultsSettingsGlobal = new ResultsSettingsGlobal();
            resultsSettings.ResultsSettingsGlobal.Type2DScene3DScene = Type2DScene3DScene.Scene2D;
            resultsSettings.ResultsSettingsGlobal.Location = Results2DLocation.ResultsMidLocation;
            resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Action;
            resultsSettings.ResultsSettingsGlobal.TypeForces = TypeForces.Critical;
            resultsSettings.ResultsSettingsGlobal.MeshDeformed = false;
            this.resultData = new ResultsData(resultsSettings);

            // Paths are reset because the new main model no longer matches them.
            // FullRegenerateCalcCases rebuilds them.
            this.NasPaths = new Dictionary<int, string>();

            this.ResultManagerFEM = new SolverResultManager();
            // One K2Results instance serves every result type registered below.
            K2Results resultLocation = new K2Results();
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F2DMemberSteel, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F2DMember, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F2DPlate, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F2DPlateSteel, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F2DMesh, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F2DContactMesh, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F2DContactBearingMesh, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F2DContactWeldMesh, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F3DPlate, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F3DPlateSteel, resultLocation);
            this.ResultManagerFEM.RegistreResultsLocation(TypeResults.F3DContactWeldMesh, resultLocation);

            StressConverter stressConverter = new StressConverter();
            // Equivalent stress is the active result property shown after initialization. This
            // line assumes resultData was assigned above.
            resultData.ResultsSettings.ActResultsProp = new ResultsProperty(Properties.Resources.EquivalentStress, Properties.Resources.EquivalentStress, 1, stressConverter, 1, GraphDirection.X);
        }

        /// <summary>
        /// FullRegenerateResults
        /// </summary>
        public void FullRegenerateResults()
        {
            // Runs only when a main model exists and already has nodes, so an empty or missing
            // model leaves the stability model and StructMembers2D unchanged.
            if (this.AnalysisModel != null && this.AnalysisModel.Nodes.Any())
            {
                this.AnalysisModel.AnalysisType = SolverAnalysisType.Linear;
                ConnectionAnalysisDispatch analysis = new ConnectionAnalysisDispatch();
                this.structMembers2D = analysis.GetCreatedStructMembers(this.ConnectionModel, this.AnalysisModel);

                // The stability model is a new model that takes its references from the main model
                // rather than copying its setup.
                this.AnalysisModelStability = new AnalysisModelK2();
                this.AnalysisModelStability.AddReferencies(this.AnalysisModel);
                // Nonlinearity is removed so the eigenvalue run uses a linear version of the main
                // model.
                this.AnalysisModelStability.RemoveNonlinearity();
                this.AnalysisModelStability.AnalysisType =
                    SolverAnalysisType.LinearWithEigenvalues;

                // Spring stiffness is applied to the stability model, not to the main model.
                analysis.SetSpringStiffness(this.ConnectionModel, this.analysisModelStability);
            }
        }

        /// <summary>
        /// GetLoadCase
        /// </summary>
        /// <param name="lcid">load case id</param>
        /// <returns>the load case</returns>
        public ConnectionCalcCase GetLoadCase(int lcid)
        {
            ConnectionCalcCase active = null;

            // Returns the case for the id, or null if no case has that id.
            if (this.CalcCases.TryGetValue(lcid, out active))
            {
                return active;
            }

            return null;
        }

        /// <summary>
        /// GetLcname
        /// </summary>
        /// <param name="lcid">load case id</param>
        /// <returns>load case name</returns>
        public string GetLcname(int lcid)
        {
            var activeSap = this.GetLoadCase(lcid);
            if (activeSap != null)
            {
                return activeSap.Name;
            }

            // Returns an empty name, never null, for an unknown id.
            return string.Empty;
        }

        /// <summary>
        /// GetCalcCases
        /// </summary>
        /// <param name="setup">setup</param>
        /// <returns>the calc case dictionary</returns>
        public IDictionary<int, ConnectionCalcCase> GetCalcCases(CheckSetupData setup)
        {
            IDictionary<int, ConnectionCalcCase> activeSaps = new Dictionary<int, ConnectionCalcCase>();

            // The fatigue check uses at most two cases: the first case in enumeration order plus
            // either the last case or the selected one. Example: cases 1, 2, 3 with no selection
            // give 1 and 3, and a selection of 2 gives 1 and 2. A single case 5 gives only 5.
            if (this.ConnItemPersitence.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFatigue)
            {
                // On an empty dictionary FirstOrDefault gives a null value, so nothing is added.
                var firstReLcase = this.CalcCases.FirstOrDefault();
                if (firstReLcase.Value != null)
                {
                    activeSaps.Add(firstReLcase.Key, firstReLcase.Value);
                }

                if (setup == null || setup.CurrentExtremCaseItemData == 0)
                {
                    // With no cases, LastOrDefault gives key 0 and a null value. That pair is
                    // skipped.
                    var SecondReLcase = this.CalcCases.LastOrDefault();
                    if (SecondReLcase.Value != null && !activeSaps.ContainsKey(SecondReLcase.Key))
                    {
                        activeSaps.Add(SecondReLcase.Key, SecondReLcase.Value);
                    }
                }
                else
                {
                    if (this.CalcCases.TryGetValue(setup.ActualIdLoadCase, out ConnectionCalcCase result))
                    {
                        if (!activeSaps.ContainsKey(setup.ActualIdLoadCase))
                        {
                            activeSaps.Add(setup.ActualIdLoadCase, result);
                        }
                    }
                }
            }
            else
            {
                // With no setup, or with CurrentExtremCaseItemData equal to 0, every case is
                // returned. They are inserted in ascending key order by going through a
                // SortedDictionary first.
                if (setup == null || setup.CurrentExtremCaseItemData == 0)
                {
                    var orderedSaps = new SortedDictionary<int, ConnectionCalcCase>();
                    foreach (var offSap in this.CalcCases)
                    {
                        orderedSaps.Add(offSap.Key, offSap.Value);
                    }

                    foreach (var offSap in orderedSaps)
                    {
                        activeSaps.Add(offSap.Key, offSap.Value);
                    }
                }
                else
                {
                    // Otherwise only the selected load case is returned, and the result is empty
                    // if its id is not a known case.
                    if (this.CalcCases.TryGetValue(setup.ActualIdLoadCase, out ConnectionCalcCase value))
                    {
                        activeSaps.Add(setup.ActualIdLoadCase, value);
                    }
                }
            }

            return activeSaps;
        }

        /// <summary>
        /// Checks that all results for buckling of all load cases have been created.
        /// </summary>
        /// <returns>
        /// Returns True when results for all load cases have been found on the drive.
        /// </returns>
        public bool BucklingAnalysisResultsReadyAll()
        {
            if (this.AnalysisModelStability != null)
            {
                // The stability file name comes from the stability model itself.
                var nasPathBuckling = ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, this.AnalysisModelStability.FileNameNoExt);
                int solverFinish = 0;
                foreach (var nasBuck in nasPathBuckling)
                {
                    // Each check repoints the stability model's Directory, which is left at the
                    // last folder checked.
                    this.AnalysisModelStability.Directory = Path.GetDirectoryName(nasBuck.Value);
                    if (this.AnalysisModelStability.SolverStatus(out _))
                    {
                        solverFinish++;
                    }
                }

                // Counts finished runs against NasPaths.Count. Any case without a finished
                // stability run makes the result false.
                return solverFinish == this.NasPaths.Count;
            }

            return false;
        }

        /// <summary>
        /// BucklingAnalysisResultsReady
        /// </summary>
        /// <param name="actualIdLoadCase">actualIdLoadCase</param>
        /// <returns>true or false</returns>
        public bool BucklingAnalysisResultsReady(int actualIdLoadCase)
        {
            // False when there is no stability model, when the id has no stability path, or when
            // the solver has not finished there.
            if (this.AnalysisModelStability != null && ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, this.AnalysisModelStability.FileNameNoExt).TryGetValue(actualIdLoadCase, out string nasPathBuckling))
            {
                this.AnalysisModelStability.Directory = Path.GetDirectoryName(nasPathBuckling);
                if (this.AnalysisModelStability.SolverStatus(out _))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// AnalysisResultsReady
        /// </summary>
        /// <param name="actualIdLoadCase">actualIdLoadCase</param>
        /// <returns>true or false</returns>
        public bool AnalysisResultsReady(int actualIdLoadCase)
        {
            // An unknown id gives false without touching the model. A known id repoints
            // AnalysisModel.Directory to that case's folder, and it stays there.
            if (this.NasPaths.TryGetValue(actualIdLoadCase, out string nasPath))
            {
                this.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                if (this.AnalysisModel.SolverStatus(out _))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// AnalysisResultsSingularity
        /// </summary>
        /// <param name="actualIdLoadCase">actualIdLoadCase</param>
        /// <returns>true or false</returns>
        public bool AnalysisResultsSingularity(int actualIdLoadCase)
        {
            // Ready results alone are not enough: true only when the finished run stopped because
            // of a singularity.
            if (this.NasPaths.TryGetValue(actualIdLoadCase, out string nasPath))
            {
                this.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
                if (this.AnalysisModel.SolverStatus(out ISolverStatus solverStatus))
                {
                    if (solverStatus.StopReason == StopReasonType.Singularity)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks that all results have been created.
        /// </summary>
        /// <returns>
        /// Returns True when results for all load cases have been found on the drive.
        /// </returns>
        public bool AnalysisResultsReadyAll()
        {
            // Repoints AnalysisModel.Directory to each case folder in turn, leaving it at the last
            // one. It needs AnalysisModel to be set whenever NasPaths has entries.
            int solverFinish = 0;
            foreach (var nasPath in this.NasPaths)
            {
                this.AnalysisModel.Directory = Path.GetDirectoryName(nasPath.Value);
                if (this.AnalysisModel.SolverStatus(out _))
                {
                    solverFinish++;
                }
            }

            // With no paths at all, both counts are 0 and the method returns true.
            return solverFinish == this.NasPaths.Count;
        }

        /// <summary>
        /// SetCalcCaseData
        /// </summary>
        /// <param name="actualIdLoadCase">actualIdLoadCase</param>
        public void SetCalcCaseData(int actualIdLoadCase)
        {
            string nasPath = string.Empty;
            // Points the main model at the selected case's folder so that later reads use that
            // case. An unknown id leaves the Directory unchanged.
            if (this.NasPaths.TryGetValue(actualIdLoadCase, out nasPath))
            {
                this.AnalysisModel.Directory = Path.GetDirectoryName(nasPath);
            }

            // The stability model is repointed only if it exists, and only if the id has a
            // stability path.
            if (this.AnalysisModelStability != null)
            {
                string nasPathBuckling = string.Empty;
                // The stability path here is derived from the main model's FileNameNoExt, while
                // the readiness checks use the stability model's own FileNameNoExt.
                if (ConnectionEditorAnalysis.GetNasPathStability(this.NasPaths, this.AnalysisModel.FileNameNoExt).TryGetValue(actualIdLoadCase, out nasPathBuckling))
                {
                    this.AnalysisModelStability.Directory = Path.GetDirectoryName(nasPathBuckling);
                }
            }
        }
    }
}
