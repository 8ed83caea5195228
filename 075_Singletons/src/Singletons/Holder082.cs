namespace Singletons
{
	/// <summary>Holder of 075's start-up program: hands the project input what the imported model makes.</summary>
	internal static class Holder082
	{
		internal static void Invoke(GALVENO.Services.Common.IServiceInputParam inputParam, object modelData)
		{
			// What it stands for is in no file: it has an empty body.
		}
	}
}
