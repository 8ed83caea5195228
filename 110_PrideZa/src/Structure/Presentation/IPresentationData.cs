using CI.DataModel;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.WsLibCssService;
using PrideZa.Structure.Services.CalculationSettings;
using PrideZa.Structure.Presentation.ResultsData;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Results;
using System.Collections.Generic;

namespace PrideZa.Structure.Presentation
{
    /// <summary>
    /// Main input data for the preparation of the 3D scene for structural model
    /// </summary>
    public interface IPresentationData
    {
        /// <summary>
        /// Gets the type of the selected view.
        /// </summary>
        /// <value>
        /// The type of the selected view.
        /// </value>
        SelectedViewEnum SelectedView { get; }

        /// <summary>
        /// Calculation settings
        /// </summary>
        ICalculationSettings CalculationSettings { get; }

        /// <summary>
        /// Id of the sub structure being shown (0 if it doesn't make sense)
        /// </summary>
        int CurrentSubStructureId { get; }

        /// <summary>
        /// Model used in the analysis. When mode is "3D Design", this will be WSRetypingInput. In other cases, it is a member.
        /// </summary>
        object GeneratedModel { get; }

        /// <summary>
        /// Structural Model type: FrameNLA, ThinWalled, Global, 3Dmodel
        /// </summary>
        StructureModelType ModelType { get; }

        /// <summary>
        /// List of nonconformity issues (warnings and errors).
        /// </summary>
        IReadOnlyList<INonConformityIssue> Nonconformities { get; }

        /// <summary>
        /// Gets the project database.
        /// </summary>
        IIdeaProject Project { get; }

        /// <summary>
        /// Report generation settings
        /// </summary>
        IReportSettings ReportSetup { get; }

        /// <summary>
        /// Results from check calculation.
        /// </summary>
        Results.Results Results { get; }

        /// <summary>
        /// Results drawing settings.
        /// </summary>
        ResultsDrawingSetup ResultsDrawingSetup { get; }

        /// <summary>
        /// Id of the selected design item, sometimes it doesn't make sense.
        /// </summary>
        object SelectedDesignItem { get; }

        /// <summary>
        /// Structural model root. Provides access to database.
        /// </summary>
        IContainerStorage Storage { get; }

        /// <summary>
        /// Structural model cross section profile type (steel or concrete)
        /// </summary>
        MaterialType AppViewProfile { get; }

        /// <summary>
        /// List of desing members
        /// </summary>
        IList<IDesignMemberOperations> Operations { get; }

        /// <summary>
        /// Structural model sub structure
        /// </summary>
        ISubStructure SubStructure { get; }

        /// <summary>
        /// Structural model instance
        /// </summary>
        IContainerStorage StructModel { get; }

        /// <summary>
        /// The project's structural model, which 051's member module refreshes before it writes the report.
        /// </summary>
        GALVENO.StructModel.IStructuralModel ModelData { get; }
    }
}
