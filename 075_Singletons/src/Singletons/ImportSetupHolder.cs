namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the imports' setup of a new project.</summary>
	internal static class ImportSetupHolder
	{
		internal static GALVENO.Services.Common.IImportToIDSetup Invoke()
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}
	}
}
