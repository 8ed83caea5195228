namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the material and profile library the imports use.</summary>
	internal static class CoreSentinel
	{
		internal static SyneLin.MPRL.IMprlManager Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}

		internal static SyneLin.MPRL.IMprlManager Invoke(string sourceId)
		{
			// What it stands for is in no file: it gives its type's default.
			return null;
		}

		internal static SyneLin.MPRL.IMprlManager c4b4a9b57e2cf43911d0d352e2916ab93(GALVENO.StartupApp.MainViewController controller)
		{
			return Invoke(controller);
		}
	}
}
