/*
 * Builds a scene model builder from a data model. A builder is first obtained from sceneModel,
 * then 21 setup objects are registered on it one after another, each under its own integer key,
 * and the filled builder is returned. The keys do not run in ascending order, and some values
 * between 0 and 32 are never used.
 */
using CI.ProjectData;
using GALVENO.Services.Common.Setup;
using CI.GraphicModel;
using PrideZa.Structure.Presentation;
using PrideZa.StructuralModelPresenter;
using SyneLin.Presentation.Scene3D;
using CI.DataModel;

namespace PrideZa.SMember
{
	internal static class PaneSerializer
	{
		/// <summary>
		/// sceneModel is used only by the first call; every later step works on the builder that
		/// call returns.
		/// </summary>
		public static SceneModelBuilder<IPresentationData, SMemberSceneBuilderSetup> CreateConnectionSceneBuilder(IDataModel sceneModel)
		{
			SceneModelBuilder<IPresentationData, SMemberSceneBuilderSetup> sceneModelBuilder = ToolboxQueueDirectorySerializer.UpdateDirectory(sceneModel);
			// Each registration passes the same builder, an integer key and an object created on
			// the spot; the bool result of some calls is stored in a local.
			AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 0, new NetworkSet());
			bool flag = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 1, new DriveSet());
			AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 2, new ComponentAttribute());
			bool flag2 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 3, new FileProvider());
			bool flag3 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 4, new MemoryLoader());
			bool flag4 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 5, new FunctionEventArgs());
			// The keys jump from 5 to 22 here, so the registration order does not follow key
			// order.
			AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 22, new QueueSettings());
			bool flag5 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 12, new StreamCollection());
			bool flag6 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 21, new ActionConverter());
			bool flag7 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 31, new ActionQueue());
			bool flag8 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 16, new ViewHelper());
			AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 8, new MethodQueue());
			bool flag9 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 26, new ViewStream());
			// Key 27 is the one entry whose object comes from a factory call rather than being
			// constructed in this method.
			bool flag10 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 27, PcitureSerializerDirectorySerializer.UpdateDirectory());
			AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 28, new ControlStack());
			bool flag11 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 20, new ToolbarManager());
			bool flag12 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 29, new QueueFactory());
			bool flag13 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 25, new OptionsCollection());
			bool flag14 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 11, new ToolboxContext());
			AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 30, new AssistantToken());
			// Key 32 is the highest key registered.
			bool flag15 = AssemblyResolverDirectorySerializer.UpdateDirectory(sceneModelBuilder, 32, new ResourceType());
			// The builder carries every registration made above, and keys that are skipped, such
			// as 6, 7 and 9, are not set by this method.
			return sceneModelBuilder;
		}
	}
}
