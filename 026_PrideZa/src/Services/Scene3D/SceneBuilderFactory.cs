using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel.Structure;
using ConModeler.ServiceShared.SceneNodes;
using PrideZa.Services.Structure.Scene3D.Nodes;
using SyneLin.Presentation.Scene3D;
using PrideZa.Store.Presentation;
using SyneLin.ConnectionService.Presentation.SceneNodes;
using SyneLin.ConnectionService.Presentation.SceneProcessors;
using SyneLin.ConnectionService.Presentation.SceneProcessors.Geometry;
using PrideZa.AppAutomation;
using PrideZa.Services.Structure.Scene3D;
using SyneLin.WsLibCssService;
using GALVENO.StructModel.Structure;
using PrideZa.Plugin.Utils;

namespace PrideZa.Services.Scene3D
{
	/// <summary>
	/// Registers the node builders under the integer keys that the controller passes to
	/// TransformAndSelect.
	/// </summary>
	public static class SceneBuilderFactory
	{
		/// <summary>
		/// Create scene builder for strucute and check results
		/// </summary>
		/// <param name="sceneModel"></param>
		/// <param name="moduleService"></param>
		/// <returns></returns>
		public static SceneModelBuilder<IPresentationData, SceneBuilderSetup> CreateSceneBuilder(IDataModel sceneModel, IModuleService moduleService)
		{
			// get scene builder
			SceneModelBuilder<IPresentationData, SceneBuilderSetup> sceneBuilder = sceneModel.SetSceneBuilder();

			// add or replace connection geometry node builder - [0]
			sceneBuilder.AddOrReplace(0
				, new SubstructureSceneNode());

			// add or replace connection check result node builder - [26]
			sceneBuilder.AddOrReplace(26
				, new CheckSceneNode());

			// add or replace connection design result node builder - [3]
			sceneBuilder.AddOrReplace(3
				, new DesignResultSceneNode());

			// add or replace cost estimation node builder - [1]
			sceneBuilder.AddOrReplace(1
				, new CostSceneNode(moduleService));

			// The keys used above (0, 26, 3, 1) are the ones the controller selects by, so
			// changing a key needs the matching change in the controller lists.
			return sceneBuilder;
		}
	}
}
