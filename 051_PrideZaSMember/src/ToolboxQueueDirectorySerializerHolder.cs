using CI.DataModel;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ToolboxQueueDirectorySerializer"/> (declared in Shapes.cs with its
	/// field only), given to it as a static extension member: makes the scene builder over a scene model.
	/// </summary>
	internal static class ToolboxQueueDirectorySerializerHolder
	{
		extension(ToolboxQueueDirectorySerializer)
		{
			internal static SceneModelBuilder<IPresentationData, SMemberSceneBuilderSetup> UpdateDirectory(IDataModel sceneModel)
			{
				return new SceneModelBuilder<IPresentationData, SMemberSceneBuilderSetup>(sceneModel);
			}
		}
	}
}
