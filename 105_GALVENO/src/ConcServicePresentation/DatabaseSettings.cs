namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds a static field of this class type, never set.
	/// </summary>
	internal sealed class DatabaseSettings
	{
		protected internal static readonly DatabaseSettings logCollection;
	}
}
