/*
 * Declares the check step that follows global analysis: each evaluation takes a model and
 * FemResults, such as those CalculateAsync returns, and yields results for one analysis kind,
 * offered both as a blocking call and as a Task-returning form.
 */
using System.Threading.Tasks;
using PrideZa.Structure.Results;
using SyneLin.Common;
using SyneLin;
using AnalysisModel;
using CI.ProjectData;

namespace PrideZa.Structure.Services
{
    public interface ICheckService
    {
        /// <summary>
        /// Gmnia, Lba and Mna share one parameter list, and Gmnia and Mna both yield
        /// PlasticityAnalysisResults.
        /// </summary>
        PlasticityAnalysisResults EvaluateGmnia(object model, FemResults femResults);

        Task<PlasticityAnalysisResults> EvaluateGmniaAsync(object model, FemResults femResults);

        StabilityAnalysisResults EvaluateLba(object model, FemResults femResults);

        Task<StabilityAnalysisResults> EvaluateLbaAsync(object model, FemResults femResults);

        PlasticityAnalysisResults EvaluateMna(object model, FemResults femResults);

        Task<PlasticityAnalysisResults> EvaluateMnaAsync(object model, FemResults femResults);

        /// <summary>
        /// The frame evaluations also take IAppSettings, and both return FrameNLAAnalysisResults.
        /// </summary>
        FrameNLAAnalysisResults EvaluateFrameNla(object model, FemResults femResults, IAppSettings appSettings);

        Task<FrameNLAAnalysisResults> EvaluateFrameNlaAsync(object model, FemResults femResults, IAppSettings appSettings);

        FrameNLAAnalysisResults EvaluateFrameGmnia(object model, FemResults femResults, IAppSettings appSettings);


        Task<FrameNLAAnalysisResults> EvaluateFrameGmniaAsync(object model, FemResults femResults, IAppSettings appSettings);
    }
}
