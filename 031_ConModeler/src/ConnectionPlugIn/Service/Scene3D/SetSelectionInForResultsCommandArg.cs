/*
 * Bundles what SetSelectionIn3DForResultsCommand needs to highlight the item of a check result. It
 * holds the data repository, the drawing setup and the presenter setup. It also holds the check
 * setup naming the chosen result table and item id, and the scene model whose items are searched
 * for plastic weld plates. The constructor only stores the five references, and each property
 * reads or replaces its backing value.
 */
using SyneLin.ConnectionPresenter;
namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Argument for the visualization of selection
    /// </summary>
    internal class SetSelectionInForResultsCommandArg
    {
        private IConnectionDataRepository dataSource;

        private ConnectionDrawingSetup drawSetup;

        private IConnectionPresenterSetup presenterSetup;

        private CheckSetupData checkSetup;

        /// <summary>
        /// Nothing is validated here. The command returns early when CheckSetup is null,
        /// dereferences DataSource, DrawSetup and PresenterSetup directly, and reads SceneModel
        /// only for weld results.
        /// </summary>
        public SetSelectionInForResultsCommandArg(IConnectionDataRepository dataSource, ConnectionDrawingSetup drawSetup, IConnectionPresenterSetup presenterSetup, CheckSetupData checkSetup, CI.DataModel.IDataModel sceneModel)
        {
            this.dataSource = dataSource;
            this.drawSetup = drawSetup;
            this.presenterSetup = presenterSetup;
            this.checkSetup = checkSetup;
            this.SceneModel = sceneModel;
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

        public CheckSetupData CheckSetup
        {
            get { return checkSetup; }
            set { checkSetup = value; }
        }

        /// <summary>
        /// Gets or sets the scene model.
        /// </summary>
        /// <value>The scene model.</value>
        public CI.DataModel.IDataModel SceneModel { get; set; }
    }
}
