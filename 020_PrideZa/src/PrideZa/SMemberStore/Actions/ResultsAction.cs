using PrideZa.Structure.Results;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Class to <see cref="ResultsAction"/> the state
    /// </summary>
    public class ResultsAction : IAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultsAction"/> class.
        /// </summary>
        public ResultsAction()
        {
        }

        /// <summary>
        /// Every results action reports an empty string here, so the subtypes cannot be told apart
        /// by their text; nothing from the payload appears.
        /// </summary>
        public override string ToString()
        {
            // Derived result actions do not override this, so they inherit the empty text.
            return string.Empty;
        }
    }

    /// <summary>
    /// Class to <see cref="SetFemResultsAction"/> the state
    /// </summary>
    public class SetFemResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetFemResultsAction"/> class.
        /// </summary>
        public SetFemResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public FemResults Result { get; set; }
    }

    /// <summary>
    /// Class to <see cref="SetMnaResultsAction"/> the state
    /// </summary>
    public class SetMnaResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetMnaResultsAction"/> class.
        /// </summary>
        public SetMnaResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public PlasticityAnalysisResults Results { get; set; }
    }

    /// <summary>
    /// Class to <see cref="SetLbaResultsAction"/> the state
    /// </summary>
    public class SetLbaResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetLbaResultsAction"/> class.
        /// </summary>
        public SetLbaResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public StabilityAnalysisResults Results { get; set; }
        
        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public GALVENO.StructModel.Loading.ILoadingItemFactory LoadingFactory { get; set; }
    }

    /// <summary>
    /// Class to <see cref="SetGmniaResultsAction"/> the state
    /// </summary>
    public class SetGmniaResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetGmniaResultsAction"/> class.
        /// </summary>
        public SetGmniaResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public PlasticityAnalysisResults Results { get; set; }
    }

    /// <summary>
    /// Class to <see cref="SetStgResultsAction"/> the state
    /// </summary>
    public class SetStgResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetStgResultsAction"/> class.
        /// </summary>
        public SetStgResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public PlasticityAnalysisResults Results { get; set; }
    }

    /// <summary>
    /// Class to <see cref="SetFrameLinResultsAction"/> the state
    /// </summary>
    public class SetFrameLinResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetFrameLinResultsAction"/> class.
        /// </summary>
        public SetFrameLinResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public bool ImportedLinResults { get; set; }

        /// <summary>The frame's linear results data (020's calculation creator sets it after a frame MNA run).</summary>
        public GALVENO.Results.Presenter.IResultsData FrameAnalysisResult { get; set; }
    }

    /// <summary>
    /// Class to <see cref="SetRcsResultsAction"/> the state
    /// </summary>
    public class SetRcsResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetRcsResultsAction"/> class.
        /// </summary>
        public SetRcsResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public bool OK { get; set; }
    }
    /// <summary>
    /// Class to <see cref="SetFrameNlaResultsAction"/> the state
    /// </summary>
    public class SetFrameNlaResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetFrameNlaResultsAction"/> class.
        /// </summary>
        public SetFrameNlaResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public FrameNLAAnalysisResults Results { get; set; }
    }

    /// <summary>
    /// Class to <see cref="SetFrameLbaResultsAction"/> the state
    /// </summary>
    public class SetFrameLbaResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetFrameLbaResultsAction"/> class.
        /// </summary>
        public SetFrameLbaResultsAction()
        {
            
        }
    }

    /// <summary>
    /// Class to <see cref="SetFrameGmniaResultsAction"/> the state
    /// </summary>
    public class SetFrameGmniaResultsAction : ResultsAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetFrameGmniaResultsAction"/> class.
        /// </summary>
        public SetFrameGmniaResultsAction()
        {

        }

        /// <summary>
        /// Gets or sets the value updated by this action
        /// </summary>
        public FrameNLAAnalysisResults Results { get; set; }
    }


}
