namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static self-typed field, left at its default, null.
	/// </summary>
	internal sealed class DeploymentConverter
	{
		internal static readonly DeploymentConverter logCollection;
	}
}
