/*
 * Exposes the plasticity (GMNIA, MNA), linear buckling (LBA) and frame nonlinear checks, each as
 * one synchronous and one asynchronous method. Every public pair forwards to one private static
 * method, which calls CheckPlasticity, CheckStability or CheckFrameNLA. The asynchronous variant
 * runs that same call on the thread pool through Task.Run. The service holds no state, so calls
 * need no order. The async variants do run on another thread while still sharing the passed model
 * and results objects with the caller.
 */
namespace PrideZa.Structure.Services
{
    using SyneLin.Connections.Structure;
    using CI.ProjectData;
    using GALVENO.StructModel.Loading;
    using GALVENO.Results;
    using CI.DataModel;
    using PrideZa.Structure.Results;
    using System.Threading.Tasks;

    public class CheckService : ICheckService
    {
        public PlasticityAnalysisResults EvaluateGmnia(object model, FemResults femResults)
        {
            return EvaluateGmniaInternal(model, femResults);
        }

        public Task<PlasticityAnalysisResults> EvaluateGmniaAsync(object model, FemResults femResults)
        {
            // Task.Run executes the evaluation on a thread-pool thread, so an exception from it
            // surfaces when the returned task is awaited rather than here.
            return Task.Run<PlasticityAnalysisResults>(() => EvaluateGmniaInternal(model, femResults));
        }

        public StabilityAnalysisResults EvaluateLba(object model, FemResults femResults)
        {
            return EvaluateLbaInternal(model, femResults);
        }

        public Task<StabilityAnalysisResults> EvaluateLbaAsync(object model, FemResults femResults)
        {
            return Task.Run<StabilityAnalysisResults>(() => EvaluateLbaInternal(model, femResults));
        }

        public PlasticityAnalysisResults EvaluateMna(object model, FemResults femResults)
        {
            return EvaluateMnaInternal(model, femResults);
        }

        public Task<PlasticityAnalysisResults> EvaluateMnaAsync(object model, FemResults femResults)
        {
            return Task.Run<PlasticityAnalysisResults>(() => EvaluateMnaInternal(model, femResults));
        }

        private static PlasticityAnalysisResults EvaluateGmniaInternal(object model, FemResults femResults)
        {
            return CheckPlasticity.EvaluateGmnia(model, femResults);
        }

        /// <summary>
        /// The LBA entry point maps to CheckStability, which returns null when no load case yields
        /// LBA eigenvalues.
        /// </summary>
        private static StabilityAnalysisResults EvaluateLbaInternal(object model, FemResults femResults)
        {
            return CheckStability.EvaluateStabilityInternal(model, femResults);
        }

        private static PlasticityAnalysisResults EvaluateMnaInternal(object model, FemResults femResults)
        {
            return CheckPlasticity.EvaluateMna(model, femResults);
        }

        public FrameNLAAnalysisResults EvaluateFrameNla(object model, FemResults femResults, IAppSettings appSettings)
        {
            return EvaluateFrameNlaInternal(model, femResults, appSettings);
        }

        public Task<FrameNLAAnalysisResults> EvaluateFrameNlaAsync(object model, FemResults femResults, IAppSettings appSettings)
        {
            return Task.Run<FrameNLAAnalysisResults>(() => EvaluateFrameNlaInternal(model, femResults, appSettings));
        }

        /// <summary>
        /// Both frame methods return FrameNLAAnalysisResults and pass the application settings
        /// through; they differ only in which CheckFrameNLA method they call.
        /// </summary>
        private static FrameNLAAnalysisResults EvaluateFrameNlaInternal(object model, FemResults femResults, IAppSettings appSettings)
        {
            return CheckFrameNLA.EvaluateFrameNLA(model, femResults, appSettings);
        }

        public FrameNLAAnalysisResults EvaluateFrameGmnia(object model, FemResults femResults, IAppSettings appSettings)
        {
            return EvaluateFrameGmniaInternal(model, femResults, appSettings);
        }

        public Task<FrameNLAAnalysisResults> EvaluateFrameGmniaAsync(object model, FemResults femResults, IAppSettings appSettings)
        {
            return Task.Run<FrameNLAAnalysisResults>(() => EvaluateFrameGmniaInternal(model, femResults, appSettings));
        }

        private static FrameNLAAnalysisResults EvaluateFrameGmniaInternal(object model, FemResults femResults, IAppSettings appSettings)
        {
            return CheckFrameNLA.EvaluateFrameGMNIA(model, femResults, appSettings);
        }
    }
}
