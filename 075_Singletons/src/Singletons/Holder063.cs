namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the generator of models from project files.</summary>
	internal static class Holder063
	{
		internal static GALVENO.StartupApp.ImportFromEpw.EpwModelGenerator Call()
		{
			return new GALVENO.StartupApp.ImportFromEpw.EpwModelGenerator();
		}
	}
}
