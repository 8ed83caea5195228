using PrideZa;
using SyneLin;

namespace ValroTra
{
	/// <summary>A holder of the project service: Creates a new project from its settings.</summary>
	internal static class RegistryImageEventArgs
	{
		public static IIdeaProject ToggleVector(IProjectFactory factory, ProjectSettings settings)
		{
			return factory.CreateNew(settings);
		}
	}
}
