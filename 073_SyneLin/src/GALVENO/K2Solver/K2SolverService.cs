/*
 * Builds a finite-element analysis model from the structural model and runs an external solver on
 * it, then feeds the solver's result files back into the structural model. GenerateAnalysisModel
 * creates the model in a fresh folder and registers a new descriptor for it. RunFESolver must be
 * called afterwards with that descriptor, because it fetches the model through the descriptor from
 * the project result manager. A successful run marks the descriptor done, after which the same
 * descriptor cannot be run again.
 */
using AnalysisModel;
using AnalysisModelCreator;
using CI.Common.CalculationControl;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using System;
using System.IO;
using CI.Common;
using CI.ServicesCommon;

namespace GALVENO.K2Solver
{
    public class K2SolverService : IFESolver
    {
        public IAnalysisModelDescriptor GenerateAnalysisModel(IServiceInputParam serviceInputParam, string workingDir, string relativePath, out IAnalysisModel analysisModel)
        {
            // The target folder is deleted with all its contents before the model instance is
            // created for it, so no files from an earlier generation remain there.
            var workDir = Path.Combine(workingDir, relativePath);
            if (Directory.Exists(workDir)) Directory.Delete(workDir, true);
            analysisModel = AnalysisModelK2.GetInstance(workDir);

            var analysisDispatch = new AnalysisModelCreator.StructuralAnalysisDispatch();

            analysisDispatch.GenerateAnalysisModel(analysisModel, serviceInputParam.StructuralModel,
                serviceInputParam.StructuralModel.AnalysisModelSetupData, null);


            var fePrestressDesc = serviceInputParam.StructuralModel.StructureItemFactory.CreateAnalysisModelDescriptor();
            fePrestressDesc.AnalysisType = AnalysisType.FEM;
            fePrestressDesc.AnalysisSolverType = SolverType.StructuralAnalysis;
            fePrestressDesc.RelativePath = relativePath;
            fePrestressDesc.AnalysisDone = false;
            // The descriptor is stored with the structural model and also paired with the model
            // instance in the result manager; RunFESolver later looks the model up through this
            // same descriptor.
            serviceInputParam.StructuralModel.AnalysisModelManagerData.AddDescriptor(fePrestressDesc);
            serviceInputParam.ProjectResultManager.AddAnalysisModel(fePrestressDesc, analysisModel);
            return fePrestressDesc;
        }

        public bool RunFESolver(string workingDir, IServiceInputParam serviceInputParam, IAnalysisModelDescriptor descriptor, out object result)
        {

            // A descriptor that already holds results cannot be solved again; the flag is set to
            // true only at the end of a successful run below.
            if (descriptor.AnalysisDone)
                throw new System.InvalidOperationException();

            IAnalysisModel analysisModel = serviceInputParam.ProjectResultManager.GetAnalysisModel(descriptor);
            var analysisDispatch = new StructuralAnalysisDispatch();


            // The model is generated again from the current structural model before the exchange
            // file is written, so the solver input matches the structural model as it is at run
            // time.
            analysisDispatch.GenerateAnalysisModel(analysisModel, serviceInputParam.StructuralModel,
                serviceInputParam.StructuralModel.AnalysisModelSetupData, null);
            analysisModel.WriteExchangeFile(false);


            var solver_ok = false;

            using (var solverProcess = SolverRunner.SolverProcess(workingDir, analysisModel, null))
            {
                solverProcess.EnableRaisingEvents = true;
                // run solver
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        solverProcess.Start();
                        solverProcess.WaitForExit();
                    })
                    // wait 2 mins
                    .Wait(new TimeSpan(0, 2, 0));
                // The bool returned by Wait is ignored, and only whether the process has exited
                // decides the outcome. A solver still running after two minutes is killed and the
                // method returns false without reading any results.
                if (!solverProcess.HasExited)
                {
                    solverProcess.Kill();
                }
                else
                {
                    // Only the status flag is used; the state returned through stateM is not read.
                    solver_ok = analysisModel.SolverStatus(out var stateM);
                    if (solver_ok)
                    {
                        // These copies overwrite target files left in the working folder
                        // by an earlier run.
                        File.Copy(Path.Combine(workingDir, "SolverFile.s03"), Path.Combine(workingDir, "SolverFile.s08"), true);
                        File.Copy(Path.Combine(workingDir, "SolverFile.r03"), Path.Combine(workingDir, "SolverFile.r08"), true);
                        File.Copy(Path.Combine(workingDir, "SolverFile.s04"), Path.Combine(workingDir, "SolverFile.s07"), true);
                        File.Copy(Path.Combine(workingDir, "SolverFile.r04"), Path.Combine(workingDir, "SolverFile.r07"), true);


                        // Deformations are always read from the s08/r08 copies. The force files
                        // depend on the principal-axis flag: when it is set, the s04/r04 pair goes
                        // to UpdateToLocalForces, otherwise the s07/r07 copies of that same pair
                        // go to UpdateToPrincipalForces.
                        var sDeformResultsPath = Path.Combine(workingDir, "SolverFile.s08");
                        var rDeformResultsPath = Path.Combine(workingDir, "SolverFile.r08");
                        ResultOperation.UpdateToLocalDeformation(sDeformResultsPath, rDeformResultsPath,
                            serviceInputParam.StructuralModel, analysisModel);
                        if (analysisModel.PrincipleAxisActive)
                        {
                            var sLocalForceResultsPath = Path.Combine(workingDir, "SolverFile.s04");
                            rDeformResultsPath = Path.Combine(workingDir, "SolverFile.r04");
                            ResultOperation.UpdateToLocalForces(sLocalForceResultsPath, rDeformResultsPath,
                                serviceInputParam.StructuralModel, analysisModel);
                        }
                        else
                        {
                            var sPrincipleForceResultsPath = Path.Combine(workingDir, "SolverFile.s07");
                            rDeformResultsPath = Path.Combine(workingDir, "SolverFile.r07");
                            ResultOperation.UpdateToPrincipalForces(sPrincipleForceResultsPath, rDeformResultsPath,
                                serviceInputParam.StructuralModel, analysisModel);
                        }
                        // The descriptor is marked done, flagged as modified and the model
                        // committed only after every result update has returned; if one of them
                        // throws, the descriptor stays not done.
                        descriptor.AnalysisDone = true;
                        ((Perst.Persistent)descriptor).Modify();
                        serviceInputParam.StructuralModel.Commit();
                    }
                }
            }

            // result is always null from this solver, so callers learn the outcome only from the
            // returned flag.
            result = null;
            return solver_ok;
        }
    }
}
