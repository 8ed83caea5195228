using AnalysisModel;
using CI.ProjectData;
using SyneLin.Common;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.Structure.Services
{
    /// <summary>
    /// Data for both analysis and check services
    /// </summary>
    public interface ICalculationParameters
    {
        /// <summary>
        /// analysis model
        /// </summary>
        IAnalysisModel AnalysisModel { get; }

        /// <summary>
        /// analysis model used in Frame design
        /// </summary>
        AnalysisModel.IAnalysisModel AnalysisModelFrame { get; }

        /// <summary>
        /// finited analysis model used in Frame design
        /// </summary>
        AnalysisModel.IAnalysisModel AnalysisModelFrameNLA { get; }

        /// <summary>
        /// imported analysis model from expert mode
        /// </summary>
        AnalysisModel.IAnalysisModel AnalysisModelImported { get; }

        /// <summary>
        /// analysis type
        /// </summary>
        SolverAnalysisType AnalysisType { get; }

        /// <summary>
        /// calculation settings
        /// </summary>
        ICalculationSettings CalculationSettings { get; }

        /// <summary>
        /// model
        /// </summary>
        object Model { get; }

        /// <summary>
        /// Optimized working directory
        /// </summary>
        string WorkingDir { get; }

        /// <summary>
        /// reporting interface for the solver.
        /// </summary>
        IWsCallback Progress { get; }

        /// <summary>
        /// application settings.
        /// </summary>
        IAppSettings AppSettings { get; }
    }
}
