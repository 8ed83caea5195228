/*
 * Runs a time-dependent concrete calculation that is loaded by reflection from a separate
 * assembly, chosen by the model's design code. RunFESolver builds the calculation's input object,
 * runs it and turns any failure into a list of calculation errors in result. It then points the
 * service input at an existing FEM or load-increasing prestress analysis model.
 * GenerateAnalysisModel creates nothing for this solver.
 */
using AnalysisModel;
using CI.Common.CalculationControl;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Reflection;
using CI.Common;

namespace GALVENO.TDASolver
{
    public class TDASolverService : IFESolver
    {
        public IAnalysisModelDescriptor GenerateAnalysisModel(IServiceInputParam serviceInputParam, string workingDir, string relativePath, out IAnalysisModel analysisModel)
        {
            // This solver builds no analysis model of its own and returns no descriptor.
            analysisModel = null;
            return null;
        }

        public bool RunFESolver(string workingDir, IServiceInputParam serviceInputParam, IAnalysisModelDescriptor descriptor, out object result)
        {
            string errorMsg = null;
            bool runOk = false;
            result = null;
            // The status object supplies the cancellation token checked below and is also passed
            // to the calculation's constructor.
            var calcState = new CalulationStatusImpl { Total = 1 };

            var cancellationTokenSrc = calcState.Cancellation;
            var cancellationToken = cancellationTokenSrc.Token;

            try
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }
                // Loaded by name, so a missing assembly surfaces only at run time and is reported
                // by the catch below.
                var assemblyLoaded = Assembly.Load("SyneLin.ConcCalculationsDm");

                // +TDA
                dynamic svcInputParam = Activator.CreateInstance(assemblyLoaded.GetType("SyneLin.Services.Concrete.ServiceOne.InputParamCssTda", true));
                svcInputParam.ServiceInputParam = serviceInputParam;
                svcInputParam.LoadingItemFactory = serviceInputParam.StructuralModel.FakeLoadingFactory;
                svcInputParam.GeomItemFactory = new GeomItemFactory3D(null);

                // The class name comes from GetTypeName. An unsupported design code throws
                // NotSupportedException inside the try, so it ends up as an error entry instead of
                // leaving the method.
                dynamic instTda = Activator.CreateInstance(assemblyLoaded.GetType(GetTypeName(serviceInputParam), true),
                    calcState);
                // -TDA

                runOk = instTda.Run(svcInputParam, out errorMsg, null);
                // A failed run with an empty message leaves result null, so a false return does
                // not always come with an error list.
                if (!runOk && !string.IsNullOrEmpty(errorMsg))
                {
                    result = new List<IFemCalculationError>();
                    var lErr = new FemCalculationError(null, 0, errorMsg);
                    (result as List<IFemCalculationError>).Add(lErr);
                }

                // This step runs even when the calculation failed. It takes the first prestress
                // descriptor whose type is FEM or LoadIncreasingIdealized; if none matches,
                // AnalysisModel is left unchanged.
                foreach (var pDesc in serviceInputParam.StructuralModel.AnalysisModelManagerData.GetDescriptors(AnalysisType.Prestress))
                {
                    if (pDesc.AnalysisType == AnalysisType.FEM || pDesc.AnalysisType == AnalysisType.LoadIncreasingIdealized)
                    {
                        IAnalysisModel analysisModelApp = serviceInputParam.ProjectResultManager.GetAnalysisModel(pDesc);
                        serviceInputParam.AnalysisModel = analysisModelApp;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                runOk = false;
                // Any exception, including cancellation or a type that cannot be found, replaces
                // result with a one-entry list holding its message.
                result = new List<IFemCalculationError> { new FemCalculationError(null, 0, ex.Message) };
            }
            finally
            {
                // The status object is disposed on every path, including when an exception was
                // caught.
                calcState.Dispose();
            }

            return runOk;
        }

        static string GetTypeName(IServiceInputParam serviceInputParam)
        {
            // EN selects the Ec2 calculation and SIA the Sia one; every other code throws.
            switch (serviceInputParam.StructuralModel.DesignCode)
            {
                case CountryCode.EN:
                    return "SyneLin.Services.Concrete.ServiceOne.CssTdaEc2";
                case CountryCode.SIA:
                    return "SyneLin.Services.Concrete.ServiceOne.CssTdaSia";
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
