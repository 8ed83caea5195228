namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds only a self-typed static field that is never assigned.
	/// </summary>
	internal sealed class DeploymentSettings
	{
		protected internal static readonly DeploymentSettings logCollection;
	}
}
