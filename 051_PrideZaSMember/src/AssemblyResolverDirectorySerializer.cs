using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Registers a scene builder task under its view flag.</summary>
	internal static class AssemblyResolverDirectorySerializer
	{
		internal static bool UpdateDirectory(SceneModelBuilder<IPresentationData, SMemberSceneBuilderSetup> builder, int viewFlag, ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup> task)
		{
			return builder.RegisterTask(viewFlag, task);
		}
	}
}
