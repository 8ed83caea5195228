using ConModeler.ConnectionPlugIn.Service.Scene3D;

namespace PrideZa.Structure.Presentation
{
    using GALVENO.StructModel.Structure;

    /// <summary>
    /// Scene builder options for a member scene, carrying the model builder, the changed item and
    /// the results drawing setup.
    /// </summary>
    public class SMemberSceneBuilderSetup : ConSceneBuilderSetup
    {
        public SMemberSceneBuilderSetup()
        {
        }

        public IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object> MemberModelBuilder { get; set; }

        public CI.DataModel.IModelItem ChangedObject { get; set; }

        public ResultsDrawingSetup ResultsDrawingSetup { get; set; }
    }
}
