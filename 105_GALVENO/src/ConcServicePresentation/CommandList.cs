namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Only a static field of this type, left unassigned.
	/// </summary>
	internal sealed class CommandList
	{
		protected internal static readonly CommandList logCollection;
	}
}
