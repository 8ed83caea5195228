namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the project input's data.</summary>
	internal static class InputDataHolder
	{
		internal static object Invoke(GALVENO.Services.Common.IServiceInputParam inputParam)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
