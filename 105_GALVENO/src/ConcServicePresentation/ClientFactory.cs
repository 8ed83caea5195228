namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field typed as this class, never assigned in this file.
	/// </summary>
	internal sealed class ClientFactory
	{
		internal static readonly ClientFactory logCollection;
	}
}
