namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project's data.</summary>
	internal static class c1323a64ef7e4794e8b93db93953df636
	{
		internal static CI.ProjectData.IProjectData Invoke(GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			return inputParam.ProjectData;
		}
	}
}
