namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Self-typed static field, not assigned anywhere in this file.
	/// </summary>
	internal sealed class ActivityToken
	{
		internal static readonly ActivityToken logCollection;
	}
}
