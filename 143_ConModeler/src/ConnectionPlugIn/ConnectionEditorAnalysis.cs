/*
 * Turns a connection model into solver input files for several analysis kinds: stiffness, stress
 * and deformation, stability, capacity and maximum capacity. Each Create method prepares a shared
 * IAnalysisModel through a ConnectionAnalysisDispatch and then loops over the calc cases. For each
 * case it updates the loads, points the model's Directory at a folder under
 * projectPathRoot/Archiv/connectionID/caseId (optionally with a subfolder), makes sure the folder
 * exists, writes the exchange file and records the ".nas" name under the case id. The stability
 * and capacity methods never generate the model themselves; they work on whatever state the given
 * analysisModel already holds. The static GetNasPath helpers rebuild paths that point into the
 * matching subfolder next to each existing path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GALVENO.StructModel.Structure;

// Using CI
using GALVENO.StructModel;
using AnalysisModel;

namespace ConModeler.ConnectionPlugIn
{
	using Service.Tools;
	using AnalysisModelCreator;
	using AnalysisModelCreatorConnection;
	using PrideZa.ConnectionBasicTypes.Data;
	using ModelChecker;
	using MessagesForUser;
	using SyneLin.Connections.Model;
	using SyneLin.WsBase;
	using System.Threading;

	/// <summary>
	/// Object to export models to Analysis exchange file
	/// </summary>
	public class ConnectionEditorAnalysis
	{
		/// <summary>
		/// Together with projectPathRoot, this id forms the root of every per-case directory built
		/// by the SetDirectory overloads.
		/// </summary>
		protected Guid connectionID;
		protected string projectPathRoot;
		protected bool plasticityForStability;

		/// <summary>
		/// These subfolder names sit below the case-id folder. The GetNasPath helpers use the same
		/// names, so renaming one moves both where files are written and where they are looked up.
		/// </summary>
		protected static string StiffnessSubdir { get { return "Stiffness"; } }
		protected static string StabilitySubdir { get { return "Stability"; } }
		protected static string CapacitySubdir { get { return "Capacity"; } }
		protected static string CapacityRdSubdir { get { return "CapacityRd"; } }
		protected static string TotalSubdir { get { return "Total"; } }
		
		public ConnectionEditorAnalysis(Guid connectionID, string projectPathRoot, bool plasticityForStability)
		{
			this.connectionID = connectionID;
			this.projectPathRoot = projectPathRoot;

			this.plasticityForStability = plasticityForStability;
		}

        /// <summary>
        /// Create Nastran models for stiff analysis.
        /// </summary>
        /// <param name="analysisModel">Analysis model to use as template. 
        /// Only used as memory efficient way to create an model instance.</param>
        /// <param name="myCalcCases">Calc cases to solve. Key is calc case id (1, 2, ... 13)</param>
        /// <returns>Export result including names of generated Nastran files</returns>
        public Dictionary<int, string> CreateModelsForStiffAnalysis(IConnectionModel connectionModel, IConnectionModel connectionModelBeams, IAnalysisModel analysisModel, Dictionary<int, ConnectionCalcCase> myCalcCases)
        {
            // The model is cleared at the start and committed only after every case has been
            // written; an exception inside the loop leaves it uncommitted.
            analysisModel.ClearMaps();
            Dictionary<int, string> fileNames = new Dictionary<int, string>();
            AnalysisModelCreator.ConnectionAnalysisDispatch generator = new ConnectionAnalysisDispatch();

            // Passes the enum's default rather than a named analysis type, unlike the plastic
            // path, which passes StressDeformation explicitly.
            generator.CreateStiffnessModel(connectionModel, connectionModelBeams, analysisModel, default(SolverAnalysisType));
            ConnectionAnalysisDispatch.SetReductedLength(analysisModel);

            // Every case overwrites the loads and Directory on the same analysisModel, so the
            // cases are written one after another. After the loop the model holds the last case's
            // state. For example, key 3 writes into root/Archiv/<connectionID>/3/Stiffness.
            foreach (KeyValuePair<int, ConnectionCalcCase> ccase in myCalcCases)
            {
                var aCase = ccase.Value;
                aCase.Model = connectionModel;

                generator.UpdateLoadCapacity(aCase, analysisModel);

                analysisModel.Directory = SetDirectory(ccase.Key, StiffnessSubdir);
                CreateDirectory(analysisModel);

                generator.WriteExchangeFile(analysisModel);

                string fileNoExt = analysisModel.NameSolverInputFileNoExt;
                // The recorded name is whatever the model reports after the write, with ".nas"
                // appended; the directory is not added here.
                string nasName = fileNoExt + ".nas";

                fileNames.Add(ccase.Key, nasName);
            }
            analysisModel.Commit();
            return fileNames;
        }

        /// <summary>
        /// Creates analysis models for stress and deformation analysis to exchange files.
        /// </summary>
        /// <param name="analysisModel">Analysis model to use as template. 
        /// Only used as memory efficient way to create an model instance.</param>
        /// <param name="myCalcCases">Calc cases to solve. Key is calc case id (1, 2, ... 13)</param>
        /// <param name="factors">Factors to scale load. Key is Case id, same as in <see cref="myCalcCases"/> dictionary.</param>
        /// <returns>Export result including names of generated Nastran files</returns>
        public Dictionary<int, string> CreateModelsForPlasticAnalysis(IConnectionModel connectionModel, 
            IAnalysisModel analysisModel, 
            Dictionary<int, ConnectionCalcCase> myCalcCases, 
            IDictionary<int, double> totalFactors, 
            ref IList<IMember2D> structMembers2D,
            CancellationToken cancellationToken)
        {
            // Declared outside the try block so that the finally block can replace the result with
            // null on cancellation.
            Dictionary<int, string> fileNames = new Dictionary<int, string>();
            try
            {
                analysisModel.ClearMaps();                
                AnalysisModelCreator.ConnectionAnalysisDispatch generator = new ConnectionAnalysisDispatch();

                generator.GenerateAnalysModel(connectionModel, analysisModel, SolverAnalysisType.StressDeformation);

                ConnectionAnalysisDispatch.SetFullCondLength(analysisModel);
                generator.SetPlasticWeldsEccentricity(connectionModel, analysisModel);

                TotalCapacityData(connectionModel, analysisModel, generator);

                AnalysisGNL(connectionModel, analysisModel);

                //---get plate baseplate connection
                structMembers2D = generator.GetCreatedStructMembers(connectionModel, analysisModel);
                ConnectionModelChecker.CheckAnalysisModel(analysisModel, structMembers2D);

                foreach (KeyValuePair<int, ConnectionCalcCase> ccase in myCalcCases)
                {
                    // Cancellation is checked only between cases, never during a write. The throw
                    // raises OperationCanceledException, and the finally block then clears the
                    // maps. If cancellation arrives after the last case, no exception is thrown,
                    // but the finally block still nulls fileNames, so the method returns null.
                    if(cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                    }


                    var aCase = ccase.Value;
                    aCase.Model = connectionModel;

                    // A missing id or a null totalFactors gives a factor of 1, leaving that case's
                    // loads unscaled.
                    double factor = CalculateLoadFactor(ccase.Key, totalFactors);

                    generator.UpdateLoad(aCase, analysisModel, factor);
                    // When AnalysisCheck is 3, files go into the Total subfolder; otherwise they
                    // go straight into the case folder.
                    SetAnalysiModelDir(analysisModel, ccase.Key);                    
                    CreateDirectory(analysisModel);

                    generator.WriteExchangeFile(analysisModel);

                    string fileNoExt = analysisModel.NameSolverInputFileNoExt;
                    string nasName = fileNoExt + ".nas";

                    fileNames.Add(ccase.Key, nasName);
                }
                // Undoes the SetPlasticWeldsEccentricity call made before the model checks, and
                // runs only once all cases have been written.
                generator.ResSetPlasticWeldsEccentricity(analysisModel);
            }
            finally
            {
                // Runs on success, on a cancellation throw and on any other exception. Only a
                // requested cancellation discards the maps; every other outcome, including
                // failures, commits the model.
                if (cancellationToken.IsCancellationRequested)
                {
                    analysisModel.ClearMaps();
                    fileNames = null;
                }
                else
                {
                    analysisModel.Commit();
                }
            }

            return fileNames;
        }

        /// <summary>
        /// NlnGeom is reset to false first. It is switched on only when BearingHollow returns true
        /// or the app runs in developer mode, and even then it takes MeshSetupData.AnalysisGNL,
        /// which may itself be false.
        /// </summary>
        void AnalysisGNL(IConnectionModel connectionModel, IAnalysisModel analysisModel)
        {
            analysisModel.NlnGeom = false;
            bool applyGnl = AnalysisModelCreatorOperations.BearingHollow(connectionModel);
            if (SharedAppData.IsAppUserMode(SyneLin.AppUserModeType.Developer))
            {
                applyGnl = true;
            }
            if (applyGnl)
            {
                analysisModel.NlnGeom = analysisModel.MeshSetupData.AnalysisGNL;
            }
        }

        /// <summary>
        /// Looks up a load-scaling factor for one case. For example, with totalFactors {2: 0.8}, id
        /// 2 returns 0.8, while id 5 and a null dictionary both return 1. The initial value of 1 on
        /// the local is overwritten by TryGetValue.
        /// </summary>
        double CalculateLoadFactor(int lcid, IDictionary<int, double> totalFactors)
        {
            if(totalFactors != null)
            {
                double factor = 1;
                if (totalFactors.TryGetValue(lcid, out factor))
                {
                    return factor;
                }
            }
            return 1;
        }

        /// <summary>
        /// Uses the same AnalysisCheck == 3 test as TotalCapacityData, which keeps the
        /// total-capacity settings and the Total folder in step.
        /// </summary>
        void SetAnalysiModelDir(IAnalysisModel analysisModel, int key)
        {
            if(analysisModel.MeshSetupData.AnalysisCheck == 3)
            {
                analysisModel.Directory = SetDirectory(key, TotalSubdir);
            }
            else
            {
                analysisModel.Directory = SetDirectory(key);
            }            
        }

        /// <summary>
        /// Does nothing unless AnalysisCheck is 3. It is called before the case loop, so every
        /// per-case load update runs on a model that already carries the total-capacity limits.
        /// </summary>
        void TotalCapacityData(IConnectionModel connectionModel, IAnalysisModel analysisModel, AnalysisModelCreator.ConnectionAnalysisDispatch gen)
        {
            if (analysisModel.MeshSetupData.AnalysisCheck == 3)
            {

                gen.UpdateForTotalCapacity(analysisModel);
                gen.UpdateLimits(analysisModel, true);
            }
        }

        /// <summary>
        /// Builds a separate stability model that references analysisModel, strips its
        /// nonlinearity, applies spring stiffness and reduced lengths, and switches it to stability
        /// analysis with eigenvalue settings. Each case then gets its loads at factor 1 plus a
        /// buckling subcase on that same model. Names are added to the caller's res, so an id
        /// already present there throws an ArgumentException.
        /// </summary>
        public void CreateModelsForStabilAnalysis(IConnectionModel connectionModel, IAnalysisModel analysisModel, IAnalysisModel analysisModelStability, 
            Dictionary<int, ConnectionCalcCase> myCalcCases, IDictionary<int, string> res, ref IList<IMember2D> structMembers2D)
        {
            AnalysisModelCreator.ConnectionAnalysisDispatch gen = new ConnectionAnalysisDispatch();

            // The eccentricity is set and later reset on analysisModel, not on the stability
            // model, so it brackets the AddReferencies step that copies from it.
            gen.SetPlasticWeldsEccentricity(connectionModel, analysisModel);

            analysisModelStability.ClearMaps();
            analysisModelStability.AddReferencies(analysisModel);
            analysisModelStability.RemoveNonlinearity();

            gen.SetSpringStiffness(connectionModel, analysisModelStability);

            ConnectionAnalysisDispatch.SetReductedLength(analysisModelStability);

            // set anallysis type to buckling
            analysisModelStability.AnalysisType = SolverAnalysisType.Stability;

            // set eigenvalue
            gen.SetEigb(analysisModelStability, null);

            foreach (KeyValuePair<int, ConnectionCalcCase> ccase in myCalcCases)
            {
                var aCase = ccase.Value;
                aCase.Model = connectionModel;

                gen.UpdateLoad(aCase, analysisModelStability, 1);

                // add another buckling load case
                gen.AddBucklingSubCase(analysisModelStability);

                analysisModelStability.Directory = SetDirectory(ccase.Key, StabilitySubdir);
                CreateDirectory(analysisModelStability);

                gen.WriteExchangeFile(analysisModelStability);

                string fileNoExt = analysisModelStability.NameSolverInputFileNoExt;
                string nasName = fileNoExt + ".nas";

                res.Add(ccase.Key, nasName);
            }
            gen.ResSetPlasticWeldsEccentricity(analysisModel);
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders, so the Archiv and
        /// connection-id levels appear on the first write.
        /// </summary>
        private void CreateDirectory(IAnalysisModel analysisModel)
        {
            if (!Directory.Exists(analysisModel.Directory))
            {
                Directory.CreateDirectory(analysisModel.Directory);
            }
        }

        /// <summary>
        /// Gives root/Archiv/&lt;connectionID&gt;/&lt;lc&gt;, the folder that max-capacity files
        /// and non-total plastic files share.
        /// </summary>
        private string SetDirectory(int lc)
        {
            return (Path.Combine(projectPathRoot, "Archiv", connectionID.ToString(), lc.ToString()));
        }

        /// <summary>
        /// Gives root/Archiv/&lt;connectionID&gt;/&lt;lc&gt;/&lt;subdir&gt;, for example
        /// .../7/Stability for case 7.
        /// </summary>
        private string SetDirectory(int lc, string subdir)
        {
            return (Path.Combine(projectPathRoot, "Archiv", connectionID.ToString(), lc.ToString(), subdir));
        }

        /// <summary>
        /// Keeps each path's directory, replaces the file with the given stem and inserts the
        /// Stiffness folder. For example, .../4/model.nas with "stiff" becomes
        /// .../4/Stiffness/stiff.nas. Keys are copied unchanged.
        /// </summary>
        public static IDictionary<int, string> GetNasPathStiffness(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            IDictionary<int, string> resNasPaths = new Dictionary<int, string>(nasPaths.Count);
            foreach(var pair in nasPaths)
            {
                string nasPath = System.IO.Path.Combine(Path.GetDirectoryName(pair.Value), StiffnessSubdir, fileNameNoExt + ".nas");
                resNasPaths.Add(pair.Key, nasPath);
            }

            return resNasPaths;
        }

        /// <summary>
        /// Same rebuild as GetNasPathStiffness, but pointing at the Stability subfolder that
        /// CreateModelsForStabilAnalysis writes into.
        /// </summary>
        public static IDictionary<int, string> GetNasPathStability(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            IDictionary<int, string> resNasPaths = new Dictionary<int, string>(nasPaths.Count);
            foreach(var pair in nasPaths)
            {
                string nasPath = Path.Combine(Path.GetDirectoryName(pair.Value), StabilitySubdir, fileNameNoExt + ".nas");
                resNasPaths.Add(pair.Key, nasPath);
            }

            return resNasPaths;
        }

        /// <summary>
        /// Same rebuild, pointing at the Total subfolder that the plastic path uses when
        /// AnalysisCheck is 3.
        /// </summary>
        public static IDictionary<int, string> GetNasPathTotal(IDictionary<int, string> nasPaths, string fileNameNoExt)
        {
            IDictionary<int, string> resNasPaths = new Dictionary<int, string>(nasPaths.Count);
            foreach (var pair in nasPaths)
            {
                string nasPath = Path.Combine(Path.GetDirectoryName(pair.Value), TotalSubdir, fileNameNoExt + ".nas");
                resNasPaths.Add(pair.Key, nasPath);
            }

            return resNasPaths;
        }

        /// <summary>
        /// Capacity05 maps to CapacityRd; every other limit maps to Capacity. Writers and readers
        /// both call this, so both agree on the folder.
        /// </summary>
        internal static string CapacitySubDirectory(CapacityLimit capacityLimit)
        {
            string s = ConnectionEditorAnalysis.CapacitySubdir;
            if (capacityLimit == CapacityLimit.Capacity05)
                s = ConnectionEditorAnalysis.CapacityRdSubdir;
            return s;
        }

        /// <summary>
        /// Returns 3.0 for every limit except Capacity05, which gets 1.0; the value is passed to
        /// UpdateForStiffness before any case is written.
        /// </summary>
        internal static double CapacityFactor(CapacityLimit capacityLimit)
        {
            double factor = 3.0;
            if (capacityLimit == CapacityLimit.Capacity05)
                factor = 1.0;
            return factor;
        }

        /// <summary>
        /// Picks the subfolder through CapacitySubDirectory, so these paths match the folders
        /// CreateModelsForCapacityAnalysis writes for the same limit.
        /// </summary>
        public static IDictionary<int, string> GetNasPathCapacity(IDictionary<int, string> nasPaths, string fileNameNoExt, CapacityLimit capacityLimit)
        {
            string subDirectory = CapacitySubDirectory(capacityLimit);

            IDictionary<int, string> resNasPaths = new Dictionary<int, string>(nasPaths.Count);
            foreach(var pair in nasPaths)
            {
                string nasPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(pair.Value), subDirectory, fileNameNoExt + ".nas");
                resNasPaths.Add(pair.Key, nasPath);
            }
            
            return resNasPaths;
        }

        /// <summary>
        /// Neither clears nor commits analysisModel; it reuses the model as the caller left it.
        /// Names are added to the caller's nasPathc, and an id already present there throws.
        /// </summary>
        public void CreateModelsForCapacityAnalysis(IConnectionModel connectionModel, 
            IAnalysisModel analysisModel, 
            Dictionary<int, ConnectionCalcCase> myCalcCases, 
            IDictionary<int, string> nasPathc, CapacityLimit capacityLimit, 
            ref IList<IMember2D> structMembers2D)
        {
            AnalysisModelCreator.ConnectionAnalysisDispatch gen = new ConnectionAnalysisDispatch();

            gen.SetPlasticWeldsEccentricity(connectionModel, analysisModel);

            double capaticyFactor = CapacityFactor(capacityLimit);
            gen.UpdateForStiffness(analysisModel, capaticyFactor);

            string subDirectory = CapacitySubDirectory(capacityLimit);

            // Limits are updated only for Capacity05, using the mesh setup's StopAtLimitStrain
            // setting; Capacity15 keeps the limits already on the model.
            if (capacityLimit == CapacityLimit.Capacity05)
            {
                gen.UpdateLimits(analysisModel, analysisModel.MeshSetupData.StopAtLimitStrain);
            }

            foreach (KeyValuePair<int, ConnectionCalcCase> ccase in myCalcCases)
            {
                var aCase = ccase.Value;
                aCase.Model = connectionModel;

                // UpdateFmax runs after UpdateLoadCapacity for each case, so both act on that
                // case's loads before the write.
                gen.UpdateLoadCapacity(aCase, analysisModel);
                gen.UpdateFmax(aCase, analysisModel, connectionModel);

                analysisModel.Directory = SetDirectory(ccase.Key, subDirectory);
                CreateDirectory(analysisModel);

                gen.WriteExchangeFile(analysisModel);

                string fileNoExt = analysisModel.NameSolverInputFileNoExt;
                string nasName = fileNoExt + ".nas";

                nasPathc.Add(ccase.Key, nasName);
            }
            gen.ResSetPlasticWeldsEccentricity(analysisModel);
        }

        /// <summary>
        /// Creates Nastran files for max resistance analyses.
        /// </summary>
        /// <param name="analysisModel">Analysis model to use as template. 
        /// Only used as memory efficient way to create an model instance.</param>
        /// <param name="myCalcCases">Calc cases to solve. Key is calc case id (1, 2, ... 13)</param>
        /// <returns>Export result including names of generated Nastran files</returns>
        public IDictionary<int, string> CreateModelsForMaxCapacity(IConnectionModel connectionModel, 
            IAnalysisModel analysisModel, 
            Dictionary<int, ConnectionCalcCase> myCalcCases,
            IConnectionSetup connectionSetup,            
            ref IList<IMember2D> structMembers2D)
        {
            // Follows the plastic path's set-up without the total-capacity settings,
            // nonlinear-geometry handling, load factors or cancellation. Every case is written at
            // factor 1 straight into its case folder.
            analysisModel.ClearMaps();
            Dictionary<int, string> fileNames = new Dictionary<int, string>();
            AnalysisModelCreator.ConnectionAnalysisDispatch generator = new ConnectionAnalysisDispatch();

            generator.GenerateAnalysModel(connectionModel, analysisModel, SolverAnalysisType.StressDeformation);
            ConnectionAnalysisDispatch.SetFullCondLength(analysisModel);
            generator.SetPlasticWeldsEccentricity(connectionModel, analysisModel);            
            
            //---get plate baseplate connection
            structMembers2D = generator.GetCreatedStructMembers(connectionModel, analysisModel);
            ConnectionModelChecker.CheckAnalysisModel(analysisModel, structMembers2D);

            foreach (KeyValuePair<int, ConnectionCalcCase> ccase in myCalcCases)
            {
                var aCase = ccase.Value;
                aCase.Model = connectionModel;

                generator.UpdateLoad(aCase, analysisModel, 1);
                analysisModel.Directory = SetDirectory(ccase.Key);
                CreateDirectory(analysisModel);

                generator.WriteExchangeFile(analysisModel);

                string fileNoExt = analysisModel.NameSolverInputFileNoExt;
                string nasName = fileNoExt + ".nas";

                fileNames.Add(ccase.Key, nasName);
            }
            generator.ResSetPlasticWeldsEccentricity(analysisModel);
            analysisModel.Commit();
            return fileNames;
        }

        /// <summary>
        /// Only Capacity05 is special-cased anywhere in this class; any other value behaves like
        /// Capacity15.
        /// </summary>
        public enum CapacityLimit
        {
            Capacity15,
            Capacity05
        }
    }
}
