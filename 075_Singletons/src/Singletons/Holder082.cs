namespace Singletons
{
	/// <summary>Holder of 075's start-up program: hands the project input what the imported model makes.</summary>
	internal static class Holder082
	{
		internal static void Invoke(GALVENO.Services.Common.IServiceInputParam inputParam, object modelData)
		{
			// What it stands for is in no file: it has an empty body.
		}

		internal static void c4b4a9b57e2cf43911d0d352e2916ab93(GALVENO.Services.Common.IServiceInputParam inputParam, object modelData)
		{
			// What it stands for is in no file: it has an empty body.
		}
	}
}
