using PrideZa;
using SyneLin;

namespace App.Actions
{
	/// <summary>
	/// The project's folders.
	/// </summary>
	internal static class LibEntityIdResolver
	{
		internal static ProjectLocationInfo Invoke(IIdeaProject project) => project.ProjectLocation;
	}
}
