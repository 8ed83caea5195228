namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the material and profile library the imports use.</summary>
	internal static class CoreSentinel
	{
		/// <summary>The program's library: the one its parts share (178's MprlManager).</summary>
		internal static SyneLin.MPRL.IMprlManager Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return SyneLin.MprlManager.MprlManager.GetInstance();
		}

		/// <summary>The library of a model's source: the program's one, as with the controller.</summary>
		internal static SyneLin.MPRL.IMprlManager Invoke(string sourceId)
		{
			return SyneLin.MprlManager.MprlManager.GetInstance();
		}
	}
}
