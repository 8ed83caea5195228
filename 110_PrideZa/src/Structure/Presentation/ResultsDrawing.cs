using GALVENO.UI.Services.Concrete.Results;
using PrideZa.ConnectionTools.ResultsDrawing;
using GALVENO.Services.UIProjection.ResultsDrawing;
using GALVENO.Results;
using GALVENO.UI.Services.Concrete.Tools;
using PrideZa.Structure.Results;

namespace PrideZa.Structure.Presentation
{
    using GALVENO.StructModel.Structure;

    /// <summary>
    /// Being a struct, reading ConcreteDrawingSettings from the setup yields a copy; changing a
    /// field needs the whole value assigned back.
    /// </summary>
    public struct ConcreteDrawingSettings
    {
        public CheckResultInx CalculationType { get; set; }

        public int SectionId { get; set; }

        public bool RefreshOnlyScenes { get; set; }

        public ResultsLevel ResultsLevel { get; set; }

        public ConcretePresentationValueType ConcreteCheckResultType { get; set; }

        public SectionResultComponent SelectedResultDetail { get; set; }
    }

    public class ResultsDrawingSetup
    {
        /// <summary>
        /// Sets the concrete defaults so a new setup shows member level summary results for the
        /// first section and first check index.
        /// </summary>
        public ResultsDrawingSetup()
        {
            // Assigns the enum's zero value, which a new object already holds.
            this.AnalysisType = default(SetupAnalysisType);
            this.ConcreteDrawingSettings = new ConcreteDrawingSettings
            {
                CalculationType = CheckResultInx.Index1,
                SectionId = 1,
                ResultsLevel = ResultsLevel.Member,
                ConcreteCheckResultType = ConcretePresentationValueType.Summary,
                SelectedResultDetail = SectionResultComponent.Concrete
            };
        }

        public bool AnalysisModelDeformed { get; set; }

        public int BucklingShapeId { get; set; }

        public double DeformationScale { get; set; }

        public bool DrawMesh { get; set; }

        public int LoadCaseId { get; set; }

        public ResultsType ResultsType { get; set; }

        public ConcreteDrawingSettings ConcreteDrawingSettings { get; set; }

        /// <summary>
        /// Gets or sets the AnalysisType.
        /// </summary>
        public SetupAnalysisType AnalysisType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether DrawReactions.
        /// </summary>
        public bool DrawReactions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether DrawInternalForces.
        /// </summary>
        public bool DrawInternalForces { get; set; }

        /// <summary>
        /// Gets or sets the InternalForces1DComponent.
        /// </summary>
        public InternalForces1D InternalForces1DComponent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether DisplacementVectorSum.
        /// </summary>
        public bool DisplacementVectorSum { get; set; }

        /// <summary>
        /// Gets or sets the DisplacementVectorSumComponent.
        /// </summary>
        public DisplacementVectorSum1D DisplacementVectorSumComponent { get; set; }

        /// <summary>
        /// Gets or sets the DrawnLabel.
        /// </summary>
        public LabelType DrawnLabel { get; set; }

        /// <summary>
        /// Gets a ShallowCopy.
        /// </summary>
        public ResultsDrawingSetup GetShallowCopy()
        {
            // Shallow copy: ConcreteDrawingSettings is copied by value, but any reference-typed
            // member stays shared with the original.
            return MemberwiseClone() as ResultsDrawingSetup;
        }
    }
}
