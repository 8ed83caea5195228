namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Contains one static field of its own type, left null.
	/// </summary>
	internal sealed class ActivatorSettings
	{
		protected internal static readonly ActivatorSettings logCollection;
	}
}
