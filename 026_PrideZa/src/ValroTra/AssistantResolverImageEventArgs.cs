using CI.DataModel;
using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the library repository of the new project's settings.</summary>
	internal static class AssistantResolverImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, ILibEntityRepository repository)
		{
			settings.LibEntityRepository = repository;
		}
	}
}
