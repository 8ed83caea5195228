/*
 * Holds the drawing, check, analysis and presentation setup objects that the connection scene
 * builder uses as its setup type.
 */
using SyneLin.ConnectionPresenter;

using ConModeler.ConnectionPlugIn;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    public class ConSceneBuilderSetup
    {
        public ConSceneBuilderSetup() { }

        public ConnectionDrawingSetup DrawSetup { get; set; }
        public CheckSetupData CheckSetup { get; set; }
        public IConnectionSetup ConnectionAnalysisSetup { get;  set; }
        public IConnectionPresenterSetup ConnectionPresentSetup { get;  set; }
    }
}
