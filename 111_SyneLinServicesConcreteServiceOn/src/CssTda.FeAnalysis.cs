/*
 * Runs the finite-element solver for construction stages and builds a map from each tendon to its
 * result. CreateTendonResultsMap goes through every 1D member and hands the tendons used by that
 * member to a helper that creates the results. FeAnalysis is the shared worker. It builds the
 * model and its loads, empties the working folder, runs the solver process under a time limit,
 * then stores the results and their backups. The external-load, rheological and subinterval
 * methods each point analysisModel.WorkingDirectory at a stage-specific folder under
 * mainAmDirectory before calling FeAnalysis, so that property is state they all share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Loading;
using CI.Geometry3D;
using CI.ReinforcedSection;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete;
using CI.DataModel.Support;
using GALVENO.Services.Calculations.ConcreteCalculations;
using CI.DataModel.Json;
using CI.Math.Interpolation;
using ConcreteResults;
using SyneLin.StructModel.Libraries.ConstructionStage;
using AnalysisModel;
using AnalysisModelCreator;
using ResultsProvider;
using ResultsReader;
using GALVENO.Services.Prestress;
using PrideZa.Diagnostics;

namespace SyneLin.Services.Concrete.ServiceOne
{
	public abstract partial class CssTda
	{
		/// <summary>
		/// Returns null when GetUsedTendons returns null, and leaves the message that method set.
		/// Otherwise it returns a dictionary that the per-member helper fills, along with any
		/// warnings the helper adds to the list.
		/// </summary>
		private IDictionary<ITendon, ITendonResult> CreateTendonResultsMap(IInputParamCssTda param, IList<IConstructionStage> stages, out string message)
		{
			IServiceInputParam converterServiceInputParam = param.ConverterServiceInputParam;
			IEnumerable<ITendon> enumerable = CssTda.GetUsedTendons(converterServiceInputParam, out message);
			if (enumerable == null)
			{
				return null;
			}
			IStructuralModel model = converterServiceInputParam.Model;
			IContainerStorage storage = model.Storage;
			IContainer<IMember1D> container = storage.GetContainer<IMember1D>();
			// The initial capacity comes from Count(), which walks the tendon sequence once; each
			// member filters the same sequence again.
			Dictionary<ITendon, ITendonResult> dictionary = new Dictionary<ITendon, ITendonResult>(enumerable.Count());
			// The storage's result containers are cleared before any member receives new tendon
			// results.
			CI.DataModel.Storage.ContainerStorage.ClearContainersForResults(storage);
			ILossesCalculationProvider losesCalculationProvider = TendonLossesCalculationFactory.CalculateRheologyProvider();
			ILossesCalculationSetup losesCalculationSetup = TendonLossesCalculationFactory.DefaultSetup();
			losesCalculationSetup.RelaxationValue = 0.0017453292519943296;
			losesCalculationSetup.SetBreakPoint(0.3);
			List<string> list = new List<string>();
			foreach (IMember1D item in container)
			{
				IEnumerable<ITendon> usedTendonsForMember = CssTda.GetUsedTendonsForMember(item, enumerable);
				this.CreateAndSetTendonResultOnMemberAndSaveToMap(item, usedTendonsForMember, dictionary, losesCalculationProvider, losesCalculationSetup, converterServiceInputParam, list);
			}
			if (list.Count > 0)
			{
				// Distinct drops repeated warnings and Aggregate joins them with no separator, so
				// ["A","B","A"] becomes "AB". Aggregate without a seed would throw on an empty
				// list, which the Count check above rules out.
				string text = list.Distinct().Aggregate((string s1, string s2) => s1 + s2);
				// An existing message gets the warnings appended directly. Otherwise the resource
				// text, a space and the warnings form the message.
				message = ((!string.IsNullOrWhiteSpace(message)) ? (message + text) : ($"{ConcreteProjectResources.SchrinkageStrainNotCalculatedForStages} {text}"));
			}
			return dictionary;
		}

		/// <summary>
		/// Returns true only when the solver exits within the time limit and GenerateStatus
		/// succeeds. A timeout reports code -1, and a failed status reports status.Code through
		/// errorMessage.
		/// </summary>
		private bool FeAnalysis(AnalysisModelK2 analysisModel, StructuralAnalysisDispatch analysisDispatch, MemberStiffnessZones stiffnesses, IEnumerable<ILoadCase> loadCases, StructuralAnalysisDispatch.SimpleLoadsInPoint simpleLoads, IServiceInputParam serviceInputParam, IEnumerable<IModelItem> activeElementsInStage, bool onlySupportStaged, ref string errorMessage)
		{
			ISolverStatus status = null;
			bool result = false;
			IStructuralModel model = serviceInputParam.Model;
			analysisDispatch.CreateAnalysisModel(analysisModel, stiffnesses);
			analysisDispatch.CreateLoads(analysisModel, model, loadCases, simpleLoads);
			string workingDirectory = CalculationDispatchExtension.GetWorkingDirectory(analysisModel);
			// Files from an earlier run are removed so that they are not read as new results.
			// Directory.GetFiles is not recursive, so subfolders and their contents stay.
			if (Directory.Exists(workingDirectory))
			{
				Array.ForEach(Directory.GetFiles(workingDirectory), File.Delete);
			}
			DirectoryInfo directoryInfo = Directory.CreateDirectory(workingDirectory);
			analysisModel.SaveAsync(false);
			SolverContext solverContext = new SolverContext();
			solverContext.solverProcess = CalculationDispatchExtension.BuildSolverProcess(workingDirectory, analysisModel, null);
			try
			{
				SyneLinProcessHelpers.StartSolverProcess(solverContext.solverProcess, true);
				// Waiting runs on a separate task so that Wait can give up after
				// SolverProcessTimeLimit.
				Task task = Task.Factory.StartNew(solverContext.WaitForSolverExit);
				try
				{
					// Wait returns when the limit expires even if the solver is still running; the
					// HasExited check below decides which outcome applies.
					bool flag = task.Wait(SolverProcessTimeLimit);
				}
				finally
				{
					if (task != null)
					{
						task.Dispose();
					}
				}
				// A solver still running after the limit is killed, and the method returns false.
				if (!solverContext.solverProcess.HasExited)
				{
					solverContext.solverProcess.Kill();
					errorMessage = ConcreteProjectResources.AnalysisFailed(-1);
				}
				else if (CalculationDispatchExtension.GenerateStatus(analysisModel, ref status))
				{
					// Result files sit in a subfolder named by ReferenceSaveGuid. File names are
					// joined to that path by plain string concatenation.
					string xmlDataDirectory = Path.Combine(workingDirectory, analysisModel.ReferenceSaveGuid);
					// When backups are enabled, the raw XML results are copied to backup names
					// before StoreTdxResults reads them.
					if (analysisModel.MakeTdxResultsBackup)
					{
						CssTda.CopyFile(xmlDataDirectory + CalculationDispatchExtension.ResultsFileNameXml, xmlDataDirectory + CalculationDispatchExtension.TdResultsFileNameBackup, overwrite: true);
						CssTda.CopyFile(xmlDataDirectory + CalculationDispatchExtension.AllResultsFileNameXml, xmlDataDirectory + CalculationDispatchExtension.AllResultsFileNameBackup, overwrite: true);
						CalculationDispatchExtension.StoreTdxResults(xmlDataDirectory + CalculationDispatchExtension.ResultsFileNameXml, xmlDataDirectory + CalculationDispatchExtension.AllResultsFileNameXml, serviceInputParam.Model, analysisModel);
					}
					analysisModel.ClearResultsTemperatures();
					// Stage filtering happens only when a set of active elements is given; with
					// null, every bar and tendon stays in the results.
					if (activeElementsInStage != null)
					{
						IEnumerable<ILineSupportSegment> lineSupportSegment = activeElementsInStage.OfType<ILineSupportSegment>();
						// Side bars of the active line supports are omitted. The flag is true if
						// any load case acts as geometric or has direction "G".
						analysisModel.OmitSideBars(serviceInputParam.Model, lineSupportSegment, loadCases.Any((ILoadCase lc) => lc.ActsAsGeom() || lc.Direction == "G"));
						IEnumerable<IMember1D> source = activeElementsInStage.OfType<IMember1D>();
						IContainer<IMember1D> container = serviceInputParam.Model.Storage.GetContainer<IMember1D>();
						// With onlySupportStaged, the source becomes all members, so Except yields
						// nothing and no tendon is excluded.
						if (onlySupportStaged)
						{
							source = container;
						}
						// Tendons of members not active in this stage are removed from the
						// actuator list.
						this.ExcludeTendonsFromActuatorList(analysisModel, container.Except(source));
					}
					this.CalculateAndSetResults(analysisModel, analysisDispatch);
					// The PRN result and displacement files are copied to backup names, and
					// StorePrnResults reads those copies.
					CssTda.CopyFile(xmlDataDirectory + StructuralAnalysisDispatch.PrnResultsFileName, xmlDataDirectory + StructuralAnalysisDispatch.PrnResultsFileNameBackup, overwrite: true);
					CssTda.CopyFile(xmlDataDirectory + StructuralAnalysisDispatch.PrnDisplacementsFileName, xmlDataDirectory + StructuralAnalysisDispatch.PrnDisplacementsFileNameBackup, overwrite: true);
					CalculationDispatchExtension.StorePrnResults(xmlDataDirectory + StructuralAnalysisDispatch.PrnResultsFileNameBackup, xmlDataDirectory + StructuralAnalysisDispatch.PrnDisplacementsFileNameBackup, serviceInputParam.Model, analysisModel);
					result = true;
				}
				else
				{
					errorMessage = ConcreteProjectResources.AnalysisFailed(status.Code);
				}
				// The return runs inside the try, so the finally below still disposes the solver
				// process.
				return result;
			}
			finally
			{
				if (solverContext.solverProcess != null)
				{
					solverContext.solverProcess.Dispose();
				}
			}
		}

		private bool FeAnalysisOfExternalLoads(AnalysisModelK2 analysisModel, StructuralAnalysisDispatch analysisDispatch, MemberStiffnessZones stiffnesses, Stage stage, IEnumerable<IModelItem> activeElementsInStage, bool onlySupportStaged, IInputParamCssTda param, IEnumerable<ILoadCase> allCalculatedSortedLoadCases, StructuralAnalysisDispatch.SimpleLoadsInPoint simpleLoads, ref string errorMessage)
		{
			// The folder name uses the stage number and the whole days of stage.Time, treated as
			// seconds. For example, stage 3 with Time 864000 gives 864000/3600/24 = 10, which
			// makes "stage-3-10".
			analysisModel.WorkingDirectory = Path.Combine(mainAmDirectory, string.Format("stage-{0}-{1}", stage.Number, (int)(stage.Time / 3600.0 / 24.0)));
			IEnumerable<ILoadCase> enumerable = StageExtension.InternalLoadCasesInStage(stage);
			// With no internal load cases, the method reports success without running the solver.
			// This return comes before the reset at the end, so WorkingDirectory stays on the
			// stage folder.
			if (!enumerable.Any())
			{
				ideaLogger.InfoFormat("There are no external loads for stage", null);
				return true;
			}
			ideaLogger.DebugFormat("Creating analysis model for external loads only. ILoadCase (currentInternalLoad): " + string.Join(", ", enumerable.Select((ILoadCase i) => string.Format("{0} ({1})", i.Name, i.Id))), null);
			bool flag = FeAnalysis(analysisModel, analysisDispatch, stiffnesses, enumerable, simpleLoads, param.ConverterServiceInputParam, activeElementsInStage, onlySupportStaged, ref errorMessage);
			if (flag)
			{
				// Results for all calculated load cases are copied from the stage folder into
				// mainAmDirectory.
				ExternalAnalysisModel.CopyResluts(analysisModel, mainAmDirectory, CalculationDispatchExtension.GetWorkingDirectory(analysisModel), allCalculatedSortedLoadCases);
			}
			// Resets the model to the main folder so the next analysis does not inherit the stage
			// folder.
			analysisModel.WorkingDirectory = mainAmDirectory;
			return flag;
		}

		private bool FeAnalysisOfRheologicalLoads(AnalysisModelK2 analysisModel, StructuralAnalysisDispatch analysisDispatch, MemberStiffnessZones stiffnesses, Stage stage, IEnumerable<IModelItem> activeElementsInStage, bool onlySupportStaged, IInputParamCssTda param, IEnumerable<ILoadCase> allCalculatedSortedLoadCases, ref string errorMessage)
		{
			// The folder is named after the base stage, so stages that share a base share this
			// folder. WorkingDirectory is not reset at the end of this method.
			analysisModel.WorkingDirectory = GetRheologicalAmDirectory(stage.GetBase());
			ILoadCase[] array = new ILoadCase[1] { StageExtension.GetRheologicalLoadCase(stage) };
			ideaLogger.DebugFormat("Creating analysis model for rheological loads only. currentInternalLoadCase: " + string.Join(", ", array.Select((ILoadCase i) => string.Format("{0} ({1})", i.Name, i.Id))), null);
			bool flag = FeAnalysis(analysisModel, analysisDispatch, stiffnesses, array, null, param.ConverterServiceInputParam, activeElementsInStage, onlySupportStaged, ref errorMessage);
			if (flag)
			{
				// Before logging and CopyResluts, the solver's results file is copied to
				// Cpresults.
				if (stage.LogRheology)
				{
					string workingDirectory = Path.Combine(CalculationDispatchExtension.GetWorkingDirectory(analysisModel), analysisModel.ReferenceSaveGuid);
					CssTda.CopyFile(Path.Combine(workingDirectory, CalculationDispatchExtension.ResultsFile), Path.Combine(workingDirectory, CalculationDispatchExtension.Cpresults), overwrite: true);
					GenerateLogForRheologyLoads(stage, CalculationDispatchExtension.GetWorkingDirectory(analysisModel), analysisModel.ReferenceSaveGuid);
				}
				ExternalAnalysisModel.CopyResluts(analysisModel, mainAmDirectory, CalculationDispatchExtension.GetWorkingDirectory(analysisModel), allCalculatedSortedLoadCases);
				// After CopyResluts, ResultsFile is restored from the Cpresults copy made before
				// it ran.
				if (stage.LogRheology)
				{
					string workingDirectory2 = Path.Combine(CalculationDispatchExtension.GetWorkingDirectory(analysisModel), analysisModel.ReferenceSaveGuid);
					CssTda.CopyFile(Path.Combine(workingDirectory2, CalculationDispatchExtension.Cpresults), Path.Combine(workingDirectory2, CalculationDispatchExtension.ResultsFile), overwrite: true);
				}
			}
			return flag;
		}

		private bool FeAnalysisOfSubinterval(AnalysisModelK2 analysisModel, StructuralAnalysisDispatch analysisDispatch, MemberStiffnessZones stiffnesses, Stage stage, IEnumerable<IModelItem> activeElementsInStage, bool onlySupportStaged, IInputParamCssTda param, ref string errorMessage)
		{
			// Subinterval runs are nested under the base stage's rheology folder. For example,
			// stage 2 at 432000 s gives "subintervals/t-2-5".
			analysisModel.WorkingDirectory = Path.Combine(GetRheologicalAmDirectory(stage.GetBase()), "subintervals", string.Format("t-{0}-{1}", stage.Number, (int)(stage.Time / 3600.0 / 24.0)));
			ILoadCase[] stageLoadCases = new ILoadCase[1] { StageExtension.GetRheologicalLoadCase(stage) };
			return FeAnalysis(analysisModel, analysisDispatch, stiffnesses, stageLoadCases, null, param.ConverterServiceInputParam, activeElementsInStage, onlySupportStaged, ref errorMessage);
		}

		private string GetRheologicalAmDirectory(IConstructionStage stage)
		{
			// The name uses stage.Id instead of the stage number; days are truncated as in the
			// other folder names.
			return Path.Combine(mainAmDirectory, string.Format("rheology-{0}-{1}", stage.Id, (int)(stage.Time / 3600.0 / 24.0)));
		}
	}
}
