using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using AnalysisModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using PrideZa.FemSolverAbstraction.Model;
using PrideZa.FemSolverAbstraction.Service;

namespace PrideZa.Structure.Services
{
	/// <summary>
	/// Runs one analysis of a substructure for CalculationService: it sets up the analysis model of
	/// the run (its analysis type and a solver load case for each load case of the structure), lays
	/// out the run's folder of each load case under the working directory
	/// (Analysis\{load case id}\{run}, as ResultsTools reads them back) and hands the cases to the FE
	/// solver through the suite's solver abstraction, taking the solver's outputs back into those
	/// folders. SolverStatus tells how the run ended: null until a solver answered.
	/// </summary>
	public class Analyser : ICalculationInput, ICalculationOutput, IDisposable
	{
		/// <summary>
		/// The solver's client, outside the tree (its stand-in is stubs/Hosts/PrideZa.FemSolver).
		/// </summary>
		private const string SolverTypeName = "PrideZa.FemSolver.FemSolverService, PrideZa.FemSolver";

		private readonly ISteelStructureModel steelStructure;
		private readonly IAnalysisModel analysisModel;
		private readonly IAnalysisModel analysisModelFrame;
		private readonly IAnalysisModel analysisModelFrameNla;
		private readonly ICalculationParameters parameters;
		private readonly IList<IMember2D> structMembers2D;
		private readonly NasPaths nasPaths;
		private readonly MeshSetup meshSetup;

		/// <summary>
		/// The load cases of the run in progress and their folders.
		/// </summary>
		private IDictionary<int, string> runDirectories = new Dictionary<int, string>();

		public Analyser(ISteelStructureModel steelStructure, IAnalysisModel analysisModel, IAnalysisModel analysisModelFrame, IAnalysisModel analysisModelFrameNla, ICalculationParameters parameters, IList<IMember2D> structMembers2D, NasPaths nasPaths, MeshSetup meshSetup)
		{
			this.steelStructure = steelStructure;
			this.analysisModel = analysisModel;
			this.analysisModelFrame = analysisModelFrame;
			this.analysisModelFrameNla = analysisModelFrameNla;
			this.parameters = parameters;
			this.structMembers2D = structMembers2D;
			this.nasPaths = nasPaths;
			this.meshSetup = meshSetup;
		}

		/// <summary>
		/// Gets how the solver's run ended; null when no solver answered.
		/// </summary>
		public ISolverStatus SolverStatus { get; private set; }

		/// <summary>
		/// Gets the name of the load case whose run gave no results.
		/// </summary>
		public string LoadCaseName { get; private set; }

		/// <summary>
		/// Gets the mesh setup the run's model is meshed with.
		/// </summary>
		public MeshSetup MeshSetup => meshSetup;

		public void RunPlasticity() => Run(analysisModel, SolverAnalysisType.CHECK, nasPaths.MnaNasDirectories, "Mna");

		public void RunBuckling() => Run(analysisModel, SolverAnalysisType.CBFEM_BUCKLING, nasPaths.LbaNasDirectories, "Lba");

		public void RunGeomNonlinearity() => Run(analysisModel, SolverAnalysisType.CBFEM_GEOM, nasPaths.GmniaNasDirectories, "Gmnia");

		public void RunFrameLIN() => Run(analysisModelFrame, SolverAnalysisType.FrameLin, nasPaths.FrameLinNasDirectories, "Linear");

		public void RunImportLIN(IAnalysisModel importedModel) => Run(importedModel, SolverAnalysisType.FrameLin, nasPaths.ImportedNasDirectories, "Imp");

		public void RunFrameNLA() => Run(analysisModelFrameNla, SolverAnalysisType.NLA, nasPaths.FrameNlaNasDirectories, "Nla");

		public void RunFrameLBA() => Run(analysisModelFrame, SolverAnalysisType.FrameLBA, nasPaths.LbaNasDirectories, "Lba");

		public void RunFrameGMNIA() => Run(analysisModelFrameNla, SolverAnalysisType.GMNIA, nasPaths.FrameGmniaNasDirectories, "Gmna");

		/// <summary>
		/// The imported model of the expert mode stands: its files are in the working directory's
		/// Imported folder.
		/// </summary>
		public bool ImportAvailable()
		{
			string importedDir = Path.Combine(parameters.WorkingDir, "Imported");
			return Directory.Exists(importedDir) && Directory.EnumerateFiles(importedDir).Any();
		}

		/// <summary>
		/// The 2D members of the geometry's members and connections that the analysis model holds
		/// elements of, each added to link once.
		/// </summary>
		public static void GetCreatedStructMembers(IGeometricalModel geometry, IAnalysisModel analysisModel, IList<IMember2D> link)
		{
			if (geometry == null)
			{
				return;
			}

			IEnumerable<IConnectionModel> models = geometry.MembersInSubstructure.Cast<IConnectionModel>().Concat(geometry.Connections);
			foreach (IConnectionModel model in models)
			{
				foreach (IPlate plate in model.AllPlates.Values)
				{
					if (plate is IMember2D member2D && analysisModel.MapStructuralElem2D.ContainsKey(member2D.Id) && !link.Contains(member2D))
					{
						link.Add(member2D);
					}
				}
			}
		}

		private void Run(IAnalysisModel model, SolverAnalysisType analysisType, IDictionary<int, string> directories, string runFolder)
		{
			model.SolverAnalysisType = analysisType;
			runDirectories = new Dictionary<int, string>();
			foreach (ILoadCase loadCase in steelStructure?.Loading?.LoadCases ?? new List<ILoadCase>())
			{
				SolverLoadCase solverLoadCase = new SolverLoadCase();
				solverLoadCase.SetId(loadCase.Id);
				solverLoadCase.SetLoadCase(loadCase.Id);
				model.LoadCases.Add(solverLoadCase);

				string directory = Path.Combine(parameters.WorkingDir, "Analysis", loadCase.Id.ToString(), runFolder);
				Directory.CreateDirectory(directory);
				directories[loadCase.Id] = directory;
				runDirectories[loadCase.Id] = directory;
			}

			model.Commit();
			GetCreatedStructMembers(steelStructure?.Geometry, model, structMembers2D);

			Type solverType = Type.GetType(SolverTypeName, false);
			if (solverType == null)
			{
				return;
			}

			object solver = Activator.CreateInstance(solverType);
			string calcItemId = (steelStructure?.Substructure?.Id ?? 0).ToString();
			solverType.GetMethod("Calculate").Invoke(solver, new object[] { calcItemId, this, this });
		}

		/// <summary>
		/// One input for each load case of the run. The writer of the analysis model's exchange file
		/// (039's and 104's dispatchers, kept out) is in no built file, so a case's input file is
		/// handed over only where one stands in its folder.
		/// </summary>
		IEnumerable<CalculationInput> ICalculationInput.GetInputFiles(string calcItemId)
		{
			List<CalculationInput> inputs = new List<CalculationInput>();
			foreach (KeyValuePair<int, string> run in runDirectories)
			{
				string inputFile = Directory.EnumerateFiles(run.Value, "*.nas").FirstOrDefault();
				inputs.Add(new CalculationInput
				{
					CalcMetadata = new CalcMetadata { CalcItemId = calcItemId, LoadCaseId = run.Key.ToString() },
					InputFile = inputFile == null ? null : new FileStream(inputFile, FileMode.Open, FileAccess.Read)
				});
			}

			return inputs;
		}

		/// <summary>
		/// Unpacks each output's result archive into its load case's folder. The run is completed
		/// when every load case came back with results; otherwise the first load case without them
		/// is named.
		/// </summary>
		void ICalculationOutput.EvaluateOutputFiles(string calcItemId, IEnumerable<CalculationOutput> outputFiles)
		{
			bool completed = true;
			foreach (CalculationOutput output in outputFiles)
			{
				int loadCaseId = int.Parse(output.CalcMetadata.LoadCaseId);
				if (output.OutputFile == null)
				{
					if (completed)
					{
						LoadCaseName = steelStructure?.Loading?.LoadCases?.Find(lc => lc.Id == loadCaseId)?.Name;
					}

					completed = false;
					continue;
				}

				using (ZipArchive archive = new ZipArchive(output.OutputFile, ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry entry in archive.Entries.Where(e => !string.IsNullOrEmpty(Path.GetExtension(e.FullName))))
					{
						entry.ExtractToFile(Path.Combine(runDirectories[loadCaseId], entry.Name), true);
					}
				}
			}

			SolverStatus = new AnalysisModel.SolverStatus { IsCompleted = completed };
		}

		/// <summary>
		/// Lets go of the run's load cases and folders.
		/// </summary>
		public void Dispose()
		{
			runDirectories = new Dictionary<int, string>();
		}
	}
}
