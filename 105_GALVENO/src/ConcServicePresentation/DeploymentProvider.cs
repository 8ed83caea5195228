namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field typed as this class, which stays null.
	/// </summary>
	internal sealed class DeploymentProvider
	{
		protected internal static readonly DeploymentProvider logCollection;
	}
}
