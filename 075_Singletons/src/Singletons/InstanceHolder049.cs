namespace Singletons
{
	/// <summary>Holder of 075's start-up program: names the imported project.</summary>
	internal static class InstanceHolder049
	{
		internal static void Get(string name, GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			inputParam.ProjectName = name;
		}

		internal static void Create(string name, GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			inputParam.ProjectName = name;
		}

		internal static void Invoke(string name, GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			inputParam.ProjectName = name;
		}
	}
}
