namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project's data.</summary>
	internal static class InputProjectData
	{
		internal static CI.ProjectData.IProjectData Invoke(GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return inputParam.ProjectData;
		}
	}
}
