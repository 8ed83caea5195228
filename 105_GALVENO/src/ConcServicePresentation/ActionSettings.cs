namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// The self-typed static field is never assigned here, so it is null.
	/// </summary>
	internal sealed class ActionSettings
	{
		protected internal static readonly ActionSettings logCollection;
	}
}
