/*
 * Extends the connection scene builder setup with the model item a change touched.
 */
using CI.DataModel;
using ConModeler.ConnectionPlugIn.Service.Scene3D;

namespace PrideZa.Store.Presentation
{
    public class SceneBuilderSetup : ConSceneBuilderSetup
    {
        public IModelItem ChangedObject { get; set; }
    }
}
