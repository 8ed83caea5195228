namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Holds only a null static field typed as this class.
	/// </summary>
	internal sealed class ActivityOptions
	{
		protected internal static readonly ActivityOptions logCollection;
	}
}
