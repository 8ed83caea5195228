using GALVENO.Services.Common;
using SyneLin;

namespace App.Actions
{
	/// <summary>
	/// The project's model store (its service input), which holds its structural model and project data.
	/// </summary>
	internal static class InstanceHolder018
	{
		internal static IServiceInputParam Invoke(IIdeaProject project) => project.GetModelStore();
	}
}
