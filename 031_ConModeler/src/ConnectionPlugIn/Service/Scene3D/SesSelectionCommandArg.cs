/*
 * Bundles the data repository, drawing setup, presenter setup and additional presentation data
 * that SetSelectionIn3DPresentationCommand reads when it rebuilds the scene selection. The
 * constructor only stores the four references, and each property reads or replaces its backing
 * value, so the command sees whatever was last assigned.
 */
using SyneLin.ConnectionPresenter;
namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Argument for the visualization of selection
    /// </summary>
    internal class SesSelectionCommandArg
    {
        private IConnectionDataRepository dataSource;

        private ConnectionDrawingSetup drawSetup;

        private IConnectionPresenterSetup presenterSetup;

        /// <summary>
        /// No argument is checked here. The command later dereferences DataSource, DrawSetup and
        /// PresenterSetup directly, and it skips its extra step only when AddData is null.
        /// </summary>
        public SesSelectionCommandArg(IConnectionDataRepository dataSource, ConnectionDrawingSetup drawSetup, IConnectionPresenterSetup presenterSetup, AdditionalPresentationData addData)
        {
            this.dataSource = dataSource;
            this.drawSetup = drawSetup;
            this.presenterSetup = presenterSetup;
            this.AddData = addData;
        }

        public IConnectionPresenterSetup PresenterSetup
        {
            get
            {
                return presenterSetup;
            }

            set
            {
                presenterSetup = value;
            }
        }

        public IConnectionDataRepository DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public ConnectionDrawingSetup DrawSetup
        {
            get { return drawSetup; }
            set { drawSetup = value; }
        }

        /// <summary>
        /// Gets or sets the additional presentation data.
        /// </summary>
        /// <value>The add data.</value>
        public AdditionalPresentationData AddData { get; set; }
    }
}
