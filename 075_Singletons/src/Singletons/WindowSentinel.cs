namespace Singletons
{
	/// <summary>Holder of 075's start-up program: sets the project input's name.</summary>
	internal static class WindowSentinel
	{
		internal static void Invoke(GALVENO.Services.Common.IServiceInputParam inputParam, string name)
		{
			inputParam.Name = name;
		}
	}
}
