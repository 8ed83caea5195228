using SyneLin.MPRL;

namespace DetailsModeler
{
	/// <summary>
	/// The delegate holder that makes the program's material library manager.
	/// </summary>
	internal static class InstanceHolder31
	{
		internal static IMprlManager Invoke()
		{
			return new SyneLin.MprlManager.MprlManager();
		}
	}
}
