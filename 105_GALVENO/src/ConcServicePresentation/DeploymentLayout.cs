namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// One static field of its own type, unassigned here.
	/// </summary>
	internal sealed class DeploymentLayout
	{
		protected internal static readonly DeploymentLayout logCollection;
	}
}
