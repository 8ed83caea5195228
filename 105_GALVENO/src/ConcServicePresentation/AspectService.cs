namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field, which stays null in this code.
	/// </summary>
	internal sealed class AspectService
	{
		protected internal static readonly AspectService logCollection;
	}
}
