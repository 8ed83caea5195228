using SyneLin.MPRL;

namespace SlabModeler
{
	/// <summary>
	/// The delegate holder that makes the program's material library manager.
	/// </summary>
	internal static class MprlManagerFactory
	{
		internal static IMprlManager Create()
		{
			return new SyneLin.MprlManager.MprlManager();
		}
	}
}
