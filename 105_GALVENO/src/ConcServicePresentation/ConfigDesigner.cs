namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Static self-typed field, never assigned in this code.
	/// </summary>
	internal sealed class ConfigDesigner
	{
		protected internal static readonly ConfigDesigner logCollection;
	}
}
