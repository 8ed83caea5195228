/*
 * Builds a scene model builder for a connection drawing over a given data model and registers
 * twenty scene tasks. These cover geometry, loads, supports, dimension lines, results, the
 * clipping box and supported areas. Each task is a new instance keyed by a Priority member cast to
 * int, so every builder gets its own task objects. The builder is returned without running any
 * task.
 */
using SyneLin.Presentation.Scene3D;
using CI.DataModel;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    using ConnectionPlugIn = global::ConModeler.ConnectionPlugIn;
    /// <summary>
    /// SceneModelBuilder factory
    /// </summary>
    public static class ConSceneBuilderFactory
    {
        /// <summary>
        /// Connection scene builder method
        /// </summary>
        /// <returns>SceneModelBuilder configured to create the connection scene</returns>
        public static SceneModelBuilder<ConnectionPlugIn.IConnectionDataRepository, ConSceneBuilderSetup> CreateConnectionSceneBuilder(IDataModel sceneModel)
        {
            // The builder works against the connection data repository and uses
            // ConSceneBuilderSetup as its setup type.
            SceneModelBuilder<ConnectionPlugIn.IConnectionDataRepository, ConSceneBuilderSetup> conBuilder = new SceneModelBuilder<ConnectionPlugIn.IConnectionDataRepository, ConSceneBuilderSetup>(sceneModel);

            // Each registration pairs one task with a different Priority member; adding a scene
            // element means adding a task and its Priority key here.
            conBuilder.RegisterTask((int)Priority.CreateSceneBeams, new AddBeams());
            conBuilder.RegisterTask((int)Priority.CreateSceneBolts, new AddBolts());
            conBuilder.RegisterTask((int)Priority.CreateSceneParts, new AddParts());
            conBuilder.RegisterTask((int)Priority.CreateScenePlates, new AddPlates());
            conBuilder.RegisterTask((int)Priority.CreateSceneWelds, new AddWelds());
            conBuilder.RegisterTask((int)Priority.CreateSceneConcrete, new AddConcreteBlock());

            conBuilder.RegisterTask((int)Priority.CreateSceneForces, new AddBoldForces());
            conBuilder.RegisterTask((int)Priority.CreateSceneSupports, new AddSupports());
            conBuilder.RegisterTask((int)Priority.CreateSceneDimLines, new AddDimLines());
            conBuilder.RegisterTask((int)Priority.CreateSceneLoadsDiagram, new AddLoadDiagram());
            conBuilder.RegisterTask((int)Priority.CreateSceneLoads, new AddLoads());

            conBuilder.RegisterTask((int)Priority.CreateSceneWeldedParts, new AddWeldedPart());
            conBuilder.RegisterTask((int)Priority.CreateSceneWorkingPlane, new AddWorkPlane());
            conBuilder.RegisterTask((int)Priority.CreateSceneResultPlateData, new AddPlateResults());
            conBuilder.RegisterTask((int)Priority.CreateSceneResultWeldData, new AddWeldResults());
            conBuilder.RegisterTask((int)Priority.CreateSceneResultAnchorData, new AddAnchorResults());
            conBuilder.RegisterTask((int)Priority.CreateSceneCheckResultData, new AddCheckResults());
            conBuilder.RegisterTask((int)Priority.CreateSceneSB3DAdditionalData, new AddAddedBeams());
            conBuilder.RegisterTask((int)Priority.CreateSceneClippingBox, new AddClippingBox());
            conBuilder.RegisterTask((int)Priority.CreateSceneSupportedAreas, new AddSupportedAreas());

            return conBuilder;
        }
    }
}
