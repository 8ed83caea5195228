namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// The static self-typed field is never set here and stays null.
	/// </summary>
	internal sealed class ActivityLayout
	{
		internal static readonly ActivityLayout logCollection;
	}
}
