namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static field of its own type, never given a value here.
	/// </summary>
	internal sealed class AssemblyEventArgs
	{
		protected internal static readonly AssemblyEventArgs logCollection;
	}
}
