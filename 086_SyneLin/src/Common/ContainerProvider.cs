using Unity;

namespace SyneLin.Common
{
	/// <summary>
	/// The process-wide container: what a program registers for its whole run (the brand's About
	/// control, the hidden calculator's MPRL manager) and resolves anywhere.
	/// </summary>
	public static class ContainerProvider
	{
		public static IUnityContainer Container { get; } = new UnityContainer();
	}
}
