using CI.ProjectData;
using GALVENO.Services.Common;

namespace App.Actions
{
	/// <summary>
	/// The project data that the model store holds.
	/// </summary>
	internal static class StaticHolder22
	{
		internal static IProjectData Invoke(IServiceInputParam modelStore) => modelStore.ProjectData;
	}
}
